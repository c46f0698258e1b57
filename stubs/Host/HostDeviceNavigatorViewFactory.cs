// Stand-in for the host IDE platform: creates the device navigator view.
using System;
using System.Drawing;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D9B2B2CC-EA99-4c3b-AA42-1E5C49E65B84}")]
    public class HostDeviceNavigatorViewFactory : IViewFactory
    {
        public string Name => "Devices";

        public string Description => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public IView Create()
        {
            return new HostNavigatorView(new Guid("{D9B2B2CC-EA99-4c3b-AA42-1E5C49E65B84}"), Name);
        }
    }
}
