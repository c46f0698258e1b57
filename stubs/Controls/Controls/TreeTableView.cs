// Stand-in for the host IDE platform: the tree table control. Bound to a model, it shows the model's nodes
// as rows, draws each cell with its column's renderer, selects rows by mouse or arrow keys and edits a cell
// with its column's editor (on a double click, or on one click where the editor asks for it), handing the
// new value to the model node. Rows are rebuilt from the model when next needed after it changed.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Collections;
using System.Collections.Generic;

namespace _3S.ElreVia.Controls.Controls
{
    public class TreeTableView : Control
    {
        private readonly TreeTableViewNodeCollection nodes;
        private readonly VScrollBar vScroll = new VScrollBar { Visible = false };
        private readonly HScrollBar hScroll = new HScrollBar { Visible = false };
        private DefaultTreeTableModel model;
        private Control editControl;
        private bool bRefillPending;
        private int nFocusedColumn;
        private TreeTableViewNode focusedNode;

        public TreeTableView()
        {
            nodes = new TreeTableViewNodeCollection(this);
            SelectedNodes = new TreeTableViewNodeCollection(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.Selectable, true);
            Controls.Add(vScroll);
            Controls.Add(hScroll);
            vScroll.ValueChanged += (s, e) => Invalidate();
            hScroll.ValueChanged += (s, e) => Invalidate();
        }

