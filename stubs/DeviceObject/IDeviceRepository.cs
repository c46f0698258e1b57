// Stand-in for the host IDE platform: the repository of installed device descriptions.
using System.Xml;
using _3S.ElreVia.Core.Device;
using System.Collections.Generic;

namespace _3S.ElreVia.DeviceObject
{
    public interface IDeviceRepository
    {
        IRepositorySource[] Sources { get; }
        XmlNode GetXmlDeviceNode(IDeviceIdentification deviceIdentification);

        IDeviceDescription[] GetAllDevices();
        bool RemoveDevice(IDeviceIdentification deviceIdentification, IRepositorySource source);
    }
}
