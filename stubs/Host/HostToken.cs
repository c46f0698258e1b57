// Stand-in for the host IDE platform: a token found by the stand-in's IEC scanner.
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostToken : IToken
    {
        internal HostToken(TokenType type, string text)
        {
            Type = type;
            Text = text;
        }

        public TokenType Type { get; }

        public string Text { get; }
    }
}
