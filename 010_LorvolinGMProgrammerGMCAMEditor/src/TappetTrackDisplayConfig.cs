/*
 * Represents one cam track row of the editor: a NumericUpDown holding the track ID, the row's
 * paint rectangle, and the drawing of the track's tappets. No track data is cached; each use
 * fetches the CAM object from the editor and looks up the track by _iTrackID, so that field is the
 * only link between row and track. Changing the spinner renumbers the track in a copy saved for
 * undo, then refreshes the editor's tab windows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Controls;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// カムトラック上のカム動作エリアの描画を行うメソッドと
    /// 表示位置、カムトラック番号を保持するためのメンバを実装したクラス
    /// </summary>
    internal class TappetTrackDisplayConfig
    {
        #region Constructor
        /// <summary>
        /// Editable range is 1 to 100, and arrow keys are not intercepted by the control.
        /// </summary>
        public NumericUpDown _tbTrackID;
        private Rectangle _rPaintArea;
        /// <summary>
        /// Key used with GetTappetTrackByID; it changes only after a successful renumber in
        /// TbTrackID_ValueChanged.
        /// </summary>
        private int _iTrackID;
        private GMCAMEditor _editor;
 
 
        /// <summary>
        /// Leaves the paint area empty; PaintArea must be assigned before the spinner is positioned
        /// and before Paint has anything to fill.
        /// </summary>
        public TappetTrackDisplayConfig(int iTrackID, ICAMObject2 co, GMCAMEditor editor)
        {
            _editor = editor;
            _rPaintArea = new Rectangle(0, 0, 0, 0);
            this._iTrackID = iTrackID;
            this._tbTrackID = new NumericUpDown();
            this._tbTrackID.Minimum = 1;
            this._tbTrackID.Maximum = 100;
            // Set before the handler is attached, so construction does not trigger renumbering. A
            // value outside 1–100 makes NumericUpDown throw.
            this._tbTrackID.Value = _iTrackID;
            this._tbTrackID.InterceptArrowKeys = false;
            this._tbTrackID.ValueChanged += new EventHandler(TbTrackID_ValueChanged);
        }
 
 
		public TappetTrackDisplayConfig(Rectangle paintArea, int iTrackID, ICAMObject2 co, GMCAMEditor editor)
		{
            _editor = editor;
			_rPaintArea = paintArea;
			this._iTrackID = iTrackID;
			this._tbTrackID = new NumericUpDown();
			this._tbTrackID.Minimum = 1;
			this._tbTrackID.Maximum = 100;
			this._tbTrackID.Value = _iTrackID;
			this._tbTrackID.InterceptArrowKeys = false;
			this._tbTrackID.ValueChanged += new EventHandler(TbTrackID_ValueChanged);
		}
		#endregion

		#region Property
		/// <summary>
		/// Write-only: an empty track disables ID editing.
		/// </summary>
		public bool EmptyTrack
		{
			set
			{
				this._tbTrackID.Enabled = !value;
			}
		}

		/// <summary>
		/// Drawing strip to the right of the ID spinner, starting TAPPETTEXTWIDTH+5 px in and
		/// ending 5 px before the right edge of the paint area.
		/// </summary>
		public Rectangle PanelRect
		{
			get
			{
				Rectangle r = _rPaintArea;
				r.X += Common.TAPPETTEXTWIDTH + 5;
				r.Width -= Common.TAPPETTEXTWIDTH + 10;
				return r;
			}
		}

		public Rectangle PaintArea
		{
			set
			{
				_rPaintArea = value;
				// The spinner sits 5 px from the left and 5 px above the bottom of the area. Its
				// size comes from Common constants, not from the area.
				this._tbTrackID.Location = new Point(this._rPaintArea.X + 5, this._rPaintArea.Y + this._rPaintArea.Height - 5 - this._tbTrackID.Height);
				this._tbTrackID.Size = new Size(Common.TAPPETTEXTWIDTH - 10, Common.TAPPETTRACKHEIGHT - 10);
			}
			get
			{
				return _rPaintArea;
			}
		}

		/// <summary>
		/// Re-fetched on every access; null when there is no CAM object or no track with this ID.
		/// </summary>
		public ICAMTappetTrack CAMTappetTrack
		{
			get
			{
				ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
				return co?.GetTappetTrackByID(_iTrackID);
			}
		}

        #endregion

        /// <summary>
        /// Rejects an ID already used by another track by reverting the spinner. Reverting raises
        /// this handler again, but it then finds its own track and sets the same value, so no loop
        /// follows. For a free ID, the copy obtained with GetCAMObject(true) is stored for undo
        /// before the track in it is renumbered.
        /// </summary>
        private void TbTrackID_ValueChanged(object sender, EventArgs e)
        {
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null) return;
            if (co.GetTappetTrackByID((int)_tbTrackID.Value) != null)
            {
                _tbTrackID.Value = _iTrackID;
            }
            else
            {
                ICAMObject2 cloned = _editor.GetCAMObject(true) as ICAMObject2;
                if (cloned != null)
                {
                    _editor.SaveCAMForUndo(cloned);
                    ICAMTappetTrack track = cloned.GetTappetTrackByID(_iTrackID);
                    if (track != null)
                    {
                        track.ID = (int)_tbTrackID.Value;
                    }
                    // Updated only inside the cloned branch, keeping the key pointing at the
                    // renumbered track.
                    _iTrackID = (int)_tbTrackID.Value;
                }
                _editor.UpdateTabWindows();
            }
        }

        #region Events
        /// <summary>
        /// カムの動作エリアを描画
        /// TRUE / FALSEのテキスト描画を行う
        /// </summary>
        /// <param name="e"></param>
        public void Paint(PaintEventArgs e)
		{
			// Background and border are drawn before the null checks, so a row without a track
			// still shows its frame.
			e.Graphics.FillRectangle(Brushes.WhiteSmoke, _rPaintArea);
			e.Graphics.DrawRectangle(Pens.Gray, _rPaintArea);

			Rectangle rPanel = PanelRect;

            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null) return;
            ICAMTappetTrack track = co.GetTappetTrackByID(this._iTrackID);
			if (track == null) return;

			for (int i = 0; i < track.NumberOfTappets; ++i)
			{
				ICAMTappet tappet = track.GetTappet(i);

                // Maps tappet.X from the master range onto the strip, inset by TAPPETSIZE at each
                // end. For example, with master 0–360 and X=90, iX lies a quarter of (Width -
                // 2*TAPPETSIZE) past the left inset.
                int iX = rPanel.X + Common.TAPPETSIZE + (int)((rPanel.Width - 2 * Common.TAPPETSIZE) * (tappet.X - co.Dimension.dMasterStart) / (co.Dimension.dMasterEnd - co.Dimension.dMasterStart));

                // カムトラックに存在するカムすべてを描画
                int iY =  rPanel.Y + rPanel.Height / 2;

                // Labels and the TRUE/FALSE rails are redrawn for each tappet at the same
                // positions.
                e.Graphics.DrawString("FALSE", new Font("Arial", 6), Brushes.Black, rPanel.X, iY + Common.TAPPETSIZE + 1);
				e.Graphics.DrawString("TRUE", new Font("Arial", 6), Brushes.Blue, rPanel.X, rPanel.Y + 1);

				// currently selected tappet 
				Pen penBlack = new Pen(Brushes.Black, tappet.Equals(_editor.Selection) ? 2 : 1);
				Pen penBlue = new Pen(Brushes.Blue, tappet.Equals(_editor.Selection) ? 2 : 1);
				Pen penGray = new Pen(Brushes.LightGray, tappet.Equals(_editor.Selection) ? 2 : 1);

				// line of cam object
				e.Graphics.DrawLine(Pens.Black, rPanel.X, iY + Common.TAPPETSIZE + 1, rPanel.X + rPanel.Width, iY + Common.TAPPETSIZE + 1);
				e.Graphics.DrawLine(Pens.Blue, rPanel.X, iY - Common.TAPPETSIZE - 1, rPanel.X + rPanel.Width, iY - Common.TAPPETSIZE - 1);

				// A light grey X marks the tappet. Each pass type below overdraws some of its arms
				// in blue (toward TRUE) or black (toward FALSE).
				e.Graphics.DrawLine(penGray, iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
				e.Graphics.DrawLine(penGray, iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE);

				Point[] p = new Point[3];

				// A positive pass of State or Dwell colours the right-hand rising arm and puts a
				// TRUE arrow at the upper right. State also matches the next block, so both
				// right-side heads appear.
				if (tappet.PositivePass.ActionType == CAMTappetActionType.TapetActionTypeState || tappet.PositivePass.ActionType == CAMTappetActionType.Dwell)
				{
					e.Graphics.DrawLine(penBlue, iX, iY, iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					e.Graphics.DrawLine(penBlack, iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX, iY);

					// arrow head TRUE
					p[0] = new Point(iX + Common.TAPPETSIZE - Common.TAPPETARROWSIZE, iY - Common.TAPPETSIZE);
					p[1] = new Point(iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					p[2] = new Point(iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE + Common.TAPPETARROWSIZE);
					e.Graphics.DrawPolygon(Pens.Blue, p);
				}

				if (tappet.PositivePass.ActionType == CAMTappetActionType.TapetActionTypeState || tappet.PositivePass.ActionType == CAMTappetActionType.Toggle)
				{
					e.Graphics.DrawLine(penBlue, iX, iY, iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					e.Graphics.DrawLine(penBlack, iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX, iY);

					// arrow head FALSE
					p[0] = new Point(iX + Common.TAPPETSIZE - Common.TAPPETARROWSIZE, iY + Common.TAPPETSIZE);
					p[1] = new Point(iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE);
					p[2] = new Point(iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE - Common.TAPPETARROWSIZE);
					e.Graphics.DrawPolygon(Pens.Black, p);
				}

				// The negative pass mirrors the positive pass, with arrow heads on the left side
				// of the tappet.
				if (tappet.NegativePass.ActionType == CAMTappetActionType.TapetActionTypeState || tappet.NegativePass.ActionType == CAMTappetActionType.Dwell)
				{
					e.Graphics.DrawLine(penBlue, iX, iY, iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					e.Graphics.DrawLine(penBlack, iX + Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX, iY);

					// arrow head TRUE
					p[0] = new Point(iX - Common.TAPPETSIZE + Common.TAPPETARROWSIZE, iY - Common.TAPPETSIZE);
					p[1] = new Point(iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					p[2] = new Point(iX - Common.TAPPETSIZE, iY - Common.TAPPETSIZE + Common.TAPPETARROWSIZE);
					e.Graphics.DrawPolygon(Pens.Blue, p);
				}

				if (tappet.NegativePass.ActionType == CAMTappetActionType.TapetActionTypeState || tappet.NegativePass.ActionType == CAMTappetActionType.Toggle)
				{
					e.Graphics.DrawLine(penBlue, iX, iY, iX + Common.TAPPETSIZE, iY - Common.TAPPETSIZE);
					e.Graphics.DrawLine(penBlack, iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE, iX, iY);

					// arrow head FALSE
					p[0] = new Point(iX - Common.TAPPETSIZE + Common.TAPPETARROWSIZE, iY + Common.TAPPETSIZE);
					p[1] = new Point(iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE);
					p[2] = new Point(iX - Common.TAPPETSIZE, iY + Common.TAPPETSIZE - Common.TAPPETARROWSIZE);
					e.Graphics.DrawPolygon(Pens.Black, p);
				}
			}
		}
		#endregion
	}
}
