using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.VisualEditor
{
    /// <summary>
    /// The editor view of a visualisation, around its visual editor.
    /// </summary>
    public interface ICompoundVisualEditor : IEditorView
    {
        VisualEditor VisualEditor { get; }
    }
}
