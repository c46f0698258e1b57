// Stand-in for the host IDE platform: base of a tree table model whose columns and root nodes are those of its underlying default model (here the model itself).

namespace _3S.ElreVia.Controls.Controls
{
    public abstract class AbstractTreeTableModel : DefaultTreeTableModel
    {
        public DefaultTreeTableModel UnderlyingModel => this;
    }
}
