// Stand-in for the host IDE platform: the host parameters of a connector, by id and in the order of the device description; an editor may add one.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostParameterSet : IParameterSet, IDataElementCollection
    {
        private readonly List<HostParameter> parameters;

        public HostParameterSet(IEnumerable<HostParameter> parameters)
        {
            this.parameters = parameters.ToList();
        }

        public int Count => parameters.Count;

        public IDataElement this[int nIndex] => parameters[nIndex];

        public IDataElement this[string stIdentifier] => parameters.FirstOrDefault(p => p.Identifier == stIdentifier);

        public bool Contains(long lParameterId)
        {
            return parameters.Any(p => p.Id == lParameterId);
        }

        public IParameter GetParameter(long lParameterId)
        {
            return parameters.FirstOrDefault(p => p.Id == lParameterId);
        }

        public IParameter AddParameter(long lParameterId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType)
        {
            var parameter = new HostParameter(lParameterId, stName, onlineAccess, offlineAccess, stType);
            parameters.Add(parameter);
            return parameter;
        }

        public IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }
    }
}
