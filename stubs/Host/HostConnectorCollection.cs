// Stand-in for the host IDE platform: the connectors of a device object, as its device description gives them.
using System.Collections;
using System.Collections.Generic;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostConnectorCollection : IConnectorCollection
    {
        private readonly List<IConnector> connectors;

        public HostConnectorCollection(IEnumerable<IConnector> connectors)
        {
            this.connectors = new List<IConnector>(connectors);
        }

        public IConnector this[int nIndex] => connectors[nIndex];

        internal void Add(IConnector connector)
        {
            connectors.Add(connector);
        }

        internal void Remove(int nConnectorId)
        {
            connectors.RemoveAll(c => c.ConnectorId == nConnectorId);
        }

        public IEnumerator<IConnector> GetEnumerator()
        {
            return connectors.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
