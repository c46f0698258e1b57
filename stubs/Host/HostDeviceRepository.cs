// Stand-in for the host IDE platform: the device repository; it holds the device descriptions installed in the program folder (Devices/*.xml); it imports and removes none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{E2B7D4A9-6C15-4F83-B0A2-91D5C7E3F604}"), SystemInterface("_3S.ElreVia.DeviceObject.IDeviceRepository")]
    public class HostDeviceRepository : IDeviceRepository7
    {
        private static List<HostDeviceDescription> descriptions;

        public event EventHandler<DeviceRepositoryEventArgs> DescriptionInstalled;

        public event EventHandler<DeviceRepositoryEventArgs> DescriptionUpdated;

        public IRepositorySource[] Sources => new IRepositorySource[0];

        /// <summary>The installed descriptions, read once from the description files of the program folder.</summary>
        internal static List<HostDeviceDescription> Descriptions
        {
            get
            {
                if (descriptions == null)
                {
                    string folder = Path.Combine(ComponentManager.Singleton.RootFolder, "Devices");
                    descriptions = (Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0])
                        .Select(XDocument.Load)
                        .SelectMany(d => d.Root.Elements("Device").Select(e => new HostDeviceDescription(e, (string)d.Root.Attribute("vendor"))))
                        .ToList();
                }
                return descriptions;
            }
        }

        /// <summary>The description of a device: the one of its version, else the newest of its type and id; null for an unknown device.</summary>
        internal static HostDeviceDescription Find(IDeviceIdentification deviceIdentification)
        {
            var candidates = Descriptions.Where(d => d.DeviceIdentification.Type == deviceIdentification.Type
                && string.Equals(d.DeviceIdentification.Id, deviceIdentification.Id, StringComparison.OrdinalIgnoreCase)).ToList();
            return candidates.FirstOrDefault(d => d.DeviceIdentification.Version == deviceIdentification.Version)
                ?? candidates.OrderByDescending(d => new Version(d.DeviceIdentification.Version)).FirstOrDefault();
        }

        public XmlNode GetXmlDeviceNode(IDeviceIdentification deviceIdentification)
        {
            HostDeviceDescription description = Find(deviceIdentification);
            if (description == null)
            {
                return null;
            }
            var document = new XmlDocument();
            document.LoadXml(description.Element.ToString());
            return document.DocumentElement;
        }

        public IDeviceDescription[] GetAllDevices()
        {
            return Descriptions.ToArray<IDeviceDescription>();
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
