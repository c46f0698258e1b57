// Stand-in for the host IDE platform: creates the tool box view.
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E04}")]
    public class HostToolBoxViewFactory : IViewFactory
    {
        public string Name => "ToolBox";

        public string Description => "The tools of the active editor.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public IView Create() => new HostToolBoxView();
    }
}
