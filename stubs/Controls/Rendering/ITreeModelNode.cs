// Stand-in for the host IDE platform: a tree table node that tells which of its cells can be edited.
using _3S.ElreVia.Controls.Controls;

namespace _3S.ElreVia.Controls.Rendering
{
    public interface ITreeModelNode : ITreeTableNode
    {
        bool IsEditable(int nColumnIndex);
    }
}
