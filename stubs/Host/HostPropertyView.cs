// Stand-in for the host IDE platform: the property view, docked at the right: a grid of the properties the active view provides (name and value); an edited value is handed back to the provider through ChangedViewProperties.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.PropertyView;

namespace _3S.ElreVia.Host
{
    public class HostPropertyView : UserControl, IView, IPropertyViewEx2
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            EditMode = DataGridViewEditMode.EditOnEnter,
        };

        private bool updating;

        public HostPropertyView()
        {
            grid.Columns.Add("Name", "Property");
            grid.Columns.Add("Value", "Value");
            grid.Columns[0].ReadOnly = true;
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.CurrentCell is DataGridViewComboBoxCell)
                {
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            // A chosen entry of a drop-down list is taken at once, also where the list gives no
            // dirty notice.
            grid.EditingControlShowing += (s, e) =>
            {
                if (e.Control is ComboBox combo)
                {
                    combo.SelectionChangeCommitted -= OnListEntryChosen;
                    combo.SelectionChangeCommitted += OnListEntryChosen;
                }
            };
            grid.CellValueChanged += OnCellValueChanged;
            Controls.Add(grid);
            if (SystemInstances.Engine.Frame is IFrame8 frame)
            {
                EventHandler onActiveViewChanged = (s, e) => UpdateModel();
                frame.ActiveViewChanged += onActiveViewChanged;
                Disposed += (s, e) => frame.ActiveViewChanged -= onActiveViewChanged;
            }
        }

        public event PropertyViewModelEventHandler ChangedViewProperties;

        public void UpdateModel()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateModel));
                return;
            }
            updating = true;
            grid.Rows.Clear();
            var provider = SystemInstances.Engine.Frame?.ActiveView as IPropertyViewModelProvider;
            foreach (IPropertyViewNode node in (provider?.PropertyRootNodes ?? new IPropertyViewNode[0]).SelectMany(r => r.Children))
            {
                IPropertyViewItem item = node.Item;
                if (item.Access == PropertyViewAccess.Hidden)
                {
                    continue;
                }
                var row = new DataGridViewRow { Tag = node };
                row.Cells.Add(new DataGridViewTextBoxCell { Value = item.Name, ToolTipText = item.Description });
                if (item.Type == PropertyViewType.DropDownList && item.ObjectWrapper != null)
                {
                    var cell = new DataGridViewComboBoxCell();
                    cell.Items.AddRange(item.ObjectWrapper.Names.Cast<object>().ToArray());
                    int nIndex = item.ObjectWrapper.StandardObject as int? ?? -1;
                    cell.Value = nIndex >= 0 && nIndex < item.ObjectWrapper.Names.Length ? item.ObjectWrapper.Names[nIndex] : null;
                    row.Cells.Add(cell);
                }
                else
                {
                    row.Cells.Add(new DataGridViewTextBoxCell { Value = item.DataObject?.ToString() });
                }
                grid.Rows.Add(row);
                row.ReadOnly = item.Access != PropertyViewAccess.Editable;
                row.Cells[0].ReadOnly = true;
            }
            updating = false;
        }

        private void OnListEntryChosen(object sender, EventArgs e)
        {
            grid.EndEdit();
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (updating || e.RowIndex < 0 || e.ColumnIndex != 1)
            {
                return;
            }
            var node = (IPropertyViewNode)grid.Rows[e.RowIndex].Tag;
            object value = grid.Rows[e.RowIndex].Cells[1].Value;
            if (node.Item.Type == PropertyViewType.DropDownList && node.Item.ObjectWrapper != null)
            {
                value = Array.IndexOf(node.Item.ObjectWrapper.Names, value);
            }
            // The provider answers by updating the model, which rebuilds the rows: that is left
            // until the grid has finished with the edited cell.
            BeginInvoke(new MethodInvoker(() => ChangedViewProperties?.Invoke(this, new PropertyViewModelEventArgs(new[] { node }, new[] { value ?? string.Empty }))));
        }

        public Control Control => this;

        public Control[] Panes => new Control[0];

        public string Caption => "Properties";

        public string Description => "The properties of the active editor's selection.";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public DockingPosition DefaultDockingPosition => DockingPosition.Right;

        public DockingPosition PossibleDockingPositions => DockingPosition.Right;

        public bool CanExecuteStandardCommand(Guid commandGuid) => false;

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }
    }
}
