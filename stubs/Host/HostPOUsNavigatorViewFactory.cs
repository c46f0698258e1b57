// Stand-in for the host IDE platform: creates the POU navigator view.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{F9614F1F-9AC4-469E-BC5C-4927D7A97757}")]
    public class HostPOUsNavigatorViewFactory : IViewFactory
    {
        public string Name => "POUs";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public IView Create()
        {
            return new HostNavigatorView(new Guid("{F9614F1F-9AC4-469E-BC5C-4927D7A97757}"), Name);
        }
    }
}
