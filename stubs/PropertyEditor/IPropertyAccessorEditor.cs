// Stand-in for the host IDE platform: the editor of a property accessor (get/set).
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.PropertyEditor
{
    public interface IPropertyAccessorEditor
    {
        IEditorView ImplementationEditorView { get; }
    }
}