        public TreeTableViewNodeCollection Nodes
        {
            get
            {
                Refill();
                return nodes;
            }
        }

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
        public event EventHandler SelectionChanged;
        public List<ColumnHeader> Columns { get; } = new List<ColumnHeader>();
        public List<ColumnHeader> Columns2 => Columns;
        public bool MultiSelect { get; set; }
        public bool ReadOnly { get; set; }
        public bool OpenEditOnDblClk { get; set; } = true;
        public bool GridLines { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public ColumnHeaderStyle HeaderStyle { get; set; }
        public bool AllowColumnReorder { get; set; }
        public bool AutoRestoreSelection { get; set; }
        public bool DoNotShrinkColumnsAutomatically { get; set; }
        public bool ForceFocusOnClick { get; set; }
        public bool HideSelection { get; set; }
        public bool ImmediateEdit { get; set; }
        public int Indent { get; set; }
        public bool KeepColumnWidthsAdjusted { get; set; }
        public bool NoSearchStrings { get; set; }
        public bool OnlyWhenFocused { get; set; }
        public bool Scrollable { get; set; }
        public bool ShowLines { get; set; }
        public bool ShowPlusMinus { get; set; }
        public bool ShowRootLines { get; set; }
        public ImageList SmallImageList { get; set; }
        public bool ToggleOnDblClk { get; set; }

        public ITreeTableNode GetModelNode(TreeTableViewNode node) => node.ModelNode ?? node;

        public DefaultTreeTableModel Model
        {
            get => model;
            set
            {
                if (model != null)
                    model.Changed -= OnModelChanged;
                model = value;
                Columns.Clear();
                if (model != null)
                {
                    model.Changed += OnModelChanged;
                    for (int c = 0; c < model.ColumnCount; c++)
                        Columns.Add(new ColumnHeader { Text = model.GetColumnName(c), TextAlign = model.GetAlignment(c), Width = Math.Max(60, TextRenderer.MeasureText(model.GetColumnName(c), Font).Width + 12) });
                }
                bRefillPending = true;
                Refill();
            }
        }

        public TreeTableViewNode FocusedNode
        {
            get
            {
                Refill();
                return focusedNode;
            }
        }

        public TreeTableViewNode GetFocusedNode(out int nColumnIndex)
        {
            nColumnIndex = nFocusedColumn;
            return FocusedNode;
        }

        public TreeTableViewNode GetNodeAt(int x, int y)
        {
            return GetNodeAt(x, y, out int _);
        }

        public TreeTableViewNode GetNodeAt(int x, int y, out int nColumnIndex)
        {
            return HitTest(new Point(x, y), out nColumnIndex);
        }

        public int GetRowOfNode(TreeTableViewNode node) => Nodes.IndexOf(node);

        private int RowHeight => Font.Height + 6;

        private int ColumnWidth(int nColumnIndex) => nColumnIndex < Columns.Count ? Columns[nColumnIndex].Width : 160;

        private int ColumnCount => model?.ColumnCount ?? Columns.Count;

        private int FirstRow => vScroll.Visible ? vScroll.Value : 0;

        internal Rectangle GetRowBounds(TreeTableViewNode node)
        {
            int nWidth = 0;
            for (int c = 0; c < ColumnCount; c++)
                nWidth += ColumnWidth(c);
            return new Rectangle(-hScroll.Value, RowHeight * (nodes.IndexOf(node) - FirstRow + 1), nWidth, RowHeight);
        }

        internal Rectangle GetCellBounds(TreeTableViewNode node, int nColumnIndex)
        {
            int x = -hScroll.Value;
            for (int i = 0; i < nColumnIndex; i++)
                x += ColumnWidth(i);
            return new Rectangle(x + 2, RowHeight * (nodes.IndexOf(node) - FirstRow + 1) + 3, ColumnWidth(nColumnIndex) - 4, RowHeight - 6);
        }

        private void OnModelChanged(object sender, TreeTableModelEventArgs e)
        {
            if (!bRefillPending && IsHandleCreated)
                BeginInvoke(new MethodInvoker(Refill));
            bRefillPending = true;
            Invalidate();
        }

        /// <summary>
        /// Rebuilds the rows once the model changed: rows, selection and focus follow their model
        /// nodes, and the values and column widths are read again. The selection is reported as
        /// changed when it lost rows or still holds any.
        /// </summary>
        private void Refill()
        {
            if (!bRefillPending)
                return;
            bRefillPending = false;
            EndEditing(false);
            var selected = new List<ITreeTableNode>();
            foreach (TreeTableViewNode node in SelectedNodes)
                selected.Add(GetModelNode(node));
            ITreeTableNode focused = focusedNode == null ? null : GetModelNode(focusedNode);
            bool bSelectionChanged = false;
            SelectedNodes.Clear();
            nodes.Clear();
            focusedNode = null;
            if (model != null)
            {
                for (int i = 0; i < model.Sentinel.ChildCount; i++)
                {
                    ITreeTableNode modelNode = model.Sentinel.GetChild(i);
                    var values = new object[model.ColumnCount];
                    for (int c = 0; c < values.Length; c++)
                    {
                        values[c] = modelNode.GetValue(c);
                        if (c < Columns.Count)
                            Columns[c].Width = Math.Max(Columns[c].Width, Math.Min(250, TextRenderer.MeasureText(Convert.ToString(values[c]), Font).Width + 12));
                    }
                    var node = new TreeTableViewNode(values) { ModelNode = modelNode };
                    nodes.Add(node);
                    if (selected.Remove(modelNode))
                        SelectedNodes.Add(node);
                    if (modelNode == focused)
                        focusedNode = node;
                }
                // Rows the model changed stay selected, but what they show may have changed too.
                bSelectionChanged = selected.Count > 0 || SelectedNodes.Count > 0;
            }
            UpdateScrollBars();
            Invalidate();
            if (bSelectionChanged)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateScrollBars()
        {
            int nWidth = 0;
            for (int c = 0; c < ColumnCount; c++)
                nWidth += ColumnWidth(c);
            hScroll.Visible = nWidth > ClientSize.Width;
            int nVisibleRows = Math.Max(1, (ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0)) / RowHeight - 1);
            vScroll.Visible = nodes.Count > nVisibleRows;
            vScroll.SetBounds(ClientSize.Width - vScroll.Width, 0, vScroll.Width, ClientSize.Height - (hScroll.Visible ? hScroll.Height : 0));
            hScroll.SetBounds(0, ClientSize.Height - hScroll.Height, ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0), hScroll.Height);
            vScroll.Maximum = Math.Max(0, nodes.Count - 1);
            vScroll.LargeChange = nVisibleRows;
            hScroll.Maximum = nWidth;
            hScroll.LargeChange = Math.Max(1, ClientSize.Width);
            if (!vScroll.Visible)
                vScroll.Value = 0;
            if (!hScroll.Visible)
                hScroll.Value = 0;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Refill();
            Graphics g = e.Graphics;
            int x = -hScroll.Value;
            for (int c = 0; c < ColumnCount; c++)
            {
                var header = new Rectangle(x, 0, ColumnWidth(c), RowHeight);
                g.FillRectangle(SystemBrushes.Control, header);
                g.DrawRectangle(SystemPens.ControlDark, header);
                string text = model != null ? model.GetColumnName(c) : Columns[c].Text;
                TextRenderer.DrawText(g, text, Font, header, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
                x += ColumnWidth(c);
            }
            for (int nRow = FirstRow; nRow < nodes.Count && RowHeight * (nRow - FirstRow + 1) < ClientSize.Height; nRow++)
            {
                TreeTableViewNode node = nodes[nRow];
                Rectangle row = GetRowBounds(node);
                if (node.Selected)
                    g.FillRectangle(Brushes.LightSkyBlue, row);
                for (int c = 0; c < ColumnCount && c < node.CellValues.Length; c++)
                {
                    g.SetClip(GetCellBounds(node, c));
                    if (model?.GetRenderer(c) is ITreeTableViewRenderer renderer)
                        renderer.DrawCell(node, c, g);
                    else
                        TextRenderer.DrawText(g, node.CellValues[c]?.ToString(), Font, node.GetBounds(c, CellBoundsPortion.Content), ForeColor, TextFormatFlags.Left);
                    g.ResetClip();
                    if (GridLines)
                        g.DrawRectangle(SystemPens.ControlLight, Rectangle.Inflate(GetCellBounds(node, c), 2, 3));
                }
                if (node == focusedNode && Focused)
                    ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(GetCellBounds(node, nFocusedColumn), 1, 1));
            }
        }

