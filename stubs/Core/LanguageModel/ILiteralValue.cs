// Stand-in for the host IDE platform: the constant value of an expression.

namespace _3S.ElreVia.Core.LanguageModel
{
    public interface ILiteralValue
    {
        KindOfLiteral KindOf { get; }

        void GetSignedLong(out long lValue);

        void GetUnsignedLong(out ulong ulValue);

        long SignedLong { get; }

        ulong UnsignedLong { get; }

        double Float { get; }

        bool Bool { get; }

        string String { get; }
    }
}
