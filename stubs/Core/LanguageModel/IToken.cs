// Stand-in for the host IDE platform: a token of the IEC language scanner.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IToken
    {
        TokenType Type { get; }

        int SourceColumn { get; }

        int Length { get; }
    }
}
