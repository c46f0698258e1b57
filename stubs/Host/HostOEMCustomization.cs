// Stand-in for the host IDE platform: the OEM settings of the product; the stand-in has no OEM settings file, so only the active profile names the product.
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostOEMCustomization : IOEMCustomization
    {
        public string ProductPathComponent => ComponentManager.Singleton.ActiveProfileName;

        public string GetStringValue(string stSection, string stKey)
        {
            return null;
        }

        public object GetValue(string stSection, string stKey)
        {
            return null;
        }

        public bool HasValue(string stSection, string stKey)
        {
            return false;
        }
    }
}
