// Stand-in for the host IDE platform: asks whether a view opens.
using System.ComponentModel;

namespace _3S.ElreVia.Core.Views
{
    public class ViewCancelEventArgs : CancelEventArgs
    {
        public ViewCancelEventArgs(IView view)
        {
            View = view;
        }

        public IView View { get; }
    }
}
