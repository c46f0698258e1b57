// Stand-in for the host IDE platform: an object that hands find and replace its texts as blocks.

namespace _3S.ElreVia.Core.Objects
{
    public interface IFindReplace2 : IFindReplace
    {
        SearchableTextBlock[] GetSearchableTextBlocks();

        SearchableTextBlock[] GetSearchableTextBlocks(long nPosition, int nLength);
    }
}
