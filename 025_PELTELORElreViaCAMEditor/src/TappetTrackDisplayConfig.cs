using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// One row of the tappet tab: the area it is painted in, the box with its track ID and the
	/// tappets of that track. The row without a track (the empty last row) paints only its area;
	/// its ID box shows the ID a first tappet placed there gets.
	/// </summary>
	internal class TappetTrackDisplayConfig
	{
		public readonly NumericUpDown _tbTrackID;
		private readonly CAMEditor _editor;
		private Rectangle _rPaintArea;
		private int _iTrackID;

		public TappetTrackDisplayConfig(Rectangle paintArea, int iTrackID, ICAMObject2 cam, CAMEditor editor)
		{
			_editor = editor;
			_iTrackID = iTrackID;
			_tbTrackID = new NumericUpDown { Minimum = 1, Maximum = CAMTappetWindow.MAXIMUMTAPPETIDS, Value = iTrackID };
			_tbTrackID.ValueChanged += OnTrackIDChanged;
			PaintArea = paintArea;
		}

		public bool EmptyTrack
		{
			set { _tbTrackID.Enabled = !value; }
		}

		/// <summary>
		/// The area the tappets are drawn in: the row less the strip of the ID box on the left and
		/// a margin of 5 on the right.
		/// </summary>
		public Rectangle PanelRect
		{
			get
			{
				return new Rectangle(_rPaintArea.X + Common.TAPPETTEXTWIDTH + 5, _rPaintArea.Y,
					_rPaintArea.Width - Common.TAPPETTEXTWIDTH - 10, _rPaintArea.Height);
			}
		}

		public Rectangle PaintArea
		{
			get { return _rPaintArea; }
			set
			{
				_rPaintArea = value;
				_tbTrackID.Size = new Size(Common.TAPPETTEXTWIDTH - 10, _tbTrackID.Height);
				_tbTrackID.Location = new Point(value.X + 5, value.Y + (value.Height - _tbTrackID.Height) / 2);
			}
		}

		/// <summary>
		/// The cam's track with this row's ID; null for the empty row.
		/// </summary>
		public ICAMTappetTrack CAMTappetTrack
		{
			get
			{
				ICAMObject2 cam = _editor.GetCAMObject(false) as ICAMObject2;
				return cam == null ? null : cam.GetTappetTrackByID(_iTrackID);
			}
		}

		/// <summary>
		/// A new ID moves the row's track to it as an undoable edit; an ID another track has is
		/// refused and the box goes back to the old one.
		/// </summary>
		private void OnTrackIDChanged(object sender, EventArgs e)
		{
			int iNewID = (int)_tbTrackID.Value;
			ICAMObject2 cam = _editor.GetCAMObject(false) as ICAMObject2;
			if (cam == null || iNewID == _iTrackID)
				return;
			if (cam.GetTappetTrackByID(iNewID) != null)
			{
				_tbTrackID.Value = _iTrackID;
				return;
			}
			cam = _editor.GetCAMObject(true) as ICAMObject2;
			ICAMTappetTrack track = cam.GetTappetTrackByID(_iTrackID);
			if (track != null)
			{
				_editor.SaveCAMForUndo(cam);
				track.ID = iNewID;
			}
			_iTrackID = iNewID;
			_editor.UpdateTabWindows();
		}

		/// <summary>
		/// Paints the row and each tappet: a grey cross at its position with a mark in each corner
		/// whose action bit is set: top right On and bottom right Direction for the positive pass,
		/// the left corners for the negative pass. The selected tappet is drawn bold.
		/// </summary>
		public void Paint(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, _rPaintArea);
			e.Graphics.DrawRectangle(Pens.Gray, _rPaintArea);
			ICAMObject2 cam = _editor.GetCAMObject(false) as ICAMObject2;
			ICAMTappetTrack track = CAMTappetTrack;
			if (cam == null || track == null)
				return;

			Rectangle rPanel = PanelRect;
			int iY = rPanel.Y + rPanel.Height / 2;
			e.Graphics.DrawLine(Pens.LightGray, rPanel.Left, iY, rPanel.Right, iY);
			int half = Common.TAPPETSIZE - Common.TAPPETARROWSIZE / 2;
			for (int i = 0; i < track.NumberOfTappets; i++)
			{
				ICAMTappet tappet = track.GetTappet(i);
				int iX = rPanel.X + Common.TAPPETSIZE + (int)((rPanel.Width - 2 * Common.TAPPETSIZE) *
					(tappet.X - cam.Dimension.dMasterStart) / (cam.Dimension.dMasterEnd - cam.Dimension.dMasterStart));
				using (var pen = new Pen(Color.Gray, tappet.Equals(_editor.Selection) ? 2 : 1))
				{
					e.Graphics.DrawLine(pen, iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE, iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE);
					e.Graphics.DrawLine(pen, iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
				}
				PaintMark(e.Graphics, iX + half, iY - half, tappet.PositivePass.ActionType, CAMTappetActionType.On, Brushes.Blue);
				PaintMark(e.Graphics, iX + half, iY + half, tappet.PositivePass.ActionType, CAMTappetActionType.Direction, Brushes.Black);
				PaintMark(e.Graphics, iX - half, iY - half, tappet.NegativePass.ActionType, CAMTappetActionType.On, Brushes.Blue);
				PaintMark(e.Graphics, iX - half, iY + half, tappet.NegativePass.ActionType, CAMTappetActionType.Direction, Brushes.Black);
			}
		}

		private static void PaintMark(Graphics g, int iX, int iY, CAMTappetActionType action, CAMTappetActionType bit, Brush brush)
		{
			var rMark = new Rectangle(iX - Common.TAPPETARROWSIZE / 2, iY - Common.TAPPETARROWSIZE / 2, Common.TAPPETARROWSIZE + 1, Common.TAPPETARROWSIZE + 1);
			if ((action & bit) != 0)
				g.FillRectangle(brush, rMark);
			else
				g.DrawRectangle(Pens.LightGray, rMark);
		}
	}
}
