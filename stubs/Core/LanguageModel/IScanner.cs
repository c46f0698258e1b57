// Stand-in for the host IDE platform: a scanner of IEC language text.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface IScanner
    {
        void GetNext(out IToken token);
        int Match(TokenType type, bool bConsume, out IToken token);

        void GetInteger(IToken token, out ulong ulValue, out bool bSigned, out Operator typePrefix, out bool bOverflow);

        void GetReal(IToken token, out double dValue, out Operator typePrefix, out bool bOverflow);
    }
}
