// Stand-in for the host IDE platform: a tree table model holding its columns and root nodes under a sentinel node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class DefaultTreeTableModel
    {
        private readonly List<ITreeTableNode> rootNodes = new List<ITreeTableNode>();
        private readonly List<Tuple<string, ITreeTableViewRenderer, ITreeTableViewEditor, HorizontalAlignment>> columns = new List<Tuple<string, ITreeTableViewRenderer, ITreeTableViewEditor, HorizontalAlignment>>();

        public DefaultTreeTableModel()
        {
            Sentinel = new SentinelNode(rootNodes);
        }

        public event EventHandler<TreeTableModelEventArgs> Changed;

        public ITreeTableNode Sentinel { get; }

        public int ColumnCount { get; private set; }

        public void AddColumn(string stName, HorizontalAlignment alignment, ITreeTableViewRenderer renderer, ITreeTableViewEditor editor, bool bResizable)
        {
            ColumnCount++;
            columns.Add(Tuple.Create(stName, renderer, editor, alignment));
        }

        public string GetColumnName(int nColumnIndex) => columns[nColumnIndex].Item1;

        public ITreeTableViewRenderer GetRenderer(int nColumnIndex) => columns[nColumnIndex].Item2;

        public ITreeTableViewEditor GetEditor(int nColumnIndex) => columns[nColumnIndex].Item3;

        public HorizontalAlignment GetAlignment(int nColumnIndex) => columns[nColumnIndex].Item4;

        public void AddRootNode(ITreeTableNode node)
        {
            rootNodes.Add(node);
            RaiseChanged(new TreeTableModelEventArgs(Sentinel, rootNodes.Count - 1, node));
        }

        public void RemoveRootNode(ITreeTableNode node)
        {
            rootNodes.Remove(node);
            RaiseChanged(new TreeTableModelEventArgs(Sentinel, -1, node));
        }

        public void RemoveRootNode(int nIndex)
        {
            RemoveRootNode(rootNodes[nIndex]);
        }

        public void Sort(ITreeTableNode node, bool bRecursive, IComparer comparer)
        {
            for (int i = 0; i < node.ChildCount; i++)
            {
                int nMin = i;
                for (int j = i + 1; j < node.ChildCount; j++)
                {
                    if (comparer.Compare(node.GetChild(j), node.GetChild(nMin)) < 0)
                        nMin = j;
                }
                if (nMin != i)
                    node.SwapChildren(i, nMin);
                if (bRecursive)
                    Sort(node.GetChild(i), true, comparer);
            }
        }

        public void RaiseChanged(TreeTableModelEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        private class SentinelNode : ITreeTableNode
        {
            private readonly List<ITreeTableNode> children;

            internal SentinelNode(List<ITreeTableNode> children)
            {
                this.children = children;
            }

            public int ChildCount => children.Count;

            public ITreeTableNode GetChild(int nIndex) => children[nIndex];

            public int GetIndex(ITreeTableNode node) => children.IndexOf(node);

            public void SwapChildren(int nIndex1, int nIndex2)
            {
                ITreeTableNode temp = children[nIndex1];
                children[nIndex1] = children[nIndex2];
                children[nIndex2] = temp;
            }

            public object GetValue(int nColumnIndex) => null;

            public bool IsEditable(int nColumnIndex) => false;

            public void SetValue(int nColumnIndex, object value)
            {
                throw new InvalidOperationException("The sentinel node is read-only.");
            }
        }
    }
}
