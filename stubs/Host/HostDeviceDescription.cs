// Stand-in for the host IDE platform: an installed device description, read from the description data in the program folder, with its target settings.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostDeviceDescription : IDeviceDescription9, ITargetSettings
    {
        public HostDeviceDescription(XElement description, string stVendor)
        {
            Element = description;
            DeviceIdentification = new DeviceIdentification((int)description.Attribute("type"), (string)description.Attribute("id"), (string)description.Attribute("version"));
            string stName = (string)description.Attribute("name");
            DeviceInfo = new HostDeviceInfo(stName, stVendor, (string)description.Attribute("description"),
                ((string)description.Attribute("categories")).Split(' ').Select(int.Parse).ToArray(),
                (string)description.Attribute("instanceName") ?? stName);
            AllowTopLevel = (bool?)description.Attribute("topLevel") ?? false;
            HideInCatalogue = (bool?)description.Attribute("hidden") ?? false;
            HasPlcLogic = (bool?)description.Attribute("plcLogic") ?? false;
        }

        /// <summary>The description's data: its connectors and the child devices a new device of it brings.</summary>
        public XElement Element { get; }

        public IDeviceIdentification DeviceIdentification { get; }

        public IDeviceInfo DeviceInfo { get; }

        public bool AllowTopLevel { get; }

        public bool HideInCatalogue { get; }

        public bool AutoInsertDependentDevices => false;

        /// <summary>A target setting of the description (its TargetSetting elements by path), or the default.</summary>
        public string GetStringValue(string stPath, string stDefault)
        {
            return (string)Element.Elements("TargetSetting").FirstOrDefault(t => (string)t.Attribute("path") == stPath)?.Attribute("value") ?? stDefault;
        }

        /// <summary>Whether the device is programmable: a new one gets its Plc Logic.</summary>
        public bool HasPlcLogic { get; }

        public IEnumerable<string> ChildInterfaces => Element.Elements("Connector").Where(c => (string)c.Attribute("role") == "Child").Select(c => (string)c.Attribute("interface"));
    }
}
