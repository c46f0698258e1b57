// Stand-in for the host IDE platform: a converter from IEC literal text.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IConverterFromIEC
    {
        void GetReal(string stText, out object value, out TypeClass typeClass);
        void GetInteger(string stText, out object value, out TypeClass typeClass);
        bool GetBoolean(string stText);
    }
}
