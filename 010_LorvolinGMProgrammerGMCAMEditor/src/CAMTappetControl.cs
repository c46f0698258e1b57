using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using _3S.ElreVia.CAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// CAMEditor control to paint a tappet diagram for a CAM object
    /// </summary>
    public class CAMTappetControl : Panel
    {
        private Hashtable _tracks;              // tracks per TrackID; each entry Value is of type TappetTrackDisplayConfig
        private int       _iDisplayedTracks;    // count of displayed (<-> also non-empty) tracks
        /// <summary>
        /// Set for the whole of UpdateObject. A nested call returns at once, and OnPaint draws
        /// nothing while it is set.
        /// </summary>
        private bool      _bUpdatingObject;     

        private ICAMObject2 _cam;               // the object to display

        private GMCAMEditor _editor;

        /// <summary>
        /// CTor
        /// </summary>
        public CAMTappetControl()
        {
            _iDisplayedTracks = 0;
            _bUpdatingObject = false;
            _tracks = new Hashtable();
            _cam = null;
        }

        /// <summary>
        /// Property to access the hashtable with configurations
        /// </summary>
        public Hashtable Tracks
        {
            get
            {
                return _tracks;
            }
        }

        public GMCAMEditor Editor
        {
            get { return _editor; }
            set { _editor = value; }
        }


        /// <summary>
        /// Updates the control for a new cam object and refreshes the control
        /// </summary>
        /// <param name="cam">The object that shall be displayed</param>
        public void UpdateObject(ICAMObject2 cam)
        {
            if (_bUpdatingObject) return;               // multithreading protection! OTHERWISE: It would lead to a sideeffect: the brand new editor window won't be initialized!
            _bUpdatingObject = true;

            _cam = cam;

            // The old configs are copied so surviving tracks keep their display config and track
            // ID text box. Whatever is left in this copy after the loop is removed from the panel.
            Hashtable htTracksOld = (Hashtable)_tracks.Clone();
            _iDisplayedTracks = 0;
            _tracks.Clear();

            if (cam != null)
            {
                int iOffset = Common.TAPPETTRACKHEIGHT;         // paint height
                // Runs NumberOfTappetTracks + 1 times. The extra last pass creates the empty track
                // used to add tappets.
                for (int i = 0; i <= cam.NumberOfTappetTracks; ++i)
                {
                    // Searching the tracks:
                    // The first track is always 1 and after the last track that has application tappets we are always displaying one
                    // empty track to add new tappets

                    bool bFoundTapper = false;
                    int  iTrackID;
                    if (i < cam.NumberOfTappetTracks)
                    {
                        iTrackID = cam.GetTappetTrack(i).ID;              // the track id must be taken from the object
                        bFoundTapper = htTracksOld.ContainsKey(iTrackID); // reused 
                    }
                    else
                    {
                        // we have to search the empty track
                        iTrackID = 1;
                        // Takes the smallest ID from 1 that no track uses. For example, tracks 1,
                        // 2, 4 give 3, and tracks 1, 2, 3 give 4. With n tracks one of the IDs
                        // 1..n+1 is always free, so the loop ends.
                        while ( iTrackID <= cam.NumberOfTappetTracks + 1 
                             && cam.GetTappetTrackByID(iTrackID) != null)
                            ++iTrackID;

                        TappetTrackDisplayConfig ttdc = (TappetTrackDisplayConfig)htTracksOld[iTrackID];
                        // An old config is reused for the empty track only if it was not bound to
                        // a track. A config that showed a real track under this ID is replaced.
                        if (ttdc != null) bFoundTapper = (ttdc.CAMTappetTrack == null);
                    } 

                    if (bFoundTapper)
                    {
                        // move the required tracks from before to the new array
                        _tracks.Add(iTrackID, htTracksOld[iTrackID]);
                        // Removing it here keeps the text box of a reused config from being
                        // dropped by the cleanup below.
                        htTracksOld.Remove(iTrackID);
                    }
                    else
                    {
                        // for new (i.e. unknown) tappets we have to create a new display config
                        _tracks.Add(iTrackID, new TappetTrackDisplayConfig(
                            new Rectangle(0, iOffset, this.Size.Width - 1, Common.TAPPETTRACKHEIGHT), iTrackID, cam, _editor));
                        // Only new configs add their text box; reused ones are already in
                        // Controls.
                        this.Controls.Add(((TappetTrackDisplayConfig)_tracks[iTrackID])._tbTrackID);
                    }
                    TappetTrackDisplayConfig tt = (TappetTrackDisplayConfig)_tracks[iTrackID];
                    ++_iDisplayedTracks;


                    // Paint areas are reassigned to all tracks, reused ones too, so the bands
                    // stack in object order. The first band of TAPPETTRACKHEIGHT is left for the
                    // axis: with height h the tracks start at h, 2h, 3h and so on.
                    tt.PaintArea = new Rectangle(0, iOffset, this.Size.Width - 1, Common.TAPPETTRACKHEIGHT);
                    iOffset += tt.PaintArea.Height;
                    tt.EmptyTrack = (i == cam.NumberOfTappetTracks);
                }
            }

            // removing all still existing unused configs and delete them
            foreach (TappetTrackDisplayConfig ttdc in htTracksOld.Values)
                this.Controls.Remove(ttdc._tbTrackID);

            // The guard is cleared before Invalidate so the requested repaint is not skipped by
            // the check in OnPaint.
            Select();
            _bUpdatingObject = false;
            Invalidate();
        }


        /// <summary>
        /// Called when the control shall be repainted
        /// </summary>
        /// <param name="e">Paint event info</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_cam == null || _bUpdatingObject) return;

            // determine the steps in master axis, this control is supposed to display the diagram
            Font font = new Font("Arial", 8);

            // Picks the first of 12, 10, 15, 9, 8 steps that splits the master range into whole
            // units, else 10. For example, 360 gives 12 steps of 30, 45 gives 15 steps of 3, and 7
            // gives 10 steps of 0.7.
            double dRange = _cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart;
            int iSteps = 10;
            if (dRange / 12 % 1 == 0) iSteps = 12;
            else if (dRange / 10 % 1 == 0) iSteps = 10;
            else if (dRange / 15 % 1 == 0) iSteps = 15;
            else if (dRange / 9 % 1 == 0) iSteps = 9;
            else if (dRange / 8 % 1 == 0) iSteps = 8;
            double dStepSize = dRange / (double)iSteps;

     
            int x1 = Common.TAPPETTEXTWIDTH + 5;
            int x2 = this.Size.Width - 5;

            // create the axis
            e.Graphics.DrawLine(Pens.Black, x1, Common.TAPPETTRACKHEIGHT - 20, x2, Common.TAPPETTRACKHEIGHT - 20);
            String master = Properties.Resources.Graph_MasterPos;
            SizeF size = e.Graphics.MeasureString(master, font);
            e.Graphics.DrawString(master, font, Brushes.Black, this.Size.Width - 7 - size.Width, Common.TAPPETTRACKHEIGHT - 24 - size.Height);
            // Tick positions are mapped onto the span inset by TAPPETSIZE at both ends, so the
            // ticks sit inside the drawn axis line.
            x1 += Common.TAPPETSIZE;
            x2 -= Common.TAPPETSIZE;

            double x = _cam.Dimension.dMasterStart;            // the master position of the current step
            for (int i = 0; i <= iSteps; ++i)
            {
                // axis step
                e.Graphics.DrawLine(Pens.Black,
                           x1 + (int)((x - _cam.Dimension.dMasterStart) / (
                               _cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (x2 - x1)),
                           Common.TAPPETTRACKHEIGHT - 23,
                           x1 + (int)((x - _cam.Dimension.dMasterStart) / (
                               _cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (x2 - x1)),
                           Common.TAPPETTRACKHEIGHT - 17);

                // axis value 

                String str = String.Format("{0}", Round(x, dStepSize));
                SizeF textsize = e.Graphics.MeasureString(str, font);
                e.Graphics.DrawString(str, font, Brushes.Black,
                         (float)(x1 + (int)((x - _cam.Dimension.dMasterStart) / (
                               _cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) * (x2 - x1) - textsize.Width / 2d)), Common.TAPPETTRACKHEIGHT - 2 - textsize.Height);

                // Repeated addition can drift by rounding error; the labels are rounded by Round.
                x += dStepSize;
            }

            // paint the tracks
            foreach (TappetTrackDisplayConfig ttdc in _tracks.Values)
                ttdc.Paint(e);
        }
        /// <summary>
        /// Rounds to one digit below the step's power of ten. Step 30 gives iRound 0 (whole
        /// numbers), step 250 gives 1 (tens), and step 0.7 gives -2 (two decimals).
        /// </summary>
        private double Round(double d, double dStepSize)
        {
            int iRound = (int)Math.Floor(Math.Log10(dStepSize)) - 1;

            // Math.Round accepts at most 15 decimals, so values outside ±15 are returned
            // unrounded.
            if (iRound < -15 || iRound > 15)
                return d;

            if (iRound >= 0)
            {
                // Math.Round rounds halves to even here, so 25 with iRound 1 becomes 20.
                d = Math.Round(d / Math.Pow(10, iRound), 0) * Math.Pow(10, iRound);
            }
            else
            {
                d = Math.Round(d, -iRound);
            }
            return d;
       }
    }
}
