// Stand-in for the host IDE platform: a properties editor view, second version.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IPropertiesEditorView2 : IPropertiesEditorView
    {
        void Initialize(IEditor editor, Button okButton, Button applyButton);
    }
}
