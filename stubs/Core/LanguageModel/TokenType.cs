// Stand-in for the host IDE platform: the kind of a token of the IEC language scanner.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum TokenType
    {
        Identifier,
        Keyword,
        Integer,
        Float,
        ArSign,
        Other,
        Ltx_identifier = Identifier,
    }
}
