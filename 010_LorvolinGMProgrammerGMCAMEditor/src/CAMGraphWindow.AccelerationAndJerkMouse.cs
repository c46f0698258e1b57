using System;
using System.Collections;
using _3S.ElreVia.CAMObject;
using System.Windows.Forms;
using _3S.ElreVia.Controls;
using _3S.ElreVia;
using _3S.ElreVia.ToolBox;
using Lorvolin.GMProgrammer.GMPlotLib;
using Lorvolin.GMProgrammer.GMCAMEditor;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceObject;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// Graph window for the CAMEditorCS view
    /// Provides the velocity, acceleration and jerk view
    /// </summary>
    public partial class CAMGraphWindow : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Method to handle the case that the mouse is on a point or segment within the velocity graph area
        /// </summary>
        /// <param name="p">The position of the mouse in the velocity graph area </param>
        /// <param name="co">The actual CAM object</param>
        /// <returns>A CAMObject on which we will operate or null, if the mouse isn't on a point or segment</returns>
        private object ObjectWithVelocity(Point p, ICAMObject co)
        {
            if (co == null)
                return null;
            // Get the CAM-Point from the Graph-Position
            PointF virCAMPoint = _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(p, _plVelocity);
            ICAMPoint2 cp = ((IGMCAMObject)co).GetClosestPoint(virCAMPoint.X, "Velocity") as ICAMPoint2;	// !! Point cast !
            ICAMSegment cs = co.GetSegmentWithPoint(virCAMPoint.X);
            // Segments are tested only when a closest point exists and the axis system supports
            // VirtualToReal. Otherwise nothing is hit. A point hit always takes precedence over
            // its segment.
            if (cp != null)
            {
                IAxisSystemInterface ai = _plVelocity.GetGraph(0).GetAxisSystem();
                if (ai is IAxisSystemInterface2)
                {
                    IAxisSystemInterface2 ai2 = (IAxisSystemInterface2)ai;
                    PointF graphPoint = new PointF((float)cp.X, (float)cp.V);
                    PointF realPoint = ai2.VirtualToReal(graphPoint, _plVelocity);
                    // The squared pixel distance is compared, so no square root is needed. A point
                    // is hit within 10 pixels: dx 6, dy 7 gives 85 (hit), and dx 8, dy 7 gives 113
                    // (miss).
                    if (Math.Pow(realPoint.X - p.X, 2) + Math.Pow(realPoint.Y - p.Y, 2) < 100) // 100 = dist < 10
                    {
                        if (cp.IsVEditable && !descriptionTooltipFlag)
                        {
                            var pctc = this.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        }
                        return cp;
                    }
                    else
                    {
                        // Hide tooltip
                        this.descriptionTooltip.Hide(this);
                        descriptionTooltipFlag = false;
                    }

                    if (cs != null)
                    {
                        // Get real point from the Graph-Position
                        float fy = (float)cs.GetV(virCAMPoint.X);
                        graphPoint = new PointF(virCAMPoint.X, fy);
                        realPoint = ai2.VirtualToReal(graphPoint, _plVelocity);
                        // The segment is hit when its curve is less than 5 pixels above or below
                        // the cursor at the cursor's X. Only the vertical distance counts.
                        if (Math.Abs(realPoint.Y - p.Y) < 5) return cs;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Handles the the mouse is up.
        /// Then we updates the graph if necessariy.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the up event</param>
        private void Eh_plVelocity_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TimeSpan ts = DateTime.Now - _dtTimeClick;
            // A release within 300 ms of the mouse down counts as a click, so no final drag update
            // is applied. The drag state is cleared for every button, so later moves stop
            // dragging.
            if (e.Button == MouseButtons.Left && ts.TotalMilliseconds > 300 && _iMouseDragState != 0) UpdateGraphWithActualVelocity(camPoint, e.X, e.Y);
            _iMouseDragState = 0;
            UpdateObjectTable();
            // Update whole object (because of move of points)
            UpdateObject(true, true, true, true);
        }
        /// <summary>
        /// Handles the the mouse is down within the acceleration graph area.
        /// Then we look, what we clicked on, which ObjectType and with the SelectedToolBoxItem we can operate.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the down event</param>
        private void Eh_plAcceleration_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IToolBoxItem selItem = _editor.SelectedToolBoxItem;
            if (e.Button == MouseButtons.Left)
            {
                if (selItem == GMCAMEditor.PointerToolBoxItem)
                {
                    _dtTimeClick = DateTime.Now;
                    ICAMObject co = _editor.GetCAMObject(false);
                    object obj = ObjectWithAcceleration(new Point(e.X, e.Y), co);
                    var clickSegment = obj as ICAMSegment;
                    //Save the index of the origen segement,when click on an segment by the mousedown and not shift
                    if (clickSegment != null && (Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                    {
                        // The anchor segment is remembered only on a click without Shift, so a
                        // later Shift-click selects the range from this anchor.
                        originalSelectIndexOfSegment = ((IGMCAMObject)co).GetIndexOfSegment(clickSegment);
                    }

                    // Control toggles the segment only when the selection is already a list.
                    // Otherwise the click falls through to the range or single selection below.
                    if (obj is ICAMSegment && (ModifierKeys & Keys.Control) == Keys.Control && _editor.Selection is ArrayList)    // Multi-Select-Mode
                    {
                        _editor.ModifySelection(obj, true); // Toggle
                    }
                    else if (clickSegment != null && (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        // Select segments by keep shift pressed
                        var igmCAMObject = (IGMCAMObject)co;
                        var startIndex = originalSelectIndexOfSegment;
                        var endIndex = igmCAMObject.GetIndexOfSegment(clickSegment);
                        //Set null to init selection
                        _editor.Selection = null;
                        if (startIndex != endIndex)
                        {
                            //Swap index when endIndex smaller than startIndex
                            if (startIndex > endIndex)
                            {
                                var tmpIndex = startIndex;
                                // After swapping, a negative start index becomes 0. For example,
                                // anchor 5 and a click on segment 2 select segments 2 through 5.
                                startIndex = endIndex <= 0 ? 0 : endIndex;
                                endIndex = tmpIndex;
                            }
                            //Set selection by the start segment
                            _editor.Selection = igmCAMObject.GetSegment(startIndex);

                            for (var i = startIndex + 1; i <= endIndex; i++)
                            {
                                // Segments are appended only when the editor turned the start
                                // selection into a non-empty list. Otherwise just the start
                                // segment stays selected.
                                if (_editor.Selection is ArrayList list && list.Count > 0)
                                {
                                    list.Add(igmCAMObject.GetSegment(i));
                                }
                            }
                        }
                        else
                        {
                            _editor.Selection = obj;

                        }

                    }
                    else
                    {
                        _editor.Selection = obj;    // Make single selection
                    }

                    ICAMPoint2 tempPoint = obj as ICAMPoint2;
                    // A point can be dragged only if it does not expose edit flags or its
                    // acceleration is editable. With Shift held there is no drag, only selection.
                    if (tempPoint == null || tempPoint.IsAEditable)
                    {
                        if (obj is ICAMPoint && (ModifierKeys & Keys.Shift) != Keys.Shift)
                        {
                            _iMouseDragState = 1;
                            // camPoint stores the grabbed point's X and A. It is passed back in as
                            // virCAMPoint on every move and on release.
                            camPoint.X = (float)tempPoint.X;
                            camPoint.Y = (float)tempPoint.A;
                            // The click is converted to plot units so it can be compared with the
                            // point's A.
                            clickedPoint = RealToVirtualAcceleration(e.X, e.Y);
                            _fdiff = clickedPoint.Y - camPoint.Y;
                            this.Cursor = Cursors.SizeNS;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the real point of the graph area to a virtual point of the acceleration plot
        /// </summary>
        /// <param name="pointX"> The x position </param>
        /// <param name="pointY"> The y position </param>
        /// <returns> A virtual point of the plot </returns>
        private PointF RealToVirtualAcceleration(int pointX, int pointY)
        {
            return _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(pointX), (int)(pointY))), _plAcceleration);
        }

        /// <summary>
        /// Handles the the mouse is clicked within the acceleration graph area.
        /// In the case of the pointtool we will add a point to the whole cam.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the click event</param>
        private void Eh_plAcceleration_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IToolBoxItem selItem = _editor.SelectedToolBoxItem;
            if (e.Button != MouseButtons.Left || selItem != GMCAMEditor.PointToolBoxItem) return;
            // The selection is cleared before inserting, so no stale reference to a replaced point
            // remains.
            _editor.Selection = null;

            // Get real point from the Graph-Position
            PointF virAccPoint = _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(e.X), (int)(e.Y))), _plAcceleration);

            ICAMObject co = _editor.GetCAMObject(true);

            if (co != null)
            {
                // The snapshot is taken before insertion, so undo removes the new point.
                _editor.SaveCAMForUndo(co);
                // The clicked acceleration goes into the fourth value argument and all other
                // values are zero. The jerk pane passes its value as the fifth argument instead.
                co.InsertPoint(virAccPoint.X, 0.0, 0.0, virAccPoint.Y, 0.0);
                // The tool box is reset after one insertion, so each point needs a new tool
                // selection.
                _editor.ResetToolBox();
            }


            // Update whole object (because of add of point)
            UpdateObject(true, true, true, true);
        }

        /// <summary>
        /// Handles the mouse move event.
        /// When the mouse is down, we change the positions of the point or segment we clicked on.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the move event</param>
        private void Eh_plAcceleration_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // This guard blocks re-entry while a move is still applying an update. The flag is
            // cleared at the end of every call.
            if (_bUpdatingGraph) return;
            if (_iMouseDragState == 0)
            {
                IToolBoxItem selItem = _editor.SelectedToolBoxItem;
                if (selItem == GMCAMEditor.PointerToolBoxItem)
                {
                    if (ObjectWithAcceleration(new Point((int)(e.X), (int)(e.Y)), _editor.GetCAMObject(false)) != null) this.Cursor = _cursorFinger;
                    else if (this.Cursor != Cursors.Default) this.Cursor = Cursors.Default;
                }
                else if (selItem == GMCAMEditor.PointToolBoxItem)
                {
                    PointF virCAMPoint = _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(e.X), (int)(e.Y))), _plAcceleration);
                    ICAMObject co = _editor.GetCAMObject(false);
                    // The cross cursor shows only inside the master range; both ends are included.
                    if (co != null && co.Dimension.dMasterStart <= virCAMPoint.X && co.Dimension.dMasterEnd >= virCAMPoint.X) this.Cursor = Cursors.Cross; else this.Cursor = Cursors.Default;
                }
            }
            else if (_iMouseDragState > 0)
            {
                _bUpdatingGraph = true;
                UpdateGraphWithActualAcceleration(camPoint, e.X, e.Y);
            }
            _bUpdatingGraph = false;
        }
        /// <summary>  
        /// Adapt the actual graph  
        /// </summary>  
        /// <param name="virCAMPoint">The new point</param>
        /// <param name="pointX">The new x-value</param>
        /// <param name="pointY">The new y-value</param>
        private void UpdateGraphWithActualAcceleration(PointF virCAMPoint, int pointX, int pointY)
        {
            if (_editor.Selection != null && _editor.Selection is ICAMPoint)
            {
                if (_editor.SelectedToolBoxItem == GMCAMEditor.PointerToolBoxItem)
                {
                    // Create the new CAM-Point
                    PointF virAccPoint = _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)pointX, (int)pointY)), _plAcceleration);
                    // This is the acceleration value SPACEFORLABEL pixels above the cursor. The
                    // gap between it and the new A is a screen distance in acceleration units, and
                    // it is used below as the snap tolerance.
                    PointF virAccEditPoint = _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual(new Point((int)pointX, (int)pointY - SPACEFORLABEL), _plAcceleration);
                    double dA;
                    // Copy selected CAM-Point
                    ICAMPoint tempPoint = (ICAMPoint)((ICAMPoint)(_editor.Selection)).Clone();

                    ICAMObject co = _editor.GetCAMObject(true);
                    // Nothing is modified while any segment is incomplete, but the graph is still
                    // refreshed below.
                    if (tempPoint != null && co != null && (((IGMCAMObject)co).GetnotCompeletedSegments().Count == 0))    // If no Segment is not Complete there will be no changes because it can`t be show in the viewarea.
                    {
                        // For the undobuffer
                        if (_iMouseDragState == 1 || _iMouseDragState == 2)
                        {
                            _editor.SaveCAMForUndo(co);
                            if (_iMouseDragState == 1) _iMouseDragState = 3;
                            else if (_iMouseDragState == 2) _iMouseDragState = 4;
                        }
                        // Set the new x or a value
                        if (_iMouseDragState == 1 || _iMouseDragState == 3)
                        {
                            // In states 1 and 3, X is taken from camPoint, which holds the X
                            // captured on mouse down. The point therefore only moves vertically,
                            // which matches the SizeNS cursor.
                            tempPoint.X = virCAMPoint.X;
                            // _fdiff is the offset between where the user grabbed the point and
                            // its acceleration, so the point keeps that offset instead of jumping
                            // to the cursor. For example, A = 2.0 clicked at 2.3 gives _fdiff 0.3,
                            // and moving the cursor to 3.3 sets A to 3.0. The result is clamped to
                            // ±1E+10.
                            tempPoint.A = Math.Min(1E+10, Math.Max(-1E+10, virAccPoint.Y - _fdiff));
                            dA = Math.Min(1E+10, Math.Max(-1E+10, virAccEditPoint.Y - _fdiff));

                            // Set the point's automatic flag to false
                            ((IGMCAMPoint)tempPoint).IsAautomatic = false;

                            //the x of point is equal to the x of point which is next or before point
                            int iPointIndex = co.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                            ICAMPoint tempPt = co.GetPoint(iPointIndex - 1);
                            if (tempPt != null && !((ICAMPoint2)((IGMCAMPoint)tempPt)).IsAEditable && tempPt.X == tempPoint.X)
                            {
                                // The neighbour shares this X and its acceleration is not
                                // editable. If the dragged value is closer to the neighbour's A
                                // than the SPACEFORLABEL-pixel tolerance, the point is put back to
                                // automatic instead of keeping a manual value.
                                if (Math.Abs(tempPoint.A - tempPt.A) < Math.Abs(tempPoint.A - dA))
                                {
                                    ((IGMCAMPoint)tempPoint).IsAautomatic = true;
                                }
                            }
                            tempPt = co.GetPoint(iPointIndex + 1);
                            if (tempPt != null && !((ICAMPoint2)((IGMCAMPoint)tempPt)).IsAEditable && tempPt.X == tempPoint.X)
                            {
                                if (Math.Abs(tempPoint.A - tempPt.A) < Math.Abs(tempPoint.A - dA))
                                {
                                    ((IGMCAMPoint)tempPoint).IsAautomatic = true;
                                }
                            }
                        }
                        else if (_iMouseDragState == 2 || _iMouseDragState == 4)
                        {
                            // In states 2 and 4, X follows the cursor minus the grab offset, and A
                            // comes from camPoint.
                            tempPoint.X = Math.Min(1E+10, Math.Max(-1E+10, virAccPoint.X - _fdiff));
                            tempPoint.A = virCAMPoint.Y;
                            // Set the point's automatic flag to false
                            ((IGMCAMPoint)tempPoint).IsAautomatic = false;

                        }

                        // Replace the old by the new Point
                        int iTempIndex = co.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                        // Every segment that starts or ends at the selected point is rewritten, so
                        // both neighbouring segments share the moved point. PointTypeOfSegment
                        // tells which end is being replaced.
                        for (int i = 0; i < co.NumberOfSegments; i++)
                        {
                            if (((ICAMSegment)co.GetSegment(i)).StartPoint.Equals((ICAMPoint)_editor.Selection))
                            {
                                ((IGMCAMObject)co).ModifySegment(i, tempPoint, ((ICAMSegment)co.GetSegment(i)).EndPoint, PointTypeOfSegment.Start);
                            }
                            else if (((ICAMSegment)co.GetSegment(i)).EndPoint.Equals((ICAMPoint)_editor.Selection))
                            {
                                ((IGMCAMObject)co).ModifySegment(i, ((ICAMSegment)co.GetSegment(i)).StartPoint, tempPoint, PointTypeOfSegment.End);
                            }
                        }

                        // The selection must reference the new point; later moves look up its
                        // index through it.
                        _editor.Selection = co.GetPoint(iTempIndex);    // The Selection-Object must be the new CAM-Point of the CAM-Object!
                    }
                    // Update whole object (because of move of points)
                    UpdateObject(true, true, false, true);
                }
            }
        }
        /// <summary>
        /// Method to handle the case that the mouse is on a point or segment within the acceleration graph area
        /// </summary>
        /// <param name="p">The position of the mouse in the acceleration graph area </param>  
        /// <param name="co">The actual CAM object</param>
        /// <returns>A CAMObject on which we will operate or null, if the mouse isn't on a point or segment</returns>
        private object ObjectWithAcceleration(Point p, ICAMObject co)
        {
            if (co == null)
                return null;
            // Get the CAM-Point from the Graph-Position
            PointF virCAMPoint = _plAcceleration.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)p, _plAcceleration);
            ICAMPoint2 cp = ((IGMCAMObject)co).GetClosestPoint(virCAMPoint.X, "Acceleration") as ICAMPoint2;	// !! Point cast !
            ICAMSegment cs = co.GetSegmentWithPoint(virCAMPoint.X);
            if (cp != null)
            {
                IAxisSystemInterface ai = _plAcceleration.GetGraph(0).GetAxisSystem();
                if (ai is IAxisSystemInterface2)
                {
                    IAxisSystemInterface2 ai2 = (IAxisSystemInterface2)ai;
                    PointF graphPoint = new PointF((float)cp.X, (float)cp.A);
                    PointF realPoint = ai2.VirtualToReal(graphPoint, _plAcceleration);
                    // Same 10-pixel hit radius as the velocity pane, squared: dx 6, dy 7 gives 85
                    // < 100.
                    if (Math.Pow(realPoint.X - p.X, 2) + Math.Pow(realPoint.Y - p.Y, 2) < 100) // 100 = dist < 10
                    {
                        if (cp.IsAEditable && !descriptionTooltipFlag)
                        {
                            var pctc = this.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        }
                        return cp;
                    }
                    else
                    {
                        // Hide tooltip
                        this.descriptionTooltip.Hide(this);
                        descriptionTooltipFlag = false;
                    }

                    if (cs != null)
                    {
                        // Get real point from the Graph-Position
                        float fy = (float)cs.GetA(virCAMPoint.X);
                        graphPoint = new PointF(virCAMPoint.X, fy);
                        realPoint = ai2.VirtualToReal(graphPoint, _plAcceleration);
                        // Segment hit uses the vertical distance only, under 5 pixels at the
                        // cursor's X.
                        if (Math.Abs(realPoint.Y - p.Y) < 5) return cs;
                    }
                }
            }
            return null;
        }

        private int GetSplit1Distance()
        {
            double a;
            int panelDisableHeight = 0;
            // The stored splitter distance is scaled from panelHeight to the height now available.
            // For example, 200/800 = 0.25. With Height 1000, the checkbox at Y 20 with height 20,
            // and three 4-pixel splitters, the available height is 1000-20-20-12-40 = 908, giving
            // 227. panelHeight must be nonzero.
            a = (double)split1distance / (double)(panelHeight);

            panelDisableHeight = this.Height - fittingSizeCkb.Location.Y - fittingSizeCkb.Height -
                splitContainer1.SplitterWidth - splitContainer2.SplitterWidth - splitContainer3.SplitterWidth - 40;
            return (int)(a * panelDisableHeight);
        }

        private int GetSplit2Distance()
        {
            double a;
            int panelDisableHeight = 0;
            // Proportional scaling as in GetSplit1Distance; the result is truncated to whole
            // pixels.
            a = (double)split2distance / (double)(panelHeight);


            panelDisableHeight = this.Height - fittingSizeCkb.Location.Y - fittingSizeCkb.Height -
                splitContainer1.SplitterWidth - splitContainer2.SplitterWidth - splitContainer3.SplitterWidth - 40;
            return (int)(a * panelDisableHeight);
        }

        private int GetSplit3Distance()
        {
            double a;
            int panelDisableHeight = 0;
            // Proportional scaling as in GetSplit1Distance; the result is truncated to whole
            // pixels.
            a = (double)split3distance / (double)(panelHeight);

            panelDisableHeight = this.Height - fittingSizeCkb.Location.Y - fittingSizeCkb.Height -
                splitContainer1.SplitterWidth - splitContainer2.SplitterWidth - splitContainer3.SplitterWidth - 40;
            return (int)(a * panelDisableHeight);
        }

        private int GetSplit4Distance()
        {
            double a;
            int panelDisableHeight = 0;
            // Proportional scaling as in GetSplit1Distance; the result is truncated to whole
            // pixels.
            a = (double)split4distance / (double)(panelHeight);

            panelDisableHeight = this.Height - fittingSizeCkb.Location.Y - fittingSizeCkb.Height -
                splitContainer1.SplitterWidth - splitContainer2.SplitterWidth - splitContainer3.SplitterWidth - 40;
            return (int)(a * panelDisableHeight);
        }
        /// <summary>
        /// Handles the the mouse is up.
        /// Then we updates the graph if necessariy.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the up event</param>
        private void Eh_plAcceleration_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TimeSpan ts = DateTime.Now - _dtTimeClick;
            // The same 300 ms click-versus-drag rule applies. _dtTimeClick is set on mouse down
            // with the pointer tool.
            if (e.Button == MouseButtons.Left && ts.TotalMilliseconds > 300 && _iMouseDragState != 0) UpdateGraphWithActualAcceleration(camPoint, e.X, e.Y);
            _iMouseDragState = 0;
            UpdateObjectTable();
            // Update whole object (because of move of points)
            UpdateObject(true, true, true, true);
        }
        /// <summary>
        /// Handles the the mouse is down within the jerk graph area.
        /// Then we look, what we clicked on, which ObjectType and with the SelectedToolBoxItem we can operate.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the down event</param>
        private void Eh_plJerk_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IToolBoxItem selItem = _editor.SelectedToolBoxItem;
            if (e.Button == MouseButtons.Left)
            {
                if (selItem == GMCAMEditor.PointerToolBoxItem)
                {
                    _dtTimeClick = DateTime.Now;

                    // Get real point from the Graph-Position
                    PointF virJerkPoint = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(e.X), (int)(e.Y))), _plJerk);

                    ICAMObject co = _editor.GetCAMObject(false);
                    object obj = ObjectWithJerk(new Point((int)(e.X), (int)(e.Y)), co);
                    // Points are always selected singly. Range and toggle selection apply only to
                    // segments.
                    if (obj is ICAMPoint)
                    {
                        _editor.Selection = obj;    // Make single selection
                        ICAMPoint2 tempPoint = obj as ICAMPoint2;
                        if (tempPoint == null || tempPoint.IsJEditable)
                        {
                            _iMouseDragState = 1;
                            this.Cursor = Cursors.Cross;
                        }
                    }
                    else if (obj is ICAMSegment)
                    {
                        ICAMSegment clickSegment = (ICAMSegment)obj;
                        //Save the index of the origen segment,when click on an segment by the mousedown and not shift key
                        if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift)
                        {
                            originalSelectIndexOfSegment = ((IGMCAMObject)co).GetIndexOfSegment(clickSegment);
                        }
                        if ((ModifierKeys & Keys.Control) == Keys.Control && _editor.Selection is ArrayList)    // Multi-Select-Mode
                        {
                            _editor.ModifySelection(obj, true); // Toggle
                        }
                        else if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                        {
                            // Select segments by keep shift pressed
                            var igmCAMObject = (IGMCAMObject)co;
                            var startIndex = originalSelectIndexOfSegment;
                            var endIndex = igmCAMObject.GetIndexOfSegment(clickSegment);
                            //Set null to init selection
                            _editor.Selection = null;
                            if (startIndex != endIndex)
                            {
                                //Swap index when endIndex smaller than startIndex
                                if (startIndex > endIndex)
                                {
                                    var tmpIndex = startIndex;
                                    // A negative start index becomes 0. For example, anchor 1 and
                                    // a click on segment 4 select segments 1 through 4.
                                    startIndex = endIndex <= 0 ? 0 : endIndex;
                                    endIndex = tmpIndex;
                                }
                                //Set selection by the start segment
                                _editor.Selection = igmCAMObject.GetSegment(startIndex);
                                //Add the remaining segments
                                for (var i = startIndex + 1; i <= endIndex; i++)
                                {
                                    if (_editor.Selection is ArrayList list && list.Count > 0)
                                    {
                                        list.Add(igmCAMObject.GetSegment(i));
                                    }
                                }
                            }
                            else
                            {
                                _editor.Selection = obj;

                            }
                        }
                        else
                        {
                            _editor.Selection = obj;    // Make single selection
                        }
                    }
                    else
                    {
                        _editor.Selection = obj;    // Make single selection
                    }
                }
            }
        }

        /// <summary>
        /// Handles the the mouse is clicked within the jerk graph area.
        /// In the case of the pointtool we will add a point to the whole cam.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the click event</param>
        private void Eh_plJerk_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            IToolBoxItem selItem = _editor.SelectedToolBoxItem;
            if (e.Button != MouseButtons.Left || selItem != GMCAMEditor.PointToolBoxItem) return;
            _editor.Selection = null;

            // Get real point from the Graph-Position
            PointF virJerkPoint = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(e.X), (int)(e.Y))), _plJerk);

            ICAMObject co = _editor.GetCAMObject(true);
            if (co != null)
            {
                _editor.SaveCAMForUndo(co);
                co.InsertPoint(virJerkPoint.X, 0.0, 0.0, 0.0, virJerkPoint.Y);
                _editor.ResetToolBox();
            }

            // Update whole object (because of add of point)
            UpdateObject(true, true, true, true);
        }
        /// <summary>
        /// Handles the mouse move event.
        /// When the mouse is down, we change the positions of the point or segment we clicked on.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the move event</param>
        private void Eh_plJerk_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_bUpdatingGraph) return;
            if (_iMouseDragState == 0)
            {
                IToolBoxItem selItem = _editor.SelectedToolBoxItem;
                if (selItem == GMCAMEditor.PointerToolBoxItem)
                {
                    if (ObjectWithJerk(new Point(e.X, e.Y), _editor.GetCAMObject(false)) != null) this.Cursor = _cursorFinger;
                    else if (this.Cursor != Cursors.Default) this.Cursor = Cursors.Default;
                }
                else if (selItem == GMCAMEditor.PointToolBoxItem)
                {
                    PointF virCAMPoint = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(e.X), (int)(e.Y))), _plJerk);
                    ICAMObject co = _editor.GetCAMObject(false);
                    if (co != null && co.Dimension.dMasterStart <= virCAMPoint.X && co.Dimension.dMasterEnd >= virCAMPoint.X) this.Cursor = Cursors.Cross; else this.Cursor = Cursors.Default;
                }
            }
            // This is checked independently of the branch above, so a move with state 0 only
            // updates the cursor.
            if (_iMouseDragState != 0)
            {
                _bUpdatingGraph = true;
                UpdateGraphWithActualJerk(e.X, e.Y);
            }
            _bUpdatingGraph = false;
        }

        /// <summary>
        /// Method to handle the case that the mouse is on a point or segment within the jerk graph area
        /// </summary>
        /// <param name="p">The position of the mouse in the jerk graph area </param>
        /// <param name="co">The actual CAM object</param>
        /// <returns>A CAMObject on which we will operate or null, if the mouse isn't on a point or segment</returns>
        private object ObjectWithJerk(Point p, ICAMObject co)
        {
            if (co == null)
                return null;
            // Get the CAM-Point from the Graph-Position
            PointF virCAMPoint = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)p, _plJerk);
            // Unlike the velocity and acceleration panes, no curve name is passed. The closest
            // point is chosen by X alone.
            ICAMPoint2 cp = co.GetClosestPoint(virCAMPoint.X) as ICAMPoint2;	// !! Point cast !
            ICAMSegment cs = co.GetSegmentWithPoint(virCAMPoint.X);
            if (cp != null)
            {
                IAxisSystemInterface ai = _plJerk.GetGraph(0).GetAxisSystem();
                if (ai is IAxisSystemInterface2)
                {
                    IAxisSystemInterface2 ai2 = (IAxisSystemInterface2)ai;
                    PointF graphPoint = new PointF((float)cp.X, (float)cp.J);
                    PointF realPoint = ai2.VirtualToReal(graphPoint, _plJerk);
                    // The jerk pane uses a tighter 5-pixel radius (25 squared): dx 3, dy 4 gives
                    // exactly 25, which is a miss.
                    if (Math.Pow(realPoint.X - p.X, 2) + Math.Pow(realPoint.Y - p.Y, 2) < 25)
                    {
                        if (cp.IsJEditable && !descriptionTooltipFlag)
                        {
                            var pctc = this.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
                        }
                        return cp;
                    }
                    else
                    {
                        // Hide tooltip
                        this.descriptionTooltip.Hide(this);
                        descriptionTooltipFlag = false;
                    }

                    if (cs != null)
                    {
                        // Get real point from the Graph-Position
                        float fy = (float)cs.GetJ(virCAMPoint.X);
                        graphPoint = new PointF(virCAMPoint.X, fy);
                        realPoint = ai2.VirtualToReal(graphPoint, _plJerk);
                        // Segment hit uses the vertical distance only, under 5 pixels at the
                        // cursor's X.
                        if (Math.Abs(realPoint.Y - p.Y) < 5) return cs;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the the mouse is up.
        /// Then we updates the graph if necessariy.
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the up event</param>
        private void Eh_plJerk_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TimeSpan ts = DateTime.Now - _dtTimeClick;
            // The same 300 ms click-versus-drag rule applies to the jerk pane.
            if (e.Button == MouseButtons.Left && ts.TotalMilliseconds > 300 && _iMouseDragState != 0) UpdateGraphWithActualJerk(e.X, e.Y);
            _iMouseDragState = 0;
            UpdateObjectTable();
            // Update whole object (because of move of points)
            UpdateObject(true, true, true, true);
        }
        /// <summary>
        /// Adapt the actual graph
        /// </summary>
        /// <param name="x">The new x-value</param>
        /// <param name="y">The new y-value</param>
        private void UpdateGraphWithActualJerk(int x, int y)
        {
            if (_editor.Selection != null && _editor.Selection is ICAMPoint)
            {
                if (_editor.SelectedToolBoxItem == GMCAMEditor.PointerToolBoxItem)
                {
                    // Create the new CAM-Point
                    PointF virJerkPoint = _plJerk.GetGraph(0).GetAxisSystem().RealToVirtual((PointF)(new Point((int)(x), (int)(y))), _plJerk);

                    // Copy selected CAM-Point
                    ICAMPoint tempPoint = (ICAMPoint)((ICAMPoint)(_editor.Selection)).Clone();

                    ICAMObject co = _editor.GetCAMObject(true);
                    if (tempPoint != null && co != null)
                    {
                        // For the undobuffer
                        if (_iMouseDragState == 1)
                        {
                            _iMouseDragState = 2;
                            _editor.SaveCAMForUndo(co);
                        }
                        // Set the new j value
                        tempPoint.X = virJerkPoint.X;
                        tempPoint.J = Math.Min(1E+10, Math.Max(-1E+10, virJerkPoint.Y));
                        // Replace the old by the new Point
                        int iTempIndex = co.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                        co.ModifyPoint(iTempIndex, tempPoint);
                        _editor.Selection = co.GetPoint(iTempIndex);    // The Selection-Object must be the new CAM-Point of the CAM-Object!
                    }
                    // Update whole object (because of move of points)
                    UpdateObject(true, true, true, false);
                }
            }
        }

        private void SplitContainer5_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The axis labels sit 50 pixels left of the middle of the left pane, so SplitX 400
            // gives Left 150. This runs before the layout guard, so the labels follow programmatic
            // moves too.
            xPositionLabel.Left = e.SplitX / 2 - 50;
            xVelocityLabel.Left = e.SplitX / 2 - 50;
            xAccelerationLabel.Left = e.SplitX / 2 - 50;
            xJerkLabel.Left = e.SplitX / 2 - 50;

            // A move caused by DoLayout itself must not write back the distance or trigger another
            // layout.
            if (_bUpdateLayout) return;
            // This flag is set only for the duration of the user-driven DoLayout call below.
            heigtMoveflag = true;


            splitdistance = e.SplitX;
            // The split is stored as a fraction of the width so it can be restored at other sizes.
            // For example, 300 / 1200 = 0.25.
            OptionsHelper.SpliterDistance = (double)(splitContainer5.SplitterDistance) * 1.0 / (double)(splitContainer5.Width) * 1.0;
            DoLayout(true);
            heigtMoveflag = false;
        }
        /// <summary>
        /// Method to modify the graph distance
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument of the event</param>
        private void GraphSetting_Click(object sender, System.EventArgs e)
        {
            IGMCAMObject co = _editor.GetCAMObject(true) as IGMCAMObject;
            GraphSetting graphSetting = new GraphSetting(co);
            var result = graphSetting.ShowDialog();
            // Settings are copied to the CAM object only on OK; Cancel leaves the graph unchanged.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The local distance and the object's Distance are both set from the dialog, so
                // drawing and the stored object agree.
                distance = (float)Parse(graphSetting.Distance);
                co.IsAutoSet = graphSetting.IsAutoset;
                co.Distance = graphSetting.Distance;
                co.IsSlaveAreaAutoSet = graphSetting.IsSlaveAutoset;
                co.EditorSlaveMaxSetting = graphSetting.EditorSlaveMaxSetting;
                co.EditorSlaveMinSetting = graphSetting.EditorSlaveMinSetting;
                // The redraw runs after all settings are written, so it uses the new values.
                UpdateObject(true, true, true, true);
            }
        }
    }
}
