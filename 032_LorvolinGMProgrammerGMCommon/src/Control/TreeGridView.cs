using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// 行を階層（ノード）として表示するデータグリッドビュー
    /// </summary>
    public class TreeGridView : DataGridView
    {
        public TreeGridView()
        {
            Nodes = new TreeGridNodeCollection(this, null);
            // A listener on the row collection keeps every row unshared, so each row stays the
            // TreeGridNode that was inserted.
            Rows.CollectionChanged += (sender, e) => { };
        }

        /// <summary>
        /// 最上位のノード
        /// </summary>
        public TreeGridNodeCollection Nodes { get; }

        /// <summary>
        /// ツリーを描く列
        /// </summary>
        public TreeGridColumn ExpandableColumn { get; set; }

        public ImageList ImageList { get; set; }

        /// <summary>
        /// 現在行のノード
        /// </summary>
        public new TreeGridNode CurrentRow
        {
            get { return base.CurrentRow as TreeGridNode; }
        }

        /// <summary>
        /// 指定行のノード（範囲外ならnull）
        /// </summary>
        public TreeGridNode GetNodeForRow(int index)
        {
            return index >= 0 && index < Rows.Count ? Rows[index] as TreeGridNode : null;
        }
    }
}
