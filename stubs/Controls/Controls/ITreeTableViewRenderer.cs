// Stand-in for the host IDE platform: draws the cells of a tree table column.

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableViewRenderer
    {
    }
}
