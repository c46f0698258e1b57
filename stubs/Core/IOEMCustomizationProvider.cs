// Stand-in for the host IDE platform: a plug-in that answers the product's OEM settings by section and key.

namespace _3S.ElreVia.Core
{
    public interface IOEMCustomizationProvider
    {
        object GetValue(string stSection, string stKey);

        bool HasValue(string stSection, string stKey);
    }
}
