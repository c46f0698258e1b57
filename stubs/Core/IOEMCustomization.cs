// Stand-in for the host IDE platform: the OEM settings of the product.

namespace _3S.ElreVia.Core
{
    public interface IOEMCustomization
    {
        string ProductPathComponent { get; }

        bool HasValue(string stSection, string stKey);

        string GetStringValue(string stSection, string stKey);

        object GetValue(string stSection, string stKey);
    }
}
