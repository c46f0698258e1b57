// Stand-in for the host IDE platform: a field of the frame's status bar.
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Core.Views
{
    public interface IStatusField
    {
        string Text { get; }

        Color BackColor { get; }

        Color ForeColor { get; }

        int Width { get; }

        ICommand DoubleClickCommand { get; }
    }
}
