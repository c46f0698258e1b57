// Stand-in for the host IDE platform: the editor of a POU, with its declaration and implementation parts.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.POUEditor
{
    public interface IPOUEditor
    {
        IEditorView ImplementationEditorView { get; }
    }
}
