// Stand-in for the host IDE platform: the declaration part of a GVL or POU, held as text.
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.VarDeclObject;

namespace _3S.ElreVia.Host
{
    public class HostTextVarDeclObject : ITextVarDeclObject
    {
        public ITextDocument TextDocument { get; } = new HostTextDocument();
    }
}
