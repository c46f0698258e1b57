// Stand-in for the host IDE platform: joins and splits an editor position: its position (low 48 bits) and offset (high 16 bits).

namespace _3S.ElreVia.Utilities
{
    public static class PositionHelper
    {
        public static long CombinePosition(long lPosition, short sOffset)
        {
            return (lPosition & 0xFFFFFFFFFFFFL) | ((long)sOffset << 48);
        }

        public static void SplitPosition(long nPosition, out long lPosition, out short sOffset)
        {
            lPosition = nPosition & 0xFFFFFFFFFFFFL;
            sOffset = (short)(nPosition >> 48);
        }
    }
}
