// Stand-in for the host IDE platform: the editor of a method.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.MethodEditor
{
    public interface IMethodEditor
    {
        IEditorView ImplementationEditorView { get; }
    }
}
