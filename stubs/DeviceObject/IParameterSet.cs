// Stand-in for the host IDE platform: the parameters of a connector, by id.
using System.Collections;

namespace _3S.ElreVia.DeviceObject
{
    public interface IParameterSet : IEnumerable
    {
        bool Contains(long lParameterId);
        IParameter GetParameter(long lParameterId);
        IParameter AddParameter(long lParameterId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType);
    }
}
