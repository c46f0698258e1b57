// Stand-in for the host IDE platform: a window handle wrapper for owning dialogs.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IWinFormWrapper : IWin32Window
    {
    }
}
