// Stand-in for the host IDE platform: edits the cells of a tree table column.

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableViewEditor
    {
    }
}
