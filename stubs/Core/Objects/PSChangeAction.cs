// Stand-in for the host IDE platform: what a project-structure change did to its node.

namespace _3S.ElreVia.Core.Objects
{
    public enum PSChangeAction
    {
        AddNode,
        EditNode,
        RemoveNode
    }
}
