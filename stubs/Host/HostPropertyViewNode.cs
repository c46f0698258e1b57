// Stand-in for the host IDE platform: a node of the property view's model; a child knows its position among its parent's children.
using System.Collections.Generic;
using _3S.ElreVia.PropertyView;

namespace _3S.ElreVia.Host
{
    public class HostPropertyViewNode : IPropertyViewNode
    {
        private readonly List<IPropertyViewNode> children = new List<IPropertyViewNode>();

        public IPropertyViewItem Item { get; set; }

        public int Index { get; private set; }

        public IPropertyViewNode[] Children => children.ToArray();

        public void AppendChild(IPropertyViewNode node)
        {
            ((HostPropertyViewNode)node).Index = children.Count;
            children.Add(node);
        }
    }
}
