// Stand-in for the host IDE platform: a view told when it is shown or hidden.

namespace _3S.ElreVia.Core.Views
{
    public interface INotifyOnVisibilityChanged
    {
        void OnVisibilityChanged(bool bVisible);
    }
}
