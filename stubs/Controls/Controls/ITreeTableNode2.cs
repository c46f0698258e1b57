// Stand-in for the host IDE platform: a tree table node that gives a tooltip per cell.

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableNode2 : ITreeTableNode
    {
        string GetToolTipText(int nColumnIndex);
    }
}
