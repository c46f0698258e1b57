// Stand-in for the host IDE platform: one page (tab) of the device editor.
using System.Windows.Forms;

namespace _3S.ElreVia.DeviceEditor
{
    public interface IEditorPage
    {
        string PageName { get; }

        Control Control { get; }
    }
}
