// Stand-in for the host IDE platform: the editor view of a visualisation.
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.VisualEditor
{
    public interface ICompoundVisualEditor : IEditorView
    {
        object VisualEditor { get; }
    }
}
