// Stand-in for the host IDE platform: the tree table control (nodes of cell values, a selection).
using System.Windows.Forms;
using _3S.ElreVia.Controls.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableView : Control
    {
        public TreeTableView()
        {
            Nodes = new TreeTableViewNodeCollection(this);
            SelectedNodes = new TreeTableViewNodeCollection(this);
        }

        public TreeTableViewNodeCollection Nodes { get; }

        public TreeTableViewNodeCollection SelectedNodes { get; }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        public event TreeTableViewEditEventHandler BeforeEdit;
        public List<ColumnHeader> Columns { get; } = new List<ColumnHeader>();
        public bool MultiSelect { get; set; }
        public bool ReadOnly { get; set; }
        public ITreeTableNode GetModelNode(TreeTableViewNode node) => node;
    }
}
