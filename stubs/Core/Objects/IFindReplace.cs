// Stand-in for the host IDE platform: an object whose texts find and replace can read and change by position.

namespace _3S.ElreVia.Core.Objects
{
    public interface IFindReplace
    {
        string GetContentString(ref long nPosition, ref int nLength, bool bWord);

        string GetPositionText(long nPosition);

        void Replace(long nPosition, int nLength, string stReplacement);
    }
}
