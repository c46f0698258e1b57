// Stand-in for the host IDE platform: the text of a textual object.

namespace _3S.ElreVia.TextDocument
{
    public interface ITextDocument
    {
        string Text { get; set; }
        int FindLineByOffset(long lOffset);
        long GetLineStartOffset(int nLine);
    }
}
