// Stand-in for the host IDE platform: creates the nodes and items of a property view model.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewNodeItemFactory
    {
        IPropertyViewItem CreatePropertyViewItem();

        IPropertyViewNode CreatePropertyViewNode();
    }
}
