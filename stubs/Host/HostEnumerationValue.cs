// Stand-in for the host IDE platform: one value of an enumeration parameter of a device description, with its shown name.
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    public class HostEnumerationValue : IEnumerationValue
    {
        public HostEnumerationValue(string stValue, string stVisibleName)
        {
            Value = stValue;
            VisibleName = stVisibleName;
        }

        public string Value { get; }

        public string VisibleName { get; }
    }
}
