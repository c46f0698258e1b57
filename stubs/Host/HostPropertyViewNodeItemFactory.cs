// Stand-in for the host IDE platform: creates the nodes and items of a property view model.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.PropertyView;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2464f36c-faa7-4680-ab6d-44da67ca9035}")]
    public class HostPropertyViewNodeItemFactory : IPropertyViewNodeItemFactory
    {
        public IPropertyViewItem CreatePropertyViewItem() => new HostPropertyViewItem();

        public IPropertyViewNode CreatePropertyViewNode() => new HostPropertyViewNode();
    }
}
