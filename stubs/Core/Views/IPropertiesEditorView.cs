// Stand-in for the host IDE platform: a properties editor view of an object.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IPropertiesEditorView
    {
        Control Control { get; }

        void Initialize(IEditor editor);
    }
}
