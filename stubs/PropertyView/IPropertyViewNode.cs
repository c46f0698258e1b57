// Stand-in for the host IDE platform: a node of the property view's model: one property with its child properties.

namespace _3S.ElreVia.PropertyView
{
    public interface IPropertyViewNode
    {
        IPropertyViewItem Item { get; set; }

        int Index { get; }

        IPropertyViewNode[] Children { get; }

        void AppendChild(IPropertyViewNode node);
    }
}
