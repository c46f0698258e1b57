// Stand-in for the host IDE platform: a node of a structured view.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public class SVNodeEventArgs : EventArgs
    {
        public SVNodeEventArgs(ISVNode node)
        {
            Node = node;
        }

        public ISVNode Node { get; }
    }
}
