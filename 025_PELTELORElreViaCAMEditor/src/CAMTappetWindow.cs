/*
 * Hosts a CAMTappetControl that fills the window and turns mouse input on it into edits of the
 * editor's CAM. With the pointer tool, a press on a tappet arms a drag, and a press on one of its
 * four arrow handles toggles a flag on that tappet. With the tappet tool, a click inserts a
 * tappet, creating the track first when the row is empty. Each edit saves an undo state, replaces
 * the tappet through ModifyTappet on the editable CAM, selects the new tappet and refreshes the
 * display. The mouse handlers share _iMouseDragState and _dtTimeClick, and read the master range
 * from _cam, which only UpdateObject sets.
 */
using System;
using System.Windows.Forms;

using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using System.Drawing;
using System.ComponentModel;
using _3S.ElreVia.CAMEditor;
using _3S.ElreVia.ToolBox;

namespace _3S.ElreVia.CAMEditor
{
    /// <summary>
    /// The tappet graph of the CAM editor
    /// </summary>
    public class CAMTappetWindow : UserControl
    {
        /// <summary>
        /// The maximum number of tappet ids
        /// </summary>
        public const int MAXIMUMTAPPETIDS = 100;

        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The paint area
        /// </summary>
        private CAMTappetControl _TappetControl;



        /// <summary>
        /// Reference to the CAM editor
        /// </summary>
        private CAMEditor _editor;

        /// <summary>
        /// Reference to the CAM which must be updated if something is changed
        /// </summary>
        private ICAMObject2 _cam;

        #region Member variables for mouse handling
        /// <summary>
        /// Remember the time the mouse pointer was clicked
        /// </summary>
        private DateTime _dtTimeClick;

        /// <summary>
        /// Remember the state of the mouse there the button is pressed
        /// </summary>
        private int _iMouseDragState = 0;

        /// <summary>
        /// Re-entry guard for eh_MouseMove, so a move event raised while a drag update is running
        /// is ignored.
        /// </summary>
        private bool _bUpdatingGraph = false;

        /// <summary>
        /// Hand cursor shown with the pointer tool while the mouse is over a tappet or one of its
        /// arrow handles.
        /// </summary>
        private Cursor _cursorFinger;
        #endregion


        #region Constructor and Initialization
        /// <summary>
        /// The constructor initializes a new instance of the CAMTappetWindow class.
        /// </summary>
        public CAMTappetWindow(CAMEditor editor)
            : base()
        {
            // Must be assigned before InitializeComponent, because that method passes _editor to
            // the CAMTappetControl constructor.
            _editor = editor;
            // Loaded through the engine's resource manager by this type and the resource name.
            _cursorFinger = ((IEngine)APEnvironment.Engine).ResourceManager.GetCursor(this.GetType(), "PELTELOR.ElreVia.CAMEditor.Resources.Hand.cur");
            InitializeComponent();

            // Subscribed only after InitializeComponent has created _TappetControl, so every
            // resize reruns UpdateObject and the rows are rebuilt at the new width.
            _TappetControl.Resize += new EventHandler(TappetControlResized);
        }

