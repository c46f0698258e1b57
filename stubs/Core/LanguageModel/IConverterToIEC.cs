// Stand-in for the host IDE platform: a converter to IEC literal text.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IConverterToIEC
    {
        string GetReal(object value, TypeClass typeClass);
        string GetInteger(object value, TypeClass typeClass);
        string GetBoolean(bool value);
    }
}
