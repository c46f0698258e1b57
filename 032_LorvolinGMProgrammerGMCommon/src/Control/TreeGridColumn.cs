using System.Drawing;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// ツリーを表示する列
    /// </summary>
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public TreeGridColumn()
        {
            // Every cell in this column is created as a TreeGridCell.
            CellTemplate = new TreeGridCell();
        }

        /// <summary>
        /// ノードの前に表示する画像（nullなら表示しない）
        /// </summary>
        public Image DefaultNodeImage { get; set; }

        public override object Clone()
        {
            TreeGridColumn column = (TreeGridColumn)base.Clone();
            // base.Clone does not know this property. The clone shares the same image instance.
            column.DefaultNodeImage = DefaultNodeImage;
            return column;
        }
    }
}
