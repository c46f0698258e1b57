// Stand-in for the host IDE platform: a text of an object that find and replace search, with the positions its characters stand at.

namespace _3S.ElreVia.Core.Objects
{
    public struct SearchableTextBlock
    {
        public long[] PositionIds;

        public int[] PositionOffsets;

        public string Text;
    }
}
