// Stand-in for the host IDE platform: the text of a textual object, held in memory.
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.Host
{
    public class HostTextDocument : ITextDocument
    {
        public string Text { get; set; } = string.Empty;
    }
}
