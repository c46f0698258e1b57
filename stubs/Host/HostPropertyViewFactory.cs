// Stand-in for the host IDE platform: creates the property view.
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E05}")]
    public class HostPropertyViewFactory : IViewFactory
    {
        public string Name => "Properties";

        public string Description => "The properties of the active editor's selection.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public IView Create() => new HostPropertyView();
    }
}
