// Stand-in for the host IDE platform: creates a view that is not bound to an object.
using System.Drawing;

namespace _3S.ElreVia.Core.Views
{
    public interface IViewFactory
    {
        string Name { get; }

        string Description { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        IView Create();
    }
}
