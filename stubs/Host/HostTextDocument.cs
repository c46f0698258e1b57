// Stand-in for the host IDE platform: the text of a textual object, held in memory.
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.Host
{
    public class HostTextDocument : ITextDocument
    {
        public string Text { get; set; } = string.Empty;

        public int FindLineByOffset(long lOffset)
        {
            int line = 0;
            for (int i = 0; i < lOffset && i < Text.Length; i++)
            {
                if (Text[i] == '\n')
                {
                    line++;
                }
            }
            return line;
        }

        public long GetLineStartOffset(int nLine)
        {
            int offset = 0;
            for (int line = 0; line < nLine; line++)
            {
                offset = Text.IndexOf('\n', offset) + 1;
            }
            return offset;
        }
    }
}
