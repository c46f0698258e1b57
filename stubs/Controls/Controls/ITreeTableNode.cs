// Stand-in for the host IDE platform: a node of a tree table.

namespace _3S.ElreVia.Controls.Controls
{
    public interface ITreeTableNode
    {
        object GetValue(int nColumnIndex);
        void SetValue(int nColumnIndex, object value);
        bool IsEditable(int nColumnIndex);
        int ChildCount { get; }
        ITreeTableNode GetChild(int nIndex);
        int GetIndex(ITreeTableNode node);
        void SwapChildren(int nIndex1, int nIndex2);
    }
}
