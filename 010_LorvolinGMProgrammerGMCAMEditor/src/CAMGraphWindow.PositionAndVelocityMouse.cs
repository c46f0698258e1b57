/*
 * Handles resizing of the four motion plots and mouse editing on the position and velocity plots:
 * hover cursors, hit testing, inserting points with the Point tool, selecting points or segments
 * (Ctrl adds to the selection, Shift selects a range) and dragging a point. A drag runs from
 * MouseDown, which picks the target and records its start and the click offset, through MouseMove,
 * which reshapes the curve live, to MouseUp, which applies the last position and refreshes tables
 * and graphs. The handlers share _iMouseDragState, camPoint, _fdiff, _dtTimeClick, _bUpdatingGraph
 * and originalSelectIndexOfSegment, so the order of these mouse events matters.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Lorvolin.GMProgrammer.GMPlotLib;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public partial class CAMGraphWindow : UserControl
    {
        /// <summary>
        /// Re-lays out the position plot when its picture box resizes. Nothing happens while the
        /// editor has no ICAMObject2, because the layout depends on the object's slave range.
        /// </summary>
        private void Resize_Position(object o, EventArgs e)
        {
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null)
                return;

            // Keeps panel1 at 17 pixels narrower than the split container's left panel. Each of
            // the four resize handlers applies the same width.
            panel1.Width = splitContainer5.Panel1.Width - 17;

            // Stops the plot box from shrinking below 30 pixels, so the pixel offsets subtracted
            // below still leave a positive plot height.
            if (_pbPosition.Height <= 30)
            {
                _pbPosition.Height = 30;
            }
            // A product of zero or more means the slave range does not cross zero (for example
            // start 0, end 360 gives 0). That case uses a Y 20 pixels higher in the first
            // argument. A range such as -10..10 gives -100 and takes the else branch.
            if (co.Dimension.dSlaveStart * co.Dimension.dSlaveEnd >= 0.0)
                _plPosition.ResizeView(new Point(_pbPosition.Width - 40, _pbPosition.Height - 20 - 5), _pbPosition.Width, _pbPosition.Height - 5, true);
            else
            {
                _plPosition.ResizeView(new Point(_pbPosition.Width - 40, _pbPosition.Height - 5), _pbPosition.Width, _pbPosition.Height - 5, true);
            }
            // Applies the same offset of 30 and 5 to every plot after resizing, then invalidates
            // so the plot repaints with the new geometry.
            _plPosition.MoveView(new Point(30, 0), 30, 5);
            _plPosition.Invalidate();
        }

        /// <summary>
        /// Same layout as the position plot, but the sign test uses the object's velocity extremes.
        /// All horizontal sizes come from the position picture box, so the plots follow its width.
        /// The third argument takes 20 pixels off instead of 5.
        /// </summary>
        private void Resize_Velocity(object o, EventArgs e)
        {
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null)
                return;

            panel1.Width = splitContainer5.Panel1.Width - 17;

            if (_pbVelocity.Height <= 30)
            {
                _pbVelocity.Height = 30;
            }
            
            // Example: MaxVelocity 5 and MinVelocity -5 give -25, so the else branch runs. Max 5
            // and Min 0 give 0 and take the first branch.
            if (co.MaxVelocity * co.MinVelocity >= 0.0)
                _plVelocity.ResizeView(new Point(_pbPosition.Width - 40, _pbVelocity.Height - 20 - 5), _pbPosition.Width, _pbVelocity.Height - 20, true);
            else
            {
                _plVelocity.ResizeView(new Point(_pbPosition.Width - 40, _pbVelocity.Height - 5), _pbPosition.Width, _pbVelocity.Height - 20, true);
            }
            _plVelocity.MoveView(new Point(30, 0), 30, 5);
            _plVelocity.Invalidate();
        }

        /// <summary>
        /// Acceleration counterpart of Resize_Velocity. It takes the width from _pbPosition and the
        /// height from _pbAcceleration.
        /// </summary>
        private void Resize_Acceleration(object o, EventArgs e)
        {
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null)
                return;

            panel1.Width = splitContainer5.Panel1.Width - 17;

            if (_pbAcceleration.Height <= 30)
            {
                _pbAcceleration.Height = 30;
            }
            
            // The branch choice depends only on whether the acceleration extremes have opposite
            // signs (a negative product).
            if (co.MaxAcceleration * co.MinAcceleration >= 0.0)
                _plAcceleration.ResizeView(new Point(_pbPosition.Width - 40, _pbAcceleration.Height - 20 - 5), _pbPosition.Width, _pbAcceleration.Height - 20, true);
            else
            {
                _plAcceleration.ResizeView(new Point(_pbPosition.Width - 40, _pbAcceleration.Height - 5), _pbPosition.Width, _pbAcceleration.Height - 20, true);
            }
            _plAcceleration.MoveView(new Point(30, 0), 30, 5);
            _plAcceleration.Invalidate();
        }

        /// <summary>
        /// Jerk counterpart of Resize_Velocity, with the same 30-pixel minimum height and the same
        /// sign test on MaxJerk and MinJerk.
        /// </summary>
        private void Resize_Jerk(object o, EventArgs e)
        {
            ICAMObject2 co = _editor.GetCAMObject(false) as ICAMObject2;
            if (co == null)
                return;

            panel1.Width = splitContainer5.Panel1.Width - 17;

            if (_pbJerk.Height <= 30)
                _pbJerk.Height = 30;

            // A negative product (jerk values on both sides of zero) takes the else branch, which
            // uses the larger Y in the first argument.
            if (co.MaxJerk * co.MinJerk >= 0.0)
                _plJerk.ResizeView(new Point(_pbPosition.Width - 40, _pbJerk.Height - 20 - 5), _pbPosition.Width, _pbJerk.Height - 20, true);
            else
            {
                _plJerk.ResizeView(new Point(_pbPosition.Width - 40, _pbJerk.Height - 5), _pbPosition.Width, _pbJerk.Height - 20, true);
            }
            _plJerk.MoveView(new Point(30, 0), 30, 5);
            _plJerk.Invalidate();
        }

        # region Position

        /// <summary>
        /// Left-button press with the Pointer tool. It updates the editor selection from the hit
        /// object and the Ctrl/Shift state. When a Y-editable point was hit, it also arms a drag:
        /// vertical without Shift, horizontal with Shift.
        /// </summary>
        private void Eh_plPosition_MouseDown(object sender, MouseEventArgs e)
        {
            _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

            // Pointer selected
            if (e.Button == MouseButtons.Left)
            {
                if (item == GMCAMEditor.PointerToolBoxItem)
                {
                    // The press time is kept so MouseUp can skip the final drag update for
                    // releases within 300 ms.
                    _dtTimeClick = DateTime.Now;
                    var basicInterface = _editor.GetCAMObject(false);

                    // Click point or segment
                    var selected = ObjectWithPosition(new Point(e.X, e.Y), basicInterface);

                    // A plain or Ctrl click on a segment becomes the anchor for a later
                    // Shift-click range. A Shift-click leaves the anchor unchanged.
                    if (selected is ICAMSegment && (ModifierKeys & Keys.Shift) != Keys.Shift)
                    {
                        originalSelectIndexOfSegment = ((IGMCAMObject)basicInterface).GetIndexOfSegment(selected as ICAMSegment);
                    }

                    // Select multiple point or segment
                    if ((selected is ICAMSegment) && (ModifierKeys & Keys.Control) == Keys.Control
                        && _editor.Selection is ArrayList)
                    {
                        // With Ctrl held and a list already selected, the segment is handed to the
                        // editor's ModifySelection instead of replacing the selection.
                        _editor.ModifySelection(selected, true);
                    }
                    else if (selected is ICAMSegment && (ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        // Shift-click on a segment selects every segment from the anchor to the
                        // clicked one, inclusive, in either direction.
                        var cam = (IGMCAMObject)basicInterface;
                        var baseselindex = (int)originalSelectIndexOfSegment;
                        var selindex = cam.GetIndexOfSegment(selected as ICAMSegment);
                        _editor.Selection = null;
                        
                        // Clicking the anchor segment itself just selects that single segment.
                        if (baseselindex != selindex)
                        {
                            // The indices are ordered so the loop runs upward. Example: anchor 5
                            // and click 2 become base 2 and end 5. The lower bound is clamped to
                            // 0.
                            if (baseselindex > selindex)
                            {
                                var tmp = baseselindex;
                                baseselindex = selindex <= 0 ? 0 : selindex;
                                selindex = tmp;
                            }
                            
                            // The first segment of the range is assigned on its own. The rest are
                            // appended to whatever ArrayList the editor's Selection then returns.
                            _editor.Selection = cam.GetSegment(baseselindex);

                            // Continuing the example, this loop adds segments 3, 4 and 5 after
                            // segment 2.
                            for (var index = baseselindex + 1; index <= selindex; index++)
                            {
                                // Segments are added only while Selection reads back as a
                                // non-empty ArrayList. Otherwise the loop adds nothing.
                                if (_editor.Selection is ArrayList
                                    && ((ArrayList)_editor.Selection).Count > 0)
                                {
                                    ((ArrayList) _editor.Selection).Add(cam.GetSegment(index));                                        
                                }
                            }
                        }
                        else
                        {
                            _editor.Selection = selected;
                        }
                    }
                    else
                    // Not select point 
                    {
                        // Any other click replaces the selection with the hit object. A miss gives
                        // null, which clears the selection.
                        _editor.Selection = selected;
                    }

                    // Only a point that is not an ICAMPoint2, or one whose Y is editable, can
                    // start a drag. Segment hits set no drag state.
                    ICAMPoint2 point2 = selected as ICAMPoint2;
                    if (point2 == null || point2.IsYEditable)
                    {
                        if ((selected is ICAMPoint) && ((ModifierKeys & Keys.Shift) != Keys.Shift))
                        {
                            // State 1 means a vertical drag that has not yet saved an undo
                            // snapshot. The update code moves it to 3 after the first move.
                            _iMouseDragState = 1;
                            camPoint.X = (float)point2.X;
                            camPoint.Y = (float)point2.Y;
                            clickedPoint = RealToVirtualPosition(e.X, e.Y);
                            // _fdiff is the vertical gap between the click and the point.
                            // Subtracting it later keeps the point at the same offset from the
                            // cursor instead of snapping it onto the cursor.
                            _fdiff = clickedPoint.Y - camPoint.Y;
                            Cursor = Cursors.SizeNS;
                        }
                        else if ((selected is ICAMPoint) && ((ModifierKeys & Keys.Shift) == Keys.Shift))
                        {
                            // State 2 is the horizontal counterpart and becomes 4 once the undo
                            // snapshot is taken. Here the offset is measured along X.
                            _iMouseDragState = 2;
                            camPoint.X = (float)point2.X;
                            camPoint.Y = (float)point2.Y;
                            clickedPoint = RealToVirtualPosition(e.X, e.Y);
                            _fdiff = clickedPoint.X - camPoint.X;
                            Cursor = Cursors.SizeWE;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Converts window pixels to graph units using the axis system of the position plot's first
        /// graph.
        /// </summary>
        private PointF RealToVirtualPosition(int pointX, int pointY)
        {
            return _plPosition.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(pointX, pointY), _plPosition);
        }

        /// <summary>
        /// With the Point tool, a left click inserts a new point at the cursor's graph coordinates.
        /// The selection is cleared first.
        /// </summary>
        private void Eh_plPosition_MouseClick(object sender, MouseEventArgs e)
        {
            _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

            if (e.Button == MouseButtons.Left && item == GMCAMEditor.PointToolBoxItem)
            {
                _editor.Selection = null;
                PointF virCAMPoint = _plPosition.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(e.X, e.Y), _plPosition);
                ICAMObject co = _editor.GetCAMObject(true);
                // Insertion happens only inside the object's master and slave dimensions, with
                // both ends included.
                if (co != null && co.Dimension.dMasterStart <= virCAMPoint.X
                    && co.Dimension.dMasterEnd >= virCAMPoint.X
                    && co.Dimension.dSlaveStart <= virCAMPoint.Y 
                    && co.Dimension.dSlaveEnd >= virCAMPoint.Y)
                {
                    // The undo snapshot is taken before InsertPoint, so undo restores the curve
                    // without the new point.
                    _editor.SaveCAMForUndo(co);
                    // The position plot supplies X and Y; the other three values are passed as
                    // 0.0.
                    co.InsertPoint(virCAMPoint.X, virCAMPoint.Y, 0.0, 0.0, 0.0);
                    _editor.ResetToolBox();
                }
                // Runs even when the click fell outside the range and nothing was inserted.
                UpdateObject(true, true, true, true); // Update properties of CAM, tables and graph
            }
        }

        /// <summary>
        /// Gives hover feedback while idle and drives the live drag while _iMouseDragState is
        /// non-zero.
        /// </summary>
        private void Eh_plPosition_MouseMove(object sender, MouseEventArgs e)
        {
            // Skips move events that arrive while a drag update is still in progress.
            if (_bUpdatingGraph == true)
                return;

            if (_iMouseDragState == 0)
            {
                _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

                if (item == GMCAMEditor.PointerToolBoxItem)
                {
                    // The hit test also shows or hides the point tooltip as a side effect, so
                    // hovering alone updates it.
                    if (ObjectWithPosition(new Point(e.X, e.Y), _editor.GetCAMObject(false)) != null)
                    {
                        Cursor = _cursorFinger;
                    }
                    else
                    {
                        if (Cursor != Cursors.Default) /// This "if" condition is for 60fps limit.
                            Cursor = Cursors.Default;
                    }
                }
                else if (item == GMCAMEditor.PointToolBoxItem)
                {
                    // With the Point tool the cursor becomes a cross only where a click would
                    // insert a point, matching the bounds test in the click handler.
                    PointF virCAMPoint = _plPosition.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(e.X, e.Y), _plPosition);
                    ICAMObject co = _editor.GetCAMObject(false);
                    if (co != null && co.Dimension.dMasterStart <= virCAMPoint.X
                        && co.Dimension.dMasterEnd >= virCAMPoint.X)
                        if (co.Dimension.dSlaveStart <= virCAMPoint.Y
                            && co.Dimension.dSlaveEnd >= virCAMPoint.Y)
                            Cursor = Cursors.Cross;
                        else
                            Cursor = Cursors.Default;
                    else
                        Cursor = Cursors.Default;
                }
            }
            else if (_iMouseDragState > 0)
            {
                // The flag is raised around the update so a nested move event returns early.
                _bUpdatingGraph = true;
                UpdateGraphWithActualPosition(camPoint, e.X, e.Y);
            }
            // The flag is cleared on every path, including the idle hover path.
            _bUpdatingGraph = false;
        }

        /// <summary>
        /// Hit test on the position plot. It returns the closest Y-editable point within 10 pixels,
        /// or else the segment under the cursor within 5 vertical pixels, or else null.
        /// </summary>
        private object ObjectWithPosition(Point p, ICAMObject co) //In the coordinate of CAMEditor's graph
        {
            if (co == null)
                return null;
            // The cursor is mapped to graph units so the closest point and the containing segment
            // can be found by master X.
            PointF virCAMPoint = _plPosition.GetGraph(0).GetAxisSystem().RealToVirtual(p, _plPosition);
            // In order to know operating point or segment.
            ICAMPoint2 camPoint2 = co.GetClosestPoint(virCAMPoint.X) as ICAMPoint2;
            // The segment lookup uses only the X coordinate. Its vertical distance is checked
            // separately below.
            ICAMSegment camSegment = co.GetSegmentWithPoint(virCAMPoint.X);

            // No hit test runs unless the nearest point is Y-editable, so segments next to
            // non-editable points are not returned.
            if (camPoint2 != null && camPoint2.IsYEditable)
            {
                IAxisSystemInterface axisSystem = _plPosition.GetGraph(0).GetAxisSystem();
                // Mapping back to pixels needs IAxisSystemInterface2. Without it the method
                // returns null.
                if (axisSystem is IAxisSystemInterface2)
                {
                    IAxisSystemInterface2 axisSystem2 = (IAxisSystemInterface2)axisSystem;

                    PointF pGraph = new PointF((float)camPoint2.X, (float)camPoint2.Y);
                    PointF pWindow = axisSystem2.VirtualToReal(pGraph, _plPosition);

                    // The distance is compared squared to avoid a square root. Example: the point
                    // drawn at (100, 50) and the cursor at (106, 57) give 36 + 49 = 85, which is
                    // below 100, so the point is hit.
                    if (Math.Pow(pWindow.X - p.X, 2) + Math.Pow(pWindow.Y - p.Y, 2) < 10 * 10)
                    {
                        // descriptionTooltipFlag keeps the tooltip from being shown again on every
                        // move while the cursor stays over the point.
                        if ((camPoint2.IsYEditable == true) && (descriptionTooltipFlag == false))
                        {
                            Point position = this.PointToClient(new Point(Control.MousePosition.X,
                            Control.MousePosition.Y));
                            descriptionTooltip.Show(Resources.Point_Description, this, position.X + SPACEFORLABEL, position.Y + SPACEFORLABEL);
                            
                            descriptionTooltipFlag = true;
                        }
                        return camPoint2;
                    }
                    else
                    {
                        // Leaving the point's radius hides the tooltip and re-arms the flag for
                        // the next hover.
                        descriptionTooltip.Hide(this);
                        descriptionTooltipFlag = false;
                        if (camSegment != null)
                        {
                            // The segment is evaluated at the cursor's X and converted back to
                            // pixels, so the 5-pixel tolerance is in screen space regardless of
                            // zoom.
                            float fY = (float)camSegment.GetY(virCAMPoint.X);
                            pGraph = new PointF(virCAMPoint.X, fY);
                            pWindow = axisSystem2.VirtualToReal(pGraph, _plPosition);
                            if (Math.Abs(pWindow.Y - p.Y) < 5)
                                return camSegment;
                        }

                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Ends any drag. A release more than 300 ms after the press and during a drag applies the
        /// cursor's final position. The drag state and cursor are then reset and the tables and
        /// graphs are refreshed.
        /// </summary>
        private void Eh_plPosition_MouseUp(object sender, MouseEventArgs e)
        {
            TimeSpan duration = DateTime.Now - _dtTimeClick; // The time for operating

            // A release within 300 ms of the press skips this final update.
            if (e.Button == MouseButtons.Left && duration.TotalMilliseconds > 300
                && _iMouseDragState != 0)
                UpdateGraphWithActualPosition(camPoint, e.X, e.Y);

            // Resetting to 0 here makes the next MouseMove behave as hover again.
            _iMouseDragState = 0;
            Cursor = Cursors.Default;
            UpdateObjectTable();
            UpdateObject(true, true, true, true);
        }

        /// <summary>
        /// Applies a drag step on the position plot. virCAMPoint is the start position stored at
        /// MouseDown. The moved coordinate comes from the cursor minus _fdiff, and the other
        /// coordinate stays at its start value.
        /// </summary>
        private void UpdateGraphWithActualPosition(PointF virCAMPoint, int pointX, int pointY)
        {
            if (_editor.Selection != null && _editor.Selection is ICAMPoint
                && _editor.SelectedToolBoxItem == GMCAMEditor.PointerToolBoxItem)
            {
                // The current cursor position in graph units.
                PointF tempPoint = _plPosition.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(pointX, pointY), _plPosition);
                // Edits go to a clone of the selected point. The curve changes only through
                // ModifySegment below.
                ICAMPoint tempSelectedPoint = (ICAMPoint)((ICloneable)_editor.Selection).Clone();
                IGMCAMObject tempObject = _editor.GetCAMObject(true) as IGMCAMObject;

                // Drag updates are skipped while the object reports any segment in
                // GetnotCompeletedSegments.
                if (tempSelectedPoint != null && tempObject != null && tempObject.GetnotCompeletedSegments().Count == 0)
                {
                    // The undo snapshot is saved once per drag. Moving from state 1/2 to 3/4 stops
                    // later moves from saving again.
                    if ((_iMouseDragState == 1) || (_iMouseDragState == 2))
                    {
                        _editor.SaveCAMForUndo(tempObject);
                        if (_iMouseDragState == 1)
                            _iMouseDragState = 3;
                        else if (_iMouseDragState == 2)
                            _iMouseDragState = 4;
                    }

                    // Vertical drag: X stays at the start value and Y follows the cursor, limited
                    // to ±1E10.
                    if ((_iMouseDragState == 1) || (_iMouseDragState == 3))
                    {
                        tempSelectedPoint.X = virCAMPoint.X;
                        tempSelectedPoint.Y = Math.Min(1E10, Math.Max(-1E10, tempPoint.Y - _fdiff));
                        // When the slave area is set by hand, Y is also limited to the editor's
                        // min and max settings if they parse as numbers. Example: a max of "100"
                        // and a computed 120 give 100.
                        if (tempObject.IsSlaveAreaAutoSet == false)
                        {
                            double maxValue;
                            if (double.TryParse(tempObject.EditorSlaveMaxSetting, out maxValue)
                                && tempSelectedPoint.Y > maxValue)
                            {
                                tempSelectedPoint.Y = maxValue;
                            }

                            double minValue;
                            if (double.TryParse(tempObject.EditorSlaveMinSetting, out minValue)
                                && tempSelectedPoint.Y < minValue)
                            {
                                tempSelectedPoint.Y = minValue;
                            }
                        }
                    }
                    else if ((_iMouseDragState == 2) || (_iMouseDragState == 4))
                    {
                        // Horizontal drag: X follows the cursor minus the offset, limited to
                        // ±1E10, and Y stays at its start value.
                        tempSelectedPoint.X = Math.Min(1E10, Math.Max(-1E10, tempPoint.X - _fdiff));
                        tempSelectedPoint.Y = virCAMPoint.Y;
                    }

                    // The index is read before any segment changes, so the selection can be found
                    // again afterwards.
                    int tempIndex = tempObject.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                    
                    // Every segment that starts or ends at the selected point is rewritten with
                    // the moved clone in the matching end slot. This moves both segments that meet
                    // at the point.
                    for (int i = 0; i < tempObject.NumberOfSegments; i++)
                    {
                        if (tempObject.GetSegment(i).StartPoint.Equals((ICAMPoint)_editor.Selection))
                        {
                            ((IGMCAMObject)tempObject).ModifySegment(i, tempSelectedPoint, tempObject.GetSegment(i).EndPoint, PointTypeOfSegment.pos);
                        }
                        else if (tempObject.GetSegment(i).EndPoint.Equals((ICAMPoint)_editor.Selection))
                        {
                            ((IGMCAMObject)tempObject).ModifySegment(i, tempObject.GetSegment(i).StartPoint, tempSelectedPoint, PointTypeOfSegment.end);
                        }
                    }
                    // The selection is re-read from the object at the saved index, so the next
                    // drag step matches segments against the point as it is now in the object.
                    _editor.Selection = ((ICAMObject)tempObject).GetPoint(tempIndex);
                }
                // Refreshes with the first flag false, unlike the full refresh on MouseUp.
                UpdateObject(false, true, true, true);
            }
        }

        #endregion

        # region Velocity

        /// <summary>
        /// Velocity counterpart of the position MouseDown. It uses ObjectWithVelocity for hit
        /// testing and the same Ctrl/Shift segment selection. Only a vertical drag of a V-editable
        /// point can start here.
        /// </summary>
        private void Eh_plVelocity_MouseDown(object sender, MouseEventArgs e)
        {
            _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

            // Pointer selected
            if (e.Button == MouseButtons.Left)
            {
                if (item == GMCAMEditor.PointerToolBoxItem)
                {
                    _dtTimeClick = DateTime.Now;
                    var basicInterface = _editor.GetCAMObject(false);

                    // Click point or segment
                    var selected = ObjectWithVelocity(new Point(e.X, e.Y), basicInterface);

                    // Sets the Shift-range anchor the same way as on the position plot.
                    if (selected is ICAMSegment && (ModifierKeys & Keys.Shift) != Keys.Shift)
                    {
                        originalSelectIndexOfSegment = ((IGMCAMObject)basicInterface).GetIndexOfSegment(selected as ICAMSegment);
                    }

                    // Select multiple point or segment
                    if ((selected is ICAMSegment) && (ModifierKeys & Keys.Control) == Keys.Control
                        && _editor.Selection is ArrayList)
                    {
                        _editor.ModifySelection(selected, true);
                    }
                    else if (selected is ICAMSegment && (ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        var cam = (IGMCAMObject)basicInterface;
                        var baseselindex = (int)originalSelectIndexOfSegment;
                        var selindex = cam.GetIndexOfSegment(selected as ICAMSegment);
                        _editor.Selection = null;
                        
                        // Range selection between the anchor and the clicked segment, as on the
                        // position plot.
                        if (baseselindex != selindex)
                        {
                            if (baseselindex > selindex)
                            {
                                var tmp = baseselindex;
                                baseselindex = selindex <= 0 ? 0 : selindex;
                                selindex = tmp;
                            }
                            
                            _editor.Selection = cam.GetSegment(baseselindex);

                            for (var index = baseselindex + 1; index <= selindex; index++)
                            {
                                if (_editor.Selection is ArrayList
                                    && ((ArrayList)_editor.Selection).Count > 0)
                                {
                                    ((ArrayList) _editor.Selection).Add(cam.GetSegment(index));                                        
                                }
                            }
                        }
                        else
                        {
                            _editor.Selection = selected;
                        }
                    }
                    else
                    // Not select point 
                    {
                        _editor.Selection = selected;
                    }

                    // The drag is gated on IsVEditable instead of IsYEditable.
                    ICAMPoint2 point2 = selected as ICAMPoint2;
                    if (point2 == null || point2.IsVEditable)
                    {
                        if ((selected is ICAMPoint) && ((ModifierKeys & Keys.Shift) != Keys.Shift))
                        {
                            // camPoint holds the point's X and its velocity V, so the update keeps
                            // X fixed and moves V.
                            _iMouseDragState = 1;
                            camPoint.X = (float)point2.X;
                            camPoint.Y = (float)point2.V;
                            clickedPoint = RealToVirtualVelocity(e.X, e.Y);
                            // Offset between the clicked velocity and the point's V, so the point
                            // keeps its distance from the cursor while dragged.
                            _fdiff = clickedPoint.Y - camPoint.Y;
                            Cursor = Cursors.SizeNS;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pixel-to-graph conversion for the velocity plot's first graph.
        /// </summary>
        private PointF RealToVirtualVelocity(int pointX, int pointY)
        {
            return _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(pointX, pointY), _plVelocity);
        }

        /// <summary>
        /// With the Point tool, a left click on the velocity plot inserts a point at the cursor's X
        /// with the cursor's Y as velocity.
        /// </summary>
        private void Eh_plVelocity_MouseClick(object sender, MouseEventArgs e)
        {
            _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

            if (e.Button == MouseButtons.Left && item == GMCAMEditor.PointToolBoxItem)
            {
                _editor.Selection = null;
                PointF virCAMPoint = _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(e.X, e.Y), _plVelocity);
                ICAMObject co = _editor.GetCAMObject(true);
                // Unlike the position plot, only a null object stops the insertion. The click is
                // not checked against the dimensions.
                if (co != null)
                {
                    _editor.SaveCAMForUndo(co);
                    // Position is passed as 0.0 and the cursor's Y goes into the velocity
                    // argument.
                    co.InsertPoint(virCAMPoint.X, 0.0, virCAMPoint.Y, 0.0, 0.0);
                    _editor.ResetToolBox();
                }
                UpdateObject(true, true, true, true); // Update properties of CAM, tables and graphs
            }
        }

        /// <summary>
        /// Same hover and drag logic as the position plot, using velocity hit testing and update.
        /// </summary>
        private void Eh_plVelocity_MouseMove(object sender, MouseEventArgs e)
        {
            if (_bUpdatingGraph == true)
                return;

            if (_iMouseDragState == 0)
            {
                _3S.ElreVia.ToolBox.IToolBoxItem item = _editor.SelectedToolBoxItem;

                if (item == GMCAMEditor.PointerToolBoxItem)
                {
                    if (ObjectWithVelocity(new Point(e.X, e.Y), _editor.GetCAMObject(false)) != null)                        
                        Cursor = _cursorFinger;
                    else
                    {
                        if (Cursor != Cursors.Default) /// This "if" condition is for 60fps limit.
                            Cursor = Cursors.Default;
                    }
                }
                else if (item == GMCAMEditor.PointToolBoxItem)
                {
                    PointF virCAMPoint = _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(e.X, e.Y), _plVelocity);
                    ICAMObject co = _editor.GetCAMObject(false);
                    // The cross cursor checks only the master range, because velocity clicks are
                    // not checked against the slave range.
                    if (co != null && co.Dimension.dMasterStart <= virCAMPoint.X
                        && co.Dimension.dMasterEnd >= virCAMPoint.X)
                        Cursor = Cursors.Cross;
                    else
                        Cursor = Cursors.Default;
                }
            }
            else if (_iMouseDragState > 0)
            {
                // Guards against re-entry during the velocity drag update, as on the position
                // plot.
                _bUpdatingGraph = true;
                UpdateGraphWithActualVelocity(camPoint, e.X, e.Y);
            }
            _bUpdatingGraph = false;
        }

        /// <summary>
        /// Applies a velocity drag step. While the vertical drag is running, it can switch the
        /// dragged point's velocity to automatic when the point sits at the same X as a neighbour
        /// whose V is not editable and the dragged value is close to that neighbour's V.
        /// </summary>
        private void UpdateGraphWithActualVelocity(PointF virCAMPoint, int pointX, int pointY)
        {
            if (_editor.Selection != null && _editor.Selection is ICAMPoint
                && _editor.SelectedToolBoxItem == GMCAMEditor.PointerToolBoxItem)
            {
                PointF tempPoint = _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(pointX, pointY), _plVelocity);
                // The same mapping SPACEFORLABEL pixels higher up the window gives the velocity at
                // that offset, which sets the snapping tolerance below.
                PointF tempPoint2 = _plVelocity.GetGraph(0).GetAxisSystem().RealToVirtual(new Point(pointX, pointY - SPACEFORLABEL), _plVelocity);
                double temp2;
                ICAMPoint tempSelectedPoint = (ICAMPoint)((ICloneable)_editor.Selection).Clone();
                ICAMObject tempObject = _editor.GetCAMObject(true);

                // Skipped while any segment reports as not completed, as in the position update.
                if (tempSelectedPoint != null && tempObject != null && ((IGMCAMObject)tempObject).GetnotCompeletedSegments().Count == 0)
                {
                    // Saves one undo snapshot per drag and moves the state from 1/2 to 3/4.
                    if ((_iMouseDragState == 1) || (_iMouseDragState == 2))
                    {
                        _editor.SaveCAMForUndo(tempObject);
                        if (_iMouseDragState == 1)
                            _iMouseDragState = 3;
                        else if (_iMouseDragState == 2)
                            _iMouseDragState = 4;
                    }

                    if ((_iMouseDragState == 1) || (_iMouseDragState == 3))
                    {
                        // X stays at its start value and V follows the cursor minus the click
                        // offset, limited to ±1E10.
                        tempSelectedPoint.X = virCAMPoint.X;
                        tempSelectedPoint.V = Math.Min(1E10, Math.Max(-1E10, tempPoint.Y - _fdiff));
                        // temp2 is the velocity the cursor would give if it were SPACEFORLABEL
                        // pixels higher.
                        temp2 = Math.Min(1E10, Math.Max(-1E10, tempPoint2.Y - _fdiff));
                        ((IGMCAMPoint)tempSelectedPoint).IsVautomatic = false;
                        // Neighbours are the points before and after the selected one. The null
                        // checks below handle a missing neighbour.
                        int tempSelIndex = tempObject.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                        ICAMPoint tempLeftPoint = tempObject.GetPoint(tempSelIndex - 1);
                        ICAMPoint tempRightPoint = tempObject.GetPoint(tempSelIndex + 1);
                        // Snapping is considered only after 300 ms since the press, so the first
                        // moves of a drag never switch V to automatic.
                        if ((DateTime.Now - _dtTimeClick).TotalMilliseconds > 300)
                        {
                            // Example: dragged V 10, left neighbour V 9.5, temp2 12. Then |10 -
                            // 9.5| = 0.5 is less than |10 - 12| = 2, so V becomes automatic.
                            if (tempLeftPoint != null && !((IGMCAMPoint)tempLeftPoint).IsVEditable && tempLeftPoint.X == tempSelectedPoint.X)
                            {
                                if (Math.Abs(tempSelectedPoint.V - tempLeftPoint.V) < Math.Abs(tempSelectedPoint.V - temp2))
                                {
                                    ((IGMCAMPoint)tempSelectedPoint).IsVautomatic = true;
                                }
                            }

                            // The same test for the right neighbour. Either neighbour alone is
                            // enough to set IsVautomatic.
                            if (tempRightPoint != null && !((IGMCAMPoint)tempRightPoint).IsVEditable && tempRightPoint.X == tempSelectedPoint.X)
                            {
                                if (Math.Abs(tempSelectedPoint.V - tempRightPoint.V) < Math.Abs(tempSelectedPoint.V - temp2))
                                {
                                    ((IGMCAMPoint)tempSelectedPoint).IsVautomatic = true;
                                }
                            }
                        }
                    }
                    else if ((_iMouseDragState == 2) || (_iMouseDragState == 4))
                    {
                        // Horizontal branch: X follows the cursor minus the offset and V keeps its
                        // start value.
                        tempSelectedPoint.X = Math.Min(1E10, Math.Max(-1E10, tempPoint.X - _fdiff));
                        tempSelectedPoint.V = virCAMPoint.Y;
                    }

                    // Index taken before the segments change, as in the position update.
                    int tempIndex = tempObject.GetIndexOfPoint((ICAMPoint)_editor.Selection);
                    
                    for (int i = 0; i < tempObject.NumberOfSegments; i++)
                    {
                        if (tempObject.GetSegment(i).StartPoint.Equals((ICAMPoint)_editor.Selection))
                        {
                            ((IGMCAMObject)tempObject).ModifySegment(i, tempSelectedPoint, tempObject.GetSegment(i).EndPoint, PointTypeOfSegment.pos);
                        }
                        else if (tempObject.GetSegment(i).EndPoint.Equals((ICAMPoint)_editor.Selection))
                        {
                            ((IGMCAMObject)tempObject).ModifySegment(i, tempObject.GetSegment(i).StartPoint, tempSelectedPoint, PointTypeOfSegment.end);
                        }
                    }
                    // The selection is re-read at the saved index so later steps compare segments
                    // against the updated point.
                    _editor.Selection = ((ICAMObject)tempObject).GetPoint(tempIndex);
                }
                // Refreshes with the second flag false, where the position drag passes false as
                // the first flag.
                UpdateObject(true, false, true, true);
            }
        }

        #endregion
    }
}
