// Stand-in for the host IDE platform: the tree table control (nodes of cell values, a selection).
using System.Windows.Forms;
using _3S.ElreVia.Controls.Collections;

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
    }
}
