using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// The cam table tab: a row per point (CAMTableEntryNode). Values that are not input fields
	/// are read-only and grey; an edited cell is taken into the cam as one undoable edit.
	/// </summary>
	public class CAMGraphTableWindow : UserControl
	{
		private readonly CAMEditor _editor;
		private readonly DataGridView _grid = new DataGridView
		{
			Dock = DockStyle.Fill,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
		};
		private bool _bUpdating;

		public CAMGraphTableWindow(CAMEditor editor)
		{
			_editor = editor;
			foreach (string stColumn in CAMTableEntryNode.COLUMNS)
				_grid.Columns.Add(stColumn, stColumn);
			_grid.Columns.Add(new DataGridViewComboBoxColumn { Name = "Segment", HeaderText = Strings.Column_Segment, FlatStyle = FlatStyle.Flat });
			Common.TakeListEntriesAtOnce(_grid);
			_grid.CellValueChanged += OnCellValueChanged;
			// A click on a row selects its point in the editor. A click on the current cell has
			// begun its edit, which the rows rebuilt for a selection would take away.
			_grid.CellClick += (s, e) =>
			{
				if (e.RowIndex >= 0 && !_grid.IsCurrentCellInEditMode)
					_editor.Selection = ((CAMTableEntryNode)_grid.Rows[e.RowIndex].Tag).Point;
			};
			Controls.Add(_grid);
		}

		/// <summary>
		/// Rebuilds the rows from the cam.
		/// </summary>
		public void UpdateObject()
		{
			ICAMObject cam = _editor.GetCAMObject(false);
			if (cam == null)
				return;
			_bUpdating = true;
			System.Drawing.Point current = _grid.CurrentCellAddress;
			((DataGridViewComboBoxColumn)_grid.Columns[CAMTableEntryNode.SEGMENT]).DataSource = cam.CAMSegmentManager.SegmentTypes.Concat(new[] { string.Empty }).ToArray();
			_grid.Rows.Clear();
			for (int i = 0; i < cam.NumberOfPoints; i++)
			{
				var node = new CAMTableEntryNode(_editor, i);
				var row = new DataGridViewRow { Tag = node, HeaderCell = { Value = i.ToString() } };
				row.CreateCells(_grid);
				for (int nColumn = 0; nColumn <= CAMTableEntryNode.SEGMENT; nColumn++)
				{
					row.Cells[nColumn].Value = node.GetValue(nColumn);
					row.Cells[nColumn].ReadOnly = !node.IsEditable(nColumn);
					if (!node.IsEditable(nColumn))
						row.Cells[nColumn].Style.ForeColor = System.Drawing.Color.Gray;
				}
				_grid.Rows.Add(row);
			}
			// The rows are new, so the cell the user was on is made current again.
			if (current.Y >= 0 && current.Y < _grid.Rows.Count && current.X >= 0)
				_grid.CurrentCell = _grid[current.X, current.Y];
			_bUpdating = false;
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (_bUpdating || e.RowIndex < 0)
				return;
			var node = (CAMTableEntryNode)_grid.Rows[e.RowIndex].Tag;
			object value = _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			// The cam's update rebuilds the rows, which waits until the grid is done with the cell.
			BeginInvoke(new MethodInvoker(() => node.SetValue(e.ColumnIndex, value)));
		}
	}
}
