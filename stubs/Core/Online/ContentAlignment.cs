// Stand-in for the host IDE platform: the alignment of a tag's content in an online service.

namespace _3S.ElreVia.Core.Online
{
    public enum ContentAlignment
    {
        Align40,
        Align42
    }
}