        private TreeTableViewNode HitTest(Point location, out int nColumnIndex)
        {
            Refill();
            nColumnIndex = -1;
            int nRow = location.Y / RowHeight - 1 + FirstRow;
            if (location.Y < RowHeight || nRow >= nodes.Count)
                return null;
            for (int c = 0, x = -hScroll.Value; c < ColumnCount; x += ColumnWidth(c), c++)
            {
                if (location.X >= x && location.X < x + ColumnWidth(c))
                    nColumnIndex = c;
            }
            return nodes[nRow];
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            TreeTableViewNode node = HitTest(e.Location, out int nColumnIndex);
            if (node != null && !(e.Button == MouseButtons.Right && node.Selected))
            {
                bool bChanged = !(node.Selected && SelectedNodes.Count == 1);
                if (!MultiSelect || (ModifierKeys & Keys.Control) == 0)
                    SelectedNodes.Clear();
                node.Selected = true;
                focusedNode = node;
                nFocusedColumn = Math.Max(0, nColumnIndex);
                Invalidate();
                if (bChanged)
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                if (e.Button == MouseButtons.Left && nColumnIndex >= 0 && model?.GetEditor(nColumnIndex) is ITreeTableViewEditor editor && editor.OneClickEdit(node, nColumnIndex))
                    BeginEditing(node, nColumnIndex);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeTableViewNode node = HitTest(e.Location, out int nColumnIndex);
            if (OpenEditOnDblClk && node != null && nColumnIndex >= 0)
                BeginEditing(node, nColumnIndex);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (vScroll.Visible)
                vScroll.Value = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, vScroll.Value - Math.Sign(e.Delta) * 3));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            TreeTableViewNode node = FocusedNode;
            if (node == null)
                return;
            int nRow = nodes.IndexOf(node);
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
                BeginEditing(node, nFocusedColumn);
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                nFocusedColumn = Math.Max(0, Math.Min(ColumnCount - 1, nFocusedColumn + (e.KeyCode == Keys.Left ? -1 : 1)));
                Invalidate();
            }
            else if ((e.KeyCode == Keys.Up && nRow > 0) || (e.KeyCode == Keys.Down && nRow < nodes.Count - 1))
            {
                focusedNode = nodes[nRow + (e.KeyCode == Keys.Up ? -1 : 1)];
                SelectedNodes.Clear();
                focusedNode.Selected = true;
                Invalidate();
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Edits a cell the model node lets edit with its column's editor. An editor that completes
        /// at once hands its value straight on; otherwise its control lies over the cell until a
        /// choice, Enter or leaving a text box accepts the edit, or Escape drops it.
        /// </summary>
        public void BeginEditing(TreeTableViewNode node, int nColumnIndex)
        {
            if (ReadOnly || !(model?.GetEditor(nColumnIndex) is ITreeTableViewEditor editor) || !GetModelNode(node).IsEditable(nColumnIndex))
                return;
            var args = new TreeTableViewEditEventArgs(node, nColumnIndex, node.CellValues[nColumnIndex]);
            BeforeEdit?.Invoke(this, args);
            if (args.Cancel)
                return;
            EndEditing(false);
            bool bEditComplete = false;
            Control control = editor.BeginEdit(node, nColumnIndex, '\0', ref bEditComplete);
            if (control == null)
                return;
            control.Tag = Tuple.Create(node, nColumnIndex, editor);
            editControl = control;
            if (bEditComplete)
            {
                EndEditing(true);
                return;
            }
            control.Bounds = node.GetBounds(nColumnIndex, CellBoundsPortion.Content);
            control.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    EndEditing(e.KeyCode == Keys.Enter);
                }
            };
            if (control is ComboBox comboBox)
            {
                comboBox.SelectionChangeCommitted += (s, e) => EndEditing(true);
                control.Leave += (s, e) => EndEditing(false);
            }
            else
                control.Leave += (s, e) => EndEditing(true);
            Controls.Add(control);
            control.Focus();
        }

        internal void EndEdit(TreeTableViewNode node, int nColumnIndex, bool bAccept)
        {
            if (editControl?.Tag is Tuple<TreeTableViewNode, int, ITreeTableViewEditor> edit && edit.Item1 == node && edit.Item2 == nColumnIndex)
                EndEditing(bAccept);
        }

        private void EndEditing(bool bAccept)
        {
            Control control = editControl;
            if (control == null)
                return;
            editControl = null;
            var edit = (Tuple<TreeTableViewNode, int, ITreeTableViewEditor>)control.Tag;
            Controls.Remove(control);
            if (bAccept)
            {
                object value = edit.Item3.AcceptEdit(edit.Item1, control);
                if (value != null)
                    GetModelNode(edit.Item1).SetValue(edit.Item2, value);
                bRefillPending = true;
                Invalidate();
            }
            control.Dispose();
        }
    }
}
