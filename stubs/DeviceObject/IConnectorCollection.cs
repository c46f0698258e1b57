// Stand-in for the host IDE platform: the connectors of a device.
using System.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceObject
{
    public interface IConnectorCollection : IEnumerable<IConnector>, IEnumerable
    {
        IConnector this[int nIndex] { get; }
    }
}
