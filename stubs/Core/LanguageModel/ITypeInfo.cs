// Stand-in for the host IDE platform: tells which group of IEC types a type class belongs to.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ITypeInfo
    {
        bool IsBoolean(TypeClass typeClass);

        bool IsReal(TypeClass typeClass);

        bool IsNumber(TypeClass typeClass);

        bool IsString(TypeClass typeClass);
    }
}
