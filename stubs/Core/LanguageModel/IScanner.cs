// Stand-in for the host IDE platform: a scanner of IEC language text.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IScanner
    {
        void GetNext(out IToken token);
        int Match(TokenType type, bool bConsume, out IToken token);
    }
}
