using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using _3S.ElreVia.CAMEditor;
using _3S.ElreVia.CAMObject;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// A control which can display and update one ore more tappet tracks
	/// </summary>
	public class CAMTappetControl : Panel
	{
		#region Membervariables

		/// <summary>
		/// A hashtable containing an entry for each track
		/// </summary>
		private Hashtable _Tracks;

		/// <summary>
		/// Set while Tracks is rebuilt. It blocks re-entry and suppresses painting of a half-filled
		/// table.
		/// </summary>
		private bool _bUpdatingObject;
		private ICAMObject2 _cam;
		private CAMEditor _editor;

		#endregion

        #region properties
		/// <summary>
		/// Create a new control and initialize the variables
		/// </summary>
		public CAMTappetControl(CAMEditor editor)
			: base()
		{
			_bUpdatingObject = false;
			_Tracks = new Hashtable();
			_cam = null;
			_editor = editor;
		}

        /// <summary>
        /// Returns a hashtable that contains the configuartion data for every track in the cam.
        /// 
        /// Key:
        ///     ID of the track (int)
        /// 
        /// Value:
        ///     Track configuration (TappetTrackDisplayInfo)
        /// </summary>
        /// <value>Hashtable diplay configuration</value>
        public Hashtable Tracks
        {
            get
            {
                return _Tracks;
            }
        }

        #endregion

        #region Functions

        #region graphic functions

        /// <summary>
        /// Paint the whole control, every track in the _Tracks hashtable note it's current information (e.g. which tappet to paint where)
        /// </summary>
        /// <param name="e">Holds objects to draw on the control</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_cam == null || _bUpdatingObject)
                return;

            Font font = new Font("Arial", 8);

            double dTimeStepSize = _cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart;

            //calc minimal stepsize possible and set the variable at this value
            int devider = 10;

            // Number of scale intervals is the first of 12, 10, 15, 9, 8 that splits the master
            // span into whole units, else 10. E.g. 360 gives 12 steps of 30, 100 gives 10, and 7.5
            // gives 10 steps of 0.75.
            if (dTimeStepSize / 12.0 % 1 == 0)
                devider = 12;
            else if (dTimeStepSize / 10.0 % 1 == 0)
                devider = 10;
            else if (dTimeStepSize / 15.0 % 1 == 0)
                devider = 15;
            else if (dTimeStepSize / 9.0 % 1 == 0)
                devider = 9;
            else if (dTimeStepSize / 8.0 % 1 == 0)
                devider = 8;

            double dStepValue = dTimeStepSize / devider;

            //Draw all the tappets with the actual zoom
            int i = Common.TAPPETTEXTWIDTH + 5;
            int j = Size.Width - 5;

            //Draw a line above the tracks with the values
            e.Graphics.DrawLine(Pens.Black, i, Common.TAPPETTRACKHEIGHT - 20, j, Common.TAPPETTRACKHEIGHT - 20);

            //Draw the text 'MasterPos' above the values
            String sTmp = Strings.Graph_MasterPos;
            SizeF sizeFloat = e.Graphics.MeasureString(sTmp, font);
            e.Graphics.DrawString(sTmp, font, Brushes.Black, Size.Width - 7 - sizeFloat.Width, Common.TAPPETTRACKHEIGHT - 24 - sizeFloat.Height);


            // Ticks are inset by TAPPETSIZE on both sides, the same inset the window uses to place
            // and hit-test tappets.
            i += Common.TAPPETSIZE;
            j -= Common.TAPPETSIZE;

            // From here on this holds the running master position of each tick.
            dTimeStepSize = _cam.Dimension.dMasterStart;

            // Inclusive bound, so both ends get a tick: devider + 1 labels.
            for (int k = 0; k <= devider; k++)
            {
                //Draw each line
                e.Graphics.DrawLine(Pens.Black,
                                    i + (int)((dTimeStepSize - _cam.Dimension.dMasterStart) / (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (j - i)),
                                    Common.TAPPETTRACKHEIGHT - 23,
                                    i + (int)((dTimeStepSize - _cam.Dimension.dMasterStart) / (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (j - i)),
                                    Common.TAPPETTRACKHEIGHT - 17);

                // Rounding hides the error that piles up from adding the step repeatedly.
                sTmp = string.Format("{0}", Round(dTimeStepSize, dStepValue));

                //Draw each text entry
                sizeFloat = e.Graphics.MeasureString(sTmp, font);
                e.Graphics.DrawString(sTmp,
                                        font,
                                        Brushes.Black,
                                        i + (int)((dTimeStepSize - _cam.Dimension.dMasterStart) / (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (j - i) - (sizeFloat.Width / 2)),
                                        Common.TAPPETTRACKHEIGHT - 2 - sizeFloat.Height
                                     );

                dTimeStepSize += dStepValue;
            }

            //Paint each track with the whole area
            foreach (object Track in _Tracks.Values)
            {
                ((TappetTrackDisplayConfig)Track).Paint(e);
            }
        }

        /// <summary>
        /// Create the right value to display on the control.
        /// </summary>
        /// <param name="d">Real value</param>
        /// <param name="dStepSize">Number to round with</param>
        /// <returns>Rounded value</returns>
        private double Round(double d, double dStepSize)
        {
            // One decade below the step. E.g. step 0.75 gives i = -2, so two decimals. Step 30
            // gives i = 0, so whole units. Step 250 gives i = 1, so tens.
            int i = (int)Math.Floor(Math.Log10(dStepSize)) - 1;

            // Math.Round accepts only 0..15 digits, so values outside that range are returned
            // unrounded.
            if (i < -15 || i > 15)
                return d;

            if (i < 0)
                d = Math.Round(d, -i);
            else
                d = Math.Round(d / Math.Pow(10,i), 0) * Math.Pow(10,i);

            return d;
        }

        #endregion

        #region Updat and Validate functions

        /// <summary>
        /// Update the Tracks hashtable to display the status of the given cam.
        /// 
        /// If more then the control can display are added, it adds more rows to contain them again.
        /// 
        /// If more then the control can display are removed, it removes some rows again.
        /// </summary>
        /// <param name="cam">CAM to update to</param>
        public void UpdateObject(ICAMObject2 cam)
        {
            if (_bUpdatingObject)
                return;

            _bUpdatingObject = true;

            _cam = cam;

            // Old row configs are kept so existing rows and their ID boxes are reused. Whatever is
            // still in TmpTracks after the loop is dropped.
            Hashtable TmpTracks = (Hashtable)_Tracks.Clone();

            _Tracks.Clear();

            int i;

            if (cam != null)
            {
                i = Common.TAPPETTRACKHEIGHT;

                int j;

                // Inclusive bound: the final pass adds one empty row for placing a tappet on a new
                // track.
                for (int k = 0; k <= cam.NumberOfTappetTracks; k++)
                {
                    //create a new entry in the Hashtable that has to be an empty row to write
                    j = 0;

                    bool bExistBefore = false;

                    if (k < cam.NumberOfTappetTracks)
                    {
                        //the row was empty and exist in the actual cam
                        j = cam.GetTappetTrack(k).ID;
                        bExistBefore = TmpTracks.ContainsKey(j);
                    }
                    else
                    {
                        //there is an empty row for writing
                        j = 1;

                        // Lowest free ID starting at 1. With n tracks, one of 1..n+1 is always
                        // free, so the loop ends.
                        while (j <= cam.NumberOfTappetTracks + 1)
                        {
                           if (cam.GetTappetTrackByID(j) == null)
                               break;
                           j++;
                        }
                        TappetTrackDisplayConfig trackConfigOld = (TappetTrackDisplayConfig)TmpTracks[j];
                        // An old row is reused only if it was an empty row too. A row that showed
                        // a real track with this ID is rebuilt.
                        if (trackConfigOld != null) 
                            bExistBefore = trackConfigOld.CAMTappetTrack == null;
                    }

					// IDs above the limit get no row, so the empty row disappears once the next
					// free ID exceeds it.
					if (j <= CAMTappetWindow.MAXIMUMTAPPETIDS) {
						if (bExistBefore) {
							_Tracks.Add(j, TmpTracks[j]);
							TmpTracks.Remove(j);
						} else {
							//it's a new TappetTrack
							_Tracks.Add(j, new TappetTrackDisplayConfig(new Rectangle(0, i, Size.Width - 1, Common.TAPPETTRACKHEIGHT),
                                                                                      j, cam, _editor));
							Controls.Add(((TappetTrackDisplayConfig)_Tracks[j])._tbTrackID);
						}

						TappetTrackDisplayConfig trackConfig = (TappetTrackDisplayConfig)_Tracks[j];
						// Rows stack downward in track index order, starting one track height
						// down. The first band holds the scale.
						trackConfig.PaintArea = new Rectangle(0, i, Size.Width - 1, Common.TAPPETTRACKHEIGHT);
                        i += trackConfig.PaintArea.Height;
                        trackConfig.EmptyTrack = k == cam.NumberOfTappetTracks;
                    }
                }
            }

            foreach (TappetTrackDisplayConfig Track in TmpTracks.Values)
            {
                // Rows no longer present lose their ID box from the panel.
                Controls.Remove(Track._tbTrackID);
            }

            Select();

            _bUpdatingObject = false;
            // Invalidated after the flag is cleared, because OnPaint returns early while it is
            // set.
            Invalidate();
        }
    }
    #endregion

    #endregion
}
