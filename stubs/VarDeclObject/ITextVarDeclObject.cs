// Stand-in for the host IDE platform: a declaration part held as text.
using _3S.ElreVia.TextDocument;

namespace _3S.ElreVia.VarDeclObject
{
    public interface ITextVarDeclObject : IVarDeclObject
    {
        ITextDocument TextDocument { get; }
    }
}
