// Stand-in for the host IDE platform: one node of a compare tree.
using System.Collections.Generic;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNode
    {
        string Text { get; }

        IList<IDiffGenericNode> Children { get; }
    }
}
