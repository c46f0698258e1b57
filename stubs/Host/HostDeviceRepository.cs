// Stand-in for the host IDE platform: the device repository; the stand-in has no device descriptions, so it finds none, installs none and removes none.
using System;
using System.Xml;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{E2B7D4A9-6C15-4F83-B0A2-91D5C7E3F604}"), SystemInterface("_3S.ElreVia.DeviceObject.IDeviceRepository")]
    public class HostDeviceRepository : IDeviceRepository7
    {
        public event EventHandler<DeviceRepositoryEventArgs> DescriptionInstalled;

        public event EventHandler<DeviceRepositoryEventArgs> DescriptionUpdated;

        public IRepositorySource[] Sources => new IRepositorySource[0];

        public XmlNode GetXmlDeviceNode(IDeviceIdentification deviceIdentification)
        {
            return null;
        }

        public IDeviceDescription[] GetAllDevices()
        {
            return new IDeviceDescription[0];
        }

        public bool RemoveDevice(IDeviceIdentification deviceIdentification, IRepositorySource source)
        {
            return false;
        }

        public IDeviceIdentification ImportDevice(string stFile, IRepositorySource source, Guid converterFactoryGuid, bool bOverwrite)
        {
            return null;
        }
    }
}
