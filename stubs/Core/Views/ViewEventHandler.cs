// Stand-in for the host IDE platform: raised when a view opens or closes.

namespace _3S.ElreVia.Core.Views
{
    public delegate void ViewEventHandler(object sender, ViewEventArgs e);
}
