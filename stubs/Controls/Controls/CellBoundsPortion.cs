// Stand-in for the host IDE platform: which part of a tree table cell a bounds rectangle covers.

namespace _3S.ElreVia.Controls.Controls
{
    public enum CellBoundsPortion
    {
        Content,
        Editor,
    }
}
