// Stand-in for the host IDE platform: the OEM settings of the product: the stand-in has no OEM settings file, so it asks the registered OEM customisation providers, in turn, for a value they have; the product's path component is the providers' one, or else the active profile's name.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostOEMCustomization : IOEMCustomization
    {
        public string ProductPathComponent => GetStringValue(null, "ProductPathComponent") ?? ComponentManager.Singleton.ActiveProfileName;

        public string GetStringValue(string stSection, string stKey)
        {
            return GetValue(stSection, stKey)?.ToString();
        }

        public object GetValue(string stSection, string stKey)
        {
            return Providers().FirstOrDefault(p => p.HasValue(stSection, stKey))?.GetValue(stSection, stKey);
        }

        public bool HasValue(string stSection, string stKey)
        {
            return Providers().Any(p => p.HasValue(stSection, stKey));
        }

        private static IEnumerable<IOEMCustomizationProvider> Providers()
        {
            return ComponentManager.Singleton.CreateInstances<IOEMCustomizationProvider>();
        }
    }
}
