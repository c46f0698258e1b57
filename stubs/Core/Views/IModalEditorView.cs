// Stand-in for the host IDE platform: an editor shown as a modal dialog.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IModalEditorView
    {
        Form Form { get; }

        IEditor Editor { get; }
    }
}
