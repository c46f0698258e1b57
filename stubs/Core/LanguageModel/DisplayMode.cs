// Stand-in for the host IDE platform: the number display mode of IEC text.

namespace _3S.ElreVia.Core.LanguageModel
{
    public enum DisplayMode
    {
        Decimal,
        Complete,
        SingleLine,
    }
}
