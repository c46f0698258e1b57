using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.DeviceEditor;
using Lorvolin.GMProgrammer.GMRTEX.Properties;
using CommonResources = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace Lorvolin.GMProgrammer.GMRTEX.HomingEditor
{
    /// <summary>
    /// Connector editor with one page: the homing parameters of an RTEX axis.
    /// </summary>
    public class HomingPageEditor : IConnectorEditor
    {
        private HomingPage page;

        public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

        public int ConnectorId { get; set; }

        public IEditorPage[] Pages
        {
            get { return new IEditorPage[] { Page }; }
        }

        internal HomingPage Page
        {
            // Created on first use; Dispose reads the field, so it never creates a page just to
            // dispose it.
            get { return page ?? (page = new HomingPage(new HomingParameter(this))); }
        }

        public HideParameterDelegate GetParameterFilter()
        {
            // No homing parameter is hidden.
            return null;
        }

        public void Reload()
        {
            Page.Reload();
        }

        public void Save(bool bCommit)
        {
            Page.Save();
        }

        public void Dispose()
        {
            page?.Dispose();
        }
    }

    /// <summary>
    /// A grid of name and value, one row per homing parameter; rows the chosen method does not
    /// use are hidden, and the picture shows the method.
    /// </summary>
    internal class HomingPage : UserControl, IEditorPage
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly PictureBox picture = new PictureBox();

        internal HomingPage(HomingParameter parameter)
        {
            Parameter = parameter;
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.Columns.Add("ItemName", string.Empty);
            grid.Columns.Add("Value", string.Empty);
            // Only the value column can be edited, and its edits go through OnCellValidating.
            grid.Columns[(int)Constants.ColumnNoParameters.ColumnNo_ItemName].ReadOnly = true;
            grid.CellValidating += OnCellValidating;
            // A change of value can change the method, so the picture and the visible rows are
            // refreshed.
            grid.CellValueChanged += (sender, e) => ShowMethod();
            picture.Dock = DockStyle.Right;
            picture.Width = 240;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(grid);
            // Docking runs from the last-added control, so the right-docked picture is placed
            // first and the grid fills what remains.
            Controls.Add(picture);
        }

        internal HomingParameter Parameter { get; }

        internal DataGridView Grid
        {
            get { return grid; }
        }

        public string PageName
        {
            get { return CommonResources.HomingEditorPageName; }
        }

        public Control Control
        {
            get { return this; }
        }

        internal void Reload()
        {
            grid.Rows.Clear();
            if (!Parameter.Load())
            {
                grid.Enabled = false;
                // With nothing loaded the grid stays empty and disabled, and Save then writes
                // nothing.
                return;
            }
            grid.Enabled = true;
            foreach (ItemData item in Parameter.GridData)
            {
                // Row index equals GridData index; OnCellValidating and ShowMethod rely on that.
                int row = grid.Rows.Add(item.Name, item.GetText());
                if (item is ItemDataSelect select)
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    foreach (ItemDataSelect.SelItem sel in select.Items) cell.Items.Add(sel.Name);
                    cell.Value = item.GetText();
                    // Enum parameters get a drop-down of member names, which SetText matches by
                    // name.
                    grid[(int)Constants.ColumnNoParameters.ColumnNo_value, row] = cell;
                }
            }
            ShowMethod();
        }

        internal bool Save()
        {
            return grid.Enabled && Parameter.Save();
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the value column is checked, and only rows that have an item.
            if (e.ColumnIndex != (int)Constants.ColumnNoParameters.ColumnNo_value || e.RowIndex >= Parameter.GridData.Count) return;
            // Cancelling keeps the cell in edit mode when the item refuses the text, so the cell
            // and the item never disagree.
            e.Cancel = !Parameter.GridData[e.RowIndex].SetText(Convert.ToString(e.FormattedValue));
        }

        private void ShowMethod()
        {
            // Skipped until every row is in the grid, so row and item indices match.
            if (grid.Rows.Count != Parameter.GridData.Count) return;
            int method = Parameter.GetHomingMethod();
            // A negative method shows no picture and leaves every row visible.
            picture.Image = method < 0 ? null : MethodImage((Constants.MethodValues)method);
            for (int row = 0; row < Parameter.GridData.Count; row++)
            {
                grid.Rows[row].Visible = method < 0 || Parameter.IsValidItem((Constants.MethodValues)method, Parameter.GridData[row]);
            }
        }

        private static Image MethodImage(Constants.MethodValues method)
        {
            switch (method)
            {
                case Constants.MethodValues.DOG_1: return Resources.DogMethod1;
                case Constants.MethodValues.DOG_2: return Resources.DogMethod2;
                case Constants.MethodValues.DOG_3: return Resources.DogMethod3;
                case Constants.MethodValues.LIMIT_1: return Resources.LimitMethod1;
                case Constants.MethodValues.LIMIT_2: return Resources.LimitMethod2;
                case Constants.MethodValues.HOME: return Resources.HomeMethod;
                case Constants.MethodValues.STOP_1: return Resources.StopOnContact1;
                case Constants.MethodValues.STOP_2: return Resources.StopOnContact2;
                case Constants.MethodValues.DATA: return Resources.DataSetMethod;
                case Constants.MethodValues.PRESET: return Resources.PresetCoordinateOrigin;
                // Any other method value shows the high-speed picture.
                default: return Resources.HighSpeed;
            }
        }
    }
}
