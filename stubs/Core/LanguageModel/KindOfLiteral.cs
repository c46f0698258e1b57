// Stand-in for the host IDE platform: what kind of constant a literal is.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum KindOfLiteral
    {
        SignedInteger,
        UnsignedInteger,
        Float,
        Bool,
        String,
        Signed = SignedInteger,
        Unsigned = UnsignedInteger,
        SignedLong = SignedInteger,
        UnsignedLong = UnsignedInteger,
    }
}