        /// <summary>
        /// Initializes the user control
        /// </summary>        
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAMTappetWindow));
            SuspendLayout();

            _TappetControl = new CAMTappetControl(_editor);
            _TappetControl.AutoSize = true;
            _TappetControl.Dock = DockStyle.Fill;
            _TappetControl.Location = new Point(0, 0);
            _TappetControl.Name = "_TappetControl";
            _TappetControl.Size = new Size(400, 150);
            _TappetControl.TabIndex = 0;

            _TappetControl.MouseClick += new MouseEventHandler(eh_MouseClick);
            _TappetControl.MouseUp += new MouseEventHandler(eh_MouseUp);
            _TappetControl.MouseDown += new MouseEventHandler(eh_MouseDown);
            _TappetControl.MouseMove += new MouseEventHandler(eh_MouseMove);

            Controls.Add(this._TappetControl);

            //
            // CamTappetWindow
            //
            this.Name = "CamTappetWindow";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region Update

        /// <summary>
        /// Resolve ressources
        /// </summary>
        /// <param name="disposing">is disposing or not</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not when finalizing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region events

        #region mouse events

        /// <summary>
        /// Acts only for the left button with the pointer tool; it either arms a drag on the tappet
        /// under the mouse or toggles one flag of a tappet through its arrow handles.
        /// </summary>
        private void eh_MouseDown(object sender, MouseEventArgs e)
        {
            IToolBoxItem selectedToolBoxItem = _editor.SelectedToolBoxItem;
            if (e.Button == MouseButtons.Left && selectedToolBoxItem == CAMEditor.s_pointerToolBoxItem)
            {
                // active track foreach 
                TappetTrackDisplayConfig trackDisplayConfig = null;

                // The loop stops at the row whose PaintArea contains the point; if no row does,
                // the variable keeps the last row enumerated, so it is null only when the table is
                // empty.
                foreach (object track in _TappetControl.Tracks.Values)
                {
                    trackDisplayConfig = (TappetTrackDisplayConfig)track;

                    if (trackDisplayConfig.PaintArea.Contains(e.X, e.Y))
                        break;
                }

                if (trackDisplayConfig != null)
                {
                    ICAMTappetTrack camTappetTrack = trackDisplayConfig.CAMTappetTrack;
                    // An empty row has no tappet track, so there is nothing to hit.
                    if (camTappetTrack != null)
                    {
                        Rectangle rect = trackDisplayConfig.PanelRect;

                        //foreach TappetInSelectedList
                        for (int i = 0; i < camTappetTrack.NumberOfTappets; i++)
                        {
                            ICAMTappet camTappet = camTappetTrack.GetTappet(i);
                            ICAMTappet camTappetTmp = null;

                            // Maps the master position into the inner span of the row, leaving
                            // TAPPETSIZE pixels at each side; with rect.X 0, Width 420, TAPPETSIZE
                            // 10, range 0 to 360 and tappet X 90, this gives 10 + 400 * 90 / 360 =
                            // 110.
                            int iClObjX = rect.X + Common.TAPPETSIZE + (int)((rect.Width - 2 * Common.TAPPETSIZE) *
                                            (camTappet.X - _cam.Dimension.dMasterStart) / (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart));
                            int iClObjY = rect.Y + rect.Height / 2;


                            // The four arrow handles sit diagonally at plus or minus half from the
                            // centre; since screen Y grows downward, +half is below: lower right
                            // toggles PositivePass Direction, lower left NegativePass Direction,
                            // upper right PositivePass On, upper left NegativePass On.
                            int half = Common.TAPPETSIZE - Common.TAPPETARROWSIZE / 2;

                            //remember timestamp  of lastclick to skip doubleclick
                            _dtTimeClick = DateTime.Now;

                            // A hit means both distances are at most TAPPETARROWSIZE / 2 pixels;
                            // the body is tested first and returns, so a body hit never also
                            // toggles a handle.
                            if (Math.Abs(iClObjX - e.X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                    Math.Abs(iClObjY - e.Y) < Common.TAPPETARROWSIZE / 2 + 1)
                            {
                                // start moving the tappet
                                _editor.Selection = camTappet;
                                _TappetControl.Focus();
                                // State 1 only arms the drag; UpdateTappetWithActualPosition moves
                                // the tappet and saves undo once the pointer is inside the
                                // movement area.
                                _iMouseDragState = 1;       // like mouseDown
                                return;
                            }

                            // change the direction of tappet(to right)
                            if (Math.Abs(iClObjX + half - e.X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                    Math.Abs(iClObjY + half - e.Y) < Common.TAPPETARROWSIZE / 2 + 1)
                            {
                                // Each matching handle clones camTappet afresh, so if handles
                                // overlap, only the last matching toggle survives; the original
                                // stays untouched so ModifyTappet can find it in the track.
                                camTappetTmp = (ICAMTappet)camTappet.Clone();
                                if ((camTappetTmp.PositivePass.ActionType & CAMTappetActionType.Direction) > 0)
                                {
                                    // remove direction
                                    camTappetTmp.PositivePass.ActionType = camTappetTmp.PositivePass.ActionType
                                                        & unchecked((CAMTappetActionType)(~CAMTappetActionType.Direction));
                                }
                                else
                                {
                                    // add direction
                                    camTappetTmp.PositivePass.ActionType = camTappetTmp.PositivePass.ActionType | CAMTappetActionType.Direction;
                                }
                            }

                            // change the direction of tappet(to left)    
                            if (Math.Abs(iClObjX - half - e.X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                    Math.Abs(iClObjY + half - e.Y) < Common.TAPPETARROWSIZE / 2 + 1)
                            {
                                camTappetTmp = (ICAMTappet)camTappet.Clone();
                                if ((camTappetTmp.NegativePass.ActionType & CAMTappetActionType.Direction) > 0)
                                {
                                    // remove direction
                                    camTappetTmp.NegativePass.ActionType = camTappetTmp.NegativePass.ActionType
                                                        & unchecked((CAMTappetActionType)(~CAMTappetActionType.Direction));
                                }
                                else
                                {
                                    // add direction
                                    camTappetTmp.NegativePass.ActionType = camTappetTmp.NegativePass.ActionType | CAMTappetActionType.Direction;
                                }
                            }

                            // change the status of tappet(to in) 
                            if (Math.Abs(iClObjX + half - e.X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                    Math.Abs(iClObjY - half - e.Y) < Common.TAPPETARROWSIZE / 2 + 1)
                            {
                                camTappetTmp = (ICAMTappet)camTappet.Clone();
                                if ((camTappetTmp.PositivePass.ActionType & CAMTappetActionType.On) > 0)
                                {
                                    // remove On-Off
                                    camTappetTmp.PositivePass.ActionType = camTappetTmp.PositivePass.ActionType
                                                        & unchecked((CAMTappetActionType)(~CAMTappetActionType.On));
                                }
                                else
                                {
                                    // add On-Off
                                    camTappetTmp.PositivePass.ActionType = camTappetTmp.PositivePass.ActionType | CAMTappetActionType.On;
                                }
                            }

                            // change the status of tappet(to out)
                            if (Math.Abs(iClObjX - half - e.X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                    Math.Abs(iClObjY - half - e.Y) < Common.TAPPETARROWSIZE / 2 + 1)
                            {
                                camTappetTmp = (ICAMTappet)camTappet.Clone();
                                if ((camTappetTmp.NegativePass.ActionType & CAMTappetActionType.On) > 0)
                                {
                                    // remove On-Off
                                    camTappetTmp.NegativePass.ActionType = camTappetTmp.NegativePass.ActionType
                                                        & unchecked((CAMTappetActionType)(~CAMTappetActionType.On));
                                }
                                else
                                {
                                    // add On-Off
                                    camTappetTmp.NegativePass.ActionType = camTappetTmp.NegativePass.ActionType | CAMTappetActionType.On;
                                }
                            }

                            // The edit goes to the editable CAM from GetCAMObject(true); undo is
                            // saved before the change, and the track is looked up there by ID,
                            // because camTappetTrack comes from the displayed CAM.
                            if (camTappetTmp != null)
                            {
                                ICAMObject2 cam = _editor.GetCAMObject(true) as ICAMObject2;

                                // save undo
                                _editor.SaveCAMForUndo(cam);

                                cam.GetTappetTrackByID(camTappetTrack.ID).ModifyTappet(camTappet, camTappetTmp);

                                // select new tappet
                                _editor.Selection = camTappetTmp;
                                _TappetControl.Focus();


                                // Rebuilds the rows from the editor's CAM so the toggled arrow
                                // appears.
                                UpdateObject();
                                return;
                            }

                            // tappet not hit, clear the selection
                            _editor.Selection = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same row search and tappet geometry as eh_MouseDown, but it only reports whether the
        /// point is on a tappet body or on any arrow handle.
        /// </summary>
        private bool IsMouseOnObject(int X, int Y)
        {
            TappetTrackDisplayConfig trackDisplayConfig = null;

            foreach (object track in _TappetControl.Tracks.Values)
            {
                trackDisplayConfig = (TappetTrackDisplayConfig)track;
                if (trackDisplayConfig.PaintArea.Contains(X, Y))
                    break;
            }

            if (trackDisplayConfig != null)
            {
                ICAMTappetTrack camTappetTrack = trackDisplayConfig.CAMTappetTrack;
                if (camTappetTrack != null)
                {
                    Rectangle rect = trackDisplayConfig.PanelRect;

                    //foreach TappetInSelectedList
                    for (int i = 0; i < camTappetTrack.NumberOfTappets; i++)
                    {
                        ICAMTappet camTappet = camTappetTrack.GetTappet(i);

                        // Same mapping as in eh_MouseDown; for example, a tappet at the start of
                        // the range lands at rect.X + TAPPETSIZE.
                        int iClObjX = rect.X + Common.TAPPETSIZE + (int)((rect.Width - 2 * Common.TAPPETSIZE) *
                                        (camTappet.X - _cam.Dimension.dMasterStart) / (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart));
                        int iClObjY = rect.Y + rect.Height / 2;


                        int half = Common.TAPPETSIZE - Common.TAPPETARROWSIZE / 2;

                        //remember timestamp  of lastclick to skip doubleclick
                        _dtTimeClick = DateTime.Now;

                        // mouse on the tappet itself
                        if (Math.Abs(iClObjX - X) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                Math.Abs(iClObjY - Y) < Common.TAPPETARROWSIZE / 2 + 1)
                        {
                            // It also refreshes _dtTimeClick for every tappet checked, so idle
                            // pointer motion moves the time that eh_MouseUp measures from.
                            return true;
                        }

                        // mouse on one of the arrows of the tappet
                        if (Math.Abs(Math.Abs(iClObjX - X) - half) < Common.TAPPETARROWSIZE / 2 + 1 &&
                                Math.Abs(Math.Abs(iClObjY - Y) - half) < Common.TAPPETARROWSIZE / 2 + 1)
                        {
                            // Subtracting half from the absolute offsets folds all four diagonal
                            // handles into one test.
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void eh_MouseMove(object sender, MouseEventArgs e)
        {
            if (_bUpdatingGraph)
                return;

            // Cursor feedback only while no drag is armed or running.
            if (_iMouseDragState == 0)
            {
                // if there are no toolbox items selected
                IToolBoxItem selectedToolBoxItem = _editor.SelectedToolBoxItem;

                // Pointer tool: hand over tappets and handles, default elsewhere.
                if (selectedToolBoxItem == CAMEditor.s_pointerToolBoxItem)
                {
                    //decide if the finger is shown because the mouse is on an object
                    if (IsMouseOnObject(e.X, e.Y))
                    {
                        Cursor = _cursorFinger;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                }
                //if the functions to set a tappet
                else if (selectedToolBoxItem == CAMEditor.s_tappetToolBoxItem)
                {
                    // active track foreach 
                    TappetTrackDisplayConfig trackDisplayConfig = null;
                    foreach (object Track in _TappetControl.Tracks.Values)
                    {
                        trackDisplayConfig = (TappetTrackDisplayConfig)Track;
                        if (trackDisplayConfig.PaintArea.Contains(e.X, e.Y))
                            break;
                    }


                    if (trackDisplayConfig != null)
                    {
                        ICAMTappetTrack camTappetTrack = trackDisplayConfig.CAMTappetTrack;

                        Rectangle rc = trackDisplayConfig.PanelRect;
                        // The inner span of the row, TAPPETSIZE narrower on each side, is where a
                        // tappet can be placed; the cross cursor marks it.
                        rc.X += Common.TAPPETSIZE;
                        rc.Width-= 2*Common.TAPPETSIZE;

                        if (rc.Contains(e.X, e.Y))
                        {
                            Cursor = Cursors.Cross;
                        }
                        else
                        {
                            Cursor = Cursors.Default;
                        }
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }

            // If the mouse drags the tappet update a track
            if (_iMouseDragState != 0)
            {
                // The flag is set around the drag update and cleared afterwards on every path.
                _bUpdatingGraph = true;
                UpdateTappetWithActualPosition(e.X, e.Y);
                Cursor = Cursors.Cross;
            }
            _bUpdatingGraph = false;

        }

        private void eh_MouseUp(object sender, MouseEventArgs e)
        {
            TimeSpan ts;
            // Time since the last stamp in _dtTimeClick, set by a press or by pointer hovering.
            ts = DateTime.Now - _dtTimeClick;

            // No final update when the release comes shortly after the press, so a plain click
            // does not shift the tappet, nor when no drag was armed (e.g. a press on an arrow).
            if (e.Button == MouseButtons.Left && ts.TotalMilliseconds > 300 && _iMouseDragState != 0)
            {
                UpdateTappetWithActualPosition(e.X, e.Y);
            }

            // Reset for any button, which ends both an armed and a running drag.
            _iMouseDragState = 0;
        }

        /// <summary>
        /// during moving the tappet, this function moves the object and update it
        /// </summary>
        /// <param name="X">mouse position X</param>
        /// <param name="Y">mouse position Y</param>
        private void UpdateTappetWithActualPosition(int X, int Y)
        {
            // Acts only when the selection is a tappet and the pointer tool is active.
            IToolBoxItem eu = _editor.SelectedToolBoxItem;
            if (_editor.Selection != null && _editor.Selection is ICAMTappet && eu == CAMEditor.s_pointerToolBoxItem)
            {
                // active track foreach  
                TappetTrackDisplayConfig tappetDisplayConfig = null;
                foreach (object Track in _TappetControl.Tracks.Values)
                {
                    tappetDisplayConfig = (TappetTrackDisplayConfig)Track;

                    // Finds the row whose track holds the selected tappet; if none does, the
                    // variable keeps the last row enumerated.
                    if (tappetDisplayConfig.CAMTappetTrack != null &&
                        tappetDisplayConfig.CAMTappetTrack.GetIndexOfTappet((ICAMTappet)_editor.Selection) != -1)
                        break;
                }

                if (tappetDisplayConfig != null)
                {
                    ICAMTappetTrack camTappetTrack = tappetDisplayConfig.CAMTappetTrack; //add the tappettrack to the document

                    // Set area of movement
                    Rectangle rc = tappetDisplayConfig.PanelRect;
                    rc.X += Common.TAPPETSIZE;
                    rc.Width-= 2*Common.TAPPETSIZE;

                    // If the user clicked into the area (Mouse Down not Mouse Move) and undo
                    if (_iMouseDragState == 1)
                    {
                        // While the drag is only armed, positions outside the movement area are
                        // ignored; the first position inside moves to state 2 and saves undo once
                        // for the whole drag.
                        if (!rc.Contains(X, Y))
                            return;

                        _iMouseDragState = 2;

                        _editor.SaveCAMForUndo(_cam);
                    }

                    // Restrict Mouse Position
                    X = Math.Min(rc.Right, Math.Max(rc.Left, X));

                    Y = Math.Min(rc.Bottom, Math.Max(rc.Top, Y));

                    // ICAMObject needed to have the changes
                    ICAMObject2 cam = _editor.GetCAMObject(true) as ICAMObject2;
                    if (cam != null)
                    {
                        // Clone Tappet for changing
                        ICAMTappet newTappet = (ICAMTappet)((ICloneable)(ICAMTappet)_editor.Selection).Clone();

                        // Inverse of the hit-test mapping: with rc.X 10, Width 400 and range 0 to
                        // 360, a pointer at X 110 gives 100 * 360 / 400 + 0 = 90.
                        newTappet.X = (X - rc.X) * (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) / rc.Width + _cam.Dimension.dMasterStart;

                        // apply the new position
                        cam.GetTappetTrackByID(camTappetTrack.ID).ModifyTappet((ICAMTappet)_editor.Selection, newTappet);

                        // select new tappet
                        _editor.Selection = newTappet;
                        _TappetControl.Focus();

                        // The control is refreshed directly with the edited CAM, so the next move
                        // event finds the new tappet as the selection.
                        _TappetControl.UpdateObject(cam);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only for the left button with the tappet tool and inserts a tappet at the clicked
        /// master position inside the row's inner span.
        /// </summary>
        private void eh_MouseClick(object sender, MouseEventArgs e)
        {
            IToolBoxItem selectedToolBoxItem = _editor.SelectedToolBoxItem;
            if (e.Button == MouseButtons.Left && selectedToolBoxItem == CAMEditor.s_tappetToolBoxItem)
            {
                // active track foreach 
                TappetTrackDisplayConfig trackDisplayConfig = null;
                foreach (object Track in _TappetControl.Tracks.Values)
                {
                    trackDisplayConfig = (TappetTrackDisplayConfig)Track;

                    if (trackDisplayConfig.PaintArea.Contains(e.X, e.Y))
                        break;
                }

                if (trackDisplayConfig != null)
                {
                    ICAMTappetTrack camTappetTrack = trackDisplayConfig.CAMTappetTrack;

                    // Set area of movement
                    Rectangle rc = trackDisplayConfig.PanelRect;
                    rc.X += Common.TAPPETSIZE;
                    rc.Width-= 2*Common.TAPPETSIZE;

                    if (rc.Contains(e.X, e.Y))
                    {
                        // Add Tappet
                        ICAMObject2 cam = _editor.GetCAMObject(true) as ICAMObject2;

                        _editor.SaveCAMForUndo(cam);

                        // An empty row has no track yet; one is appended with the ID shown in the
                        // row's _tbTrackID and then fetched, and only if the append returns true.
                        if (camTappetTrack == null)
                        {
                            if (cam.AppendTappetTrack((int)trackDisplayConfig._tbTrackID.Value))
                                camTappetTrack = cam.GetTappetTrackByID((int)trackDisplayConfig._tbTrackID.Value);
                        }
                        else
                            camTappetTrack = cam.GetTappetTrackByID(camTappetTrack.ID);

                        // InsertTappet returns an index, and the tappet at that index in the same
                        // track becomes the selection.
                        if (camTappetTrack != null)
                        {
                            _editor.Selection = cam.GetTappetTrackByID(camTappetTrack.ID).GetTappet(camTappetTrack.InsertTappet((e.X - rc.X) * (_cam.Dimension.dMasterEnd - _cam.Dimension.dMasterStart) / rc.Width + _cam.Dimension.dMasterStart));
                            _TappetControl.Focus();
                        }

                        // Rebuilds the rows, which also adds a new empty row after a new track,
                        // and then resets the toolbox.
                        UpdateObject();
                        _editor.ResetToolBox();
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// resized the CAMTappetWindow according to the track you want to show(there is a spezial resize in the CAMTappetControl)
        /// </summary>
        /// <param name="o">no parameter</param>
        /// <param name="e">no parameter</param>
        private void TappetControlResized(object o, EventArgs e)
        {
            // Rebuilds the rows so their PaintArea widths follow the new control size.
            UpdateObject();
        }
        #endregion

        /// <summary>
        /// if you changed the cam settings this function updates the displayed content 
        /// </summary>
        public void UpdateObject()
        {
            // Returns without change when the editor has no CAM or it is not an ICAMObject2, so
            // _cam keeps its old value.
            ICAMObject cam = this._editor.GetCAMObject(false);
            if ((cam == null) || !(cam is ICAMObject2))
            {
                return;
            }

            ICAMObject2 cAM = (ICAMObject2)cam;

            // The control is rebuilt first, then the CAM is stored for the coordinate math in the
            // mouse handlers.
            _TappetControl.UpdateObject(cAM);

            this._cam = cAM;
        }
    }
}
