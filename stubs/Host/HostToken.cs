// Stand-in for the host IDE platform: a token found by the stand-in's IEC scanner.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostToken : IToken
    {
        internal HostToken(TokenType type, string text, int nSourceColumn)
        {
            Type = type;
            Text = text;
            SourceColumn = nSourceColumn;
        }

        public int SourceColumn { get; }

        public int Length => Text.Length;

        public TokenType Type { get; }

        public string Text { get; }
    }
}
