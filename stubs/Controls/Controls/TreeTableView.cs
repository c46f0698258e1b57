// Stand-in for the host IDE platform: the tree table control. Bound to a model, it shows the model's root
// nodes as rows, draws each cell with its column's label renderer, selects rows by mouse and edits a cell
// with its column's combo-box editor on a double click, handing the new value to the model node.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableView : Control
    {
        private DefaultTreeTableModel model;
        private Control editControl;

        public TreeTableView()
        {
            Nodes = new TreeTableViewNodeCollection(this);
            SelectedNodes = new TreeTableViewNodeCollection(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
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
        public ITreeTableNode GetModelNode(TreeTableViewNode node) => node.ModelNode ?? node;

        public DefaultTreeTableModel Model
        {
            get => model;
            set
            {
                if (model != null)
                    model.Changed -= OnModelChanged;
                model = value;
                if (model != null)
                    model.Changed += OnModelChanged;
                Refill();
            }
        }

        private int RowHeight => Font.Height + 6;

        private int ColumnWidth(int nColumnIndex) => nColumnIndex < Columns.Count ? Columns[nColumnIndex].Width : 160;

        private int ColumnCount => model?.ColumnCount ?? Columns.Count;

        internal Rectangle GetCellBounds(TreeTableViewNode node, int nColumnIndex)
        {
            int x = 0;
            for (int i = 0; i < nColumnIndex; i++)
                x += ColumnWidth(i);
            return new Rectangle(x + 2, RowHeight * (Nodes.IndexOf(node) + 1) + 3, ColumnWidth(nColumnIndex) - 4, RowHeight - 6);
        }

        private void OnModelChanged(object sender, TreeTableModelEventArgs e)
        {
            Refill();
        }

        private void Refill()
        {
            EndEditing(false);
            var selected = new List<ITreeTableNode>();
            foreach (TreeTableViewNode node in SelectedNodes)
                selected.Add(GetModelNode(node));
            SelectedNodes.Clear();
            Nodes.Clear();
            if (model != null)
            {
                for (int i = 0; i < model.Sentinel.ChildCount; i++)
                {
                    ITreeTableNode modelNode = model.Sentinel.GetChild(i);
                    var values = new object[model.ColumnCount];
                    for (int c = 0; c < values.Length; c++)
                        values[c] = modelNode.GetValue(c);
                    var node = new TreeTableViewNode(values) { ModelNode = modelNode };
                    Nodes.Add(node);
                    if (selected.Contains(modelNode))
                        SelectedNodes.Add(node);
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int x = 0;
            for (int c = 0; c < ColumnCount; c++)
            {
                var header = new Rectangle(x, 0, ColumnWidth(c), RowHeight);
                g.FillRectangle(SystemBrushes.Control, header);
                g.DrawRectangle(SystemPens.ControlDark, header);
                string text = model != null ? model.GetColumnName(c) : Columns[c].Text;
                TextRenderer.DrawText(g, text, Font, header, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                x += ColumnWidth(c);
            }
            foreach (TreeTableViewNode node in Nodes)
            {
                if (node.Selected)
                    g.FillRectangle(SystemBrushes.Highlight, 0, RowHeight * (Nodes.IndexOf(node) + 1), x, RowHeight);
                for (int c = 0; c < ColumnCount && c < node.CellValues.Length; c++)
                {
                    if (model?.GetRenderer(c) is LabelTreeTableViewRenderer renderer)
                        renderer.DrawCell(node, c, g);
                    else
                        TextRenderer.DrawText(g, node.CellValues[c]?.ToString(), Font, node.GetBounds(c, CellBoundsPortion.Content), ForeColor, TextFormatFlags.Left);
                }
            }
        }

        private TreeTableViewNode HitTest(Point location, out int nColumnIndex)
        {
            nColumnIndex = -1;
            int nRow = location.Y / RowHeight - 1;
            if (nRow < 0 || nRow >= Nodes.Count)
                return null;
            for (int c = 0, x = 0; c < ColumnCount; x += ColumnWidth(c), c++)
            {
                if (location.X >= x && location.X < x + ColumnWidth(c))
                    nColumnIndex = c;
            }
            return Nodes[nRow];
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TreeTableViewNode node = HitTest(e.Location, out int _);
            if (node != null && !(e.Button == MouseButtons.Right && node.Selected))
            {
                if (!MultiSelect || (ModifierKeys & Keys.Control) == 0)
                    SelectedNodes.Clear();
                node.Selected = true;
                Invalidate();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeTableViewNode node = HitTest(e.Location, out int nColumnIndex);
            if (node != null && nColumnIndex >= 0)
                BeginEditing(node, nColumnIndex);
        }

        /// <summary>Edits a cell with its column's editor; the chosen value goes to the model node.</summary>
        public void BeginEditing(TreeTableViewNode node, int nColumnIndex)
        {
            if (ReadOnly || !(model?.GetEditor(nColumnIndex) is IconComboBoxTreeTableViewEditor editor))
                return;
            var args = new TreeTableViewEditEventArgs(node, nColumnIndex, node.CellValues[nColumnIndex]);
            BeforeEdit?.Invoke(this, args);
            if (args.Cancel)
                return;
            EndEditing(false);
            bool bEditComplete = false;
            editControl = editor.BeginEdit(node, nColumnIndex, '\0', ref bEditComplete);
            editControl.Bounds = node.GetBounds(nColumnIndex, CellBoundsPortion.Content);
            editControl.Tag = Tuple.Create(node, nColumnIndex, editor);
            ((ComboBox)editControl).SelectionChangeCommitted += (s, e) => EndEditing(true);
            editControl.Leave += (s, e) => EndEditing(false);
            Controls.Add(editControl);
            editControl.Focus();
        }

        private void EndEditing(bool bAccept)
        {
            Control control = editControl;
            if (control == null)
                return;
            editControl = null;
            var edit = (Tuple<TreeTableViewNode, int, IconComboBoxTreeTableViewEditor>)control.Tag;
            Controls.Remove(control);
            if (bAccept)
            {
                object value = edit.Item3.AcceptEdit(edit.Item1, edit.Item2, control);
                if (value != null)
                    GetModelNode(edit.Item1).SetValue(edit.Item2, value);
            }
            control.Dispose();
        }
    }
}
