using System;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// The tappet table tab: a row per tappet with its track ID, position and the actions of both
	/// passes. An edited position or action is taken into the cam as one undoable edit.
	/// </summary>
	public class CAMTappetTableWindow : UserControl
	{
		/// <summary>
		/// Column indexes in the order the constructor adds them: 0 ID, 1 X, 2 positive, 3
		/// negative.
		/// </summary>
		private const int COLUMN_X = 1;
		private const int COLUMN_POSITIVE = 2;

		private readonly CAMEditor _editor;
		private readonly DataGridView _grid = new DataGridView
		{
			Dock = DockStyle.Fill,
			AllowUserToAddRows = false,
			AllowUserToDeleteRows = false,
		};
		/// <summary>
		/// The order must match CAMTappetActionType, because enum values index this array and
		/// indexes are cast back to the enum.
		/// </summary>
		private readonly string[] _actionNames = { Strings.TappetAction_None, Strings.TappetAction_On, Strings.TappetAction_Off, Strings.TappetAction_Inv };
		private bool _bUpdating;

		public CAMTappetTableWindow(CAMEditor editor)
		{
			_editor = editor;
			_grid.Columns.Add("ID", "ID");
			_grid.Columns[0].ReadOnly = true;
			_grid.Columns.Add("X", "X");
			_grid.Columns.Add(new DataGridViewComboBoxColumn { Name = "Positive", HeaderText = Strings.Tappet_PositivePass, DataSource = _actionNames, FlatStyle = FlatStyle.Flat });
			_grid.Columns.Add(new DataGridViewComboBoxColumn { Name = "Negative", HeaderText = Strings.Tappet_NegativePass, DataSource = _actionNames, FlatStyle = FlatStyle.Flat });
			Common.TakeListEntriesAtOnce(_grid);
			_grid.CellValueChanged += OnCellValueChanged;
			Controls.Add(_grid);
		}

		public void UpdateObject()
		{
			ICAMObject2 cam = _editor.GetCAMObject(false) as ICAMObject2;
			if (cam == null)
				return;
			IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
			// Set while refilling so that CellValueChanged events raised by Rows.Add are not taken
			// as user edits.
			_bUpdating = true;
			_grid.Rows.Clear();
			for (int i = 0; i < cam.NumberOfTappetTracks; i++)
			{
				ICAMTappetTrack track = cam.GetTappetTrack(i);
				for (int j = 0; j < track.NumberOfTappets; j++)
				{
					ICAMTappet tappet = track.GetTappet(j);
					int nRow = _grid.Rows.Add(track.ID, conv.GetReal(tappet.X, TypeClass.LReal),
						_actionNames[(int)tappet.PositivePass.ActionType], _actionNames[(int)tappet.NegativePass.ActionType]);
					// Rows of all tracks are listed together, so the tag keeps the track ID and
					// the index within the track.
					_grid.Rows[nRow].Tag = new object[] { track.ID, j };
				}
			}
			_bUpdating = false;
		}

		public void AdjustColumns()
		{
			_grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (_bUpdating || e.RowIndex < 0)
				return;
			var position = (object[])_grid.Rows[e.RowIndex].Tag;
			object value = _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			// BeginInvoke delays the change until the cell event has finished, because
			// ModifyTappet can refill the grid.
			BeginInvoke(new MethodInvoker(() => ModifyTappet((int)position[0], (int)position[1], e.ColumnIndex, value)));
		}

		private void ModifyTappet(int iTrackID, int nTappet, int nColumn, object value)
		{
			ICAMObject2 cam = _editor.GetCAMObject(true) as ICAMObject2;
			ICAMTappetTrack track = cam?.GetTappetTrackByID(iTrackID);
			ICAMTappet tappet = track?.GetTappet(nTappet);
			if (tappet == null)
				return;
			var newTappet = (ICAMTappet)tappet.Clone();
			double dX;
			if (nColumn == COLUMN_X)
			{
				if (!Helpers.IECStringToDouble(Convert.ToString(value), out dX))
				{
					// Text that is not an IEC number is discarded by reloading the table from the
					// cam.
					UpdateObject();
					return;
				}
				newTappet.X = dX;
			}
			else
			{
				ICAMTappetAction action = nColumn == COLUMN_POSITIVE ? newTappet.PositivePass : newTappet.NegativePass;
				action.ActionType = (CAMTappetActionType)Array.IndexOf(_actionNames, value);
			}
			// Saved for undo before the tappet is replaced, so undo brings back the previous
			// tappet.
			_editor.SaveCAMForUndo(cam);
			track.ModifyTappet(tappet, newTappet);
			_editor.UpdateTabWindows();
		}
	}
}
