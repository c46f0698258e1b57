// Stand-in for the host IDE platform: the class of an IEC data type.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum TypeClass
    {
        Bool,
        Bit,
    }
}
