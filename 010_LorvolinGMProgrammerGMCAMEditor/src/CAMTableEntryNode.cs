/*
 * Adapts either a CAM segment or the first point of a CAM to one row of an editable tree table.
 * Each node answers the table's queries for cell values, editability and whether a cell is
 * computed, and turns cell edits into changes on the editor's CAM object. A node built with a
 * point is a first-point row that shows only X and Y. A node built with only a segment is a
 * segment row that shows its end point, start and end velocity, acceleration and jerk, and derived
 * per-segment extremes. Edits work on clones of the segment's points, save an undo snapshot and
 * hand the clones to the CAM object's ModifySegment. On success the node re-points at the new
 * data, raises a change on the shared CAMTableSelectModel and refreshes the editor's selection and
 * tab windows.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using static _3S.ElreVia.Core.SystemInstances;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using GM_CAM = Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// One table row. Children add themselves to their parent's list in the constructor, so a
    /// parent node must exist before its children.
    /// </summary>
    class CAMTableEntryNode : ITreeTableNode
    {
        /// <summary>
        /// Column indexes shared by GetValue, SetValue, IsEditable and IsAutomatic; every switch in
        /// this class keys on these numbers, so reordering them changes all four at once.
        /// </summary>
        const int COLUMN_No = 0;
        const int COLUMN_SEGMENTTYPE = 1;
        const int COLUMN_X = 2;
        const int COLUMN_Y = 3;
        const int COLUMN_Vstart = 4;
        const int COLUMN_Vend = 5;
        const int COLUMN_Astart = 6;
        const int COLUMN_Aend = 7;
        const int COLUMN_Jstart = 8;
        const int COLUMN_Jend = 9;
        const int COLUMN_SEGMINPOS = 10;
        const int COLUMN_SEGMAXPOS = 11;
        const int COLUMN_SEGMAXVEL = 12;
        const int COLUMN_SEGMAXACC = 13;
        const int COLUMN_SEGMAXJERK = 14;

        /// <summary>
        /// Source of the CAM object, undo snapshots, selection and tab refresh; every read and
        /// write goes through it rather than a cached CAM object.
        /// </summary>
        GMCAMEditor _editor;
        /// <summary>
        /// Set only for first-point rows; its being non-null is what makes isFirstPoint true.
        /// </summary>
        GM_CAM.IGMCAMPoint cp;
        /// <summary>
        /// Start point of _cs; SetValue edits a clone of it for the Vstart, Astart, Jstart columns
        /// and for the X/Y columns of a first-point row.
        /// </summary>
        GM_CAM.IGMCAMPoint cp0;
        /// <summary>
        /// End point of _cs; segment rows show its X and Y and edit a clone of it for the end-side
        /// columns.
        /// </summary>
        GM_CAM.IGMCAMPoint cp1;
        /// <summary>
        /// Segment behind this row; null leaves the node with only point data and makes SetValue do
        /// nothing.
        /// </summary>
        GM_CAM.IGMCAMSegment _cs;
        CAMTableSelectModel _model;
        /// <summary>
        /// Direct children in insertion order; GetChild and GetIndex use positions in this list.
        /// </summary>
        ArrayList _children = new ArrayList();
        /// <summary>
        /// Set only on a node built without a parent.
        /// </summary>
        CAMTableEntryNode _root;
        CAMTableEntryNode _parent;
        /// <summary>
        /// Row number shown in the No column and used in the error message when a segment type
        /// change is rejected.
        /// </summary>
        int index;
        bool isFirstPoint;

        /// <summary>
        /// Stores the segment, point and model. The start and end points are taken from cs only
        /// when one is given; otherwise cp0 and cp1 stay null.
        /// </summary>
        public CAMTableEntryNode(int index, GMCAMEditor editor, GM_CAM.IGMCAMSegment cs, GM_CAM.IGMCAMPoint cp, CAMTableSelectModel model, CAMTableEntryNode parent)
        {
            _editor = editor;
            if ((parent == null) == true) _root = this;
            else parent._children.Add(this);
            if (cs != null)
            {
                cp0 = cs.StartPoint as GM_CAM.IGMCAMPoint;
                cp1 = cs.EndPoint as GM_CAM.IGMCAMPoint;
            }
            this.cp = cp;
            _cs = cs;
            _model = model;
            _parent = parent;
            this.index = index;
            // A node is a first-point row whenever a point is passed, even if a segment is passed
            // too.
            isFirstPoint = (cp != null) ? true : false;
        }

        /// <summary>
        /// Getter yields the segment only for segment rows; first-point rows and point-less nodes
        /// yield null, which SetValue then assigns as the editor selection.
        /// </summary>
        public object ItemData
        {
            get
            {
                if (_cs != null && isFirstPoint == false) return _cs;
                else return null;
            }
            set
            {
                // Assigning a segment also refreshes cp0 and cp1 from its endpoints. A value that
                // is both segment and point updates both sets of fields.
                if (value is GM_CAM.IGMCAMSegment)
                {
                    _cs = (GM_CAM.IGMCAMSegment)value;
                    cp0 = _cs.StartPoint as GM_CAM.IGMCAMPoint;
                    cp1 = _cs.EndPoint as GM_CAM.IGMCAMPoint;
                }
                if ((value is GM_CAM.IGMCAMPoint) == true)
                {
                    cp = (GM_CAM.IGMCAMPoint)value;
                }
            }
        }

        #region -ITreeTableNode implementation-

        /// <summary>
        /// True only when at least one child registered itself with this node.
        /// </summary>
        public bool HasChildren
        {
            get
            {
                return (ChildCount > 0);
            }
        }

        public int ChildCount
        {
            get
            {
                return _children.Count;
            }
        }

        /// <summary>
        /// Always null, even though _parent is stored, so the table cannot walk upward through this
        /// property.
        /// </summary>
        public ITreeTableNode Parent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a formatted real, an integer, the raw segment type or an empty string. Cells
        /// that are not yet known are returned as string.Empty rather than 0, so the table shows
        /// them blank.
        /// </summary>
        public object GetValue(int nColumnIndex)
        {
            // All numbers are formatted through the IEC converter in decimal mode as LReal values.
            IConverterToIEC converter = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);
            if (_cs != null && isFirstPoint == false)
            {
                ICAMSegment2 cs2 = _cs as ICAMSegment2;
                switch (nColumnIndex)
                {
                    case COLUMN_No:
                        return index;
                    case COLUMN_SEGMENTTYPE:
                        // Finds the position of this segment's type in the manager's SegmentTypes
                        // array; that position is what the type cell shows. For example, a type
                        // equal to entry 2 yields 2.
                        for (int i = 0; i < _editor.GetCAMObject(false).CAMSegmentManager.SegmentTypes.Length; i++)
                        {
                            if (_editor.GetCAMObject(false).CAMSegmentManager.SegmentTypes[i].Equals(_cs.SegmentType)) return i;
                        }
                        // An unmatched type is shown as its own value unless it is the unknown
                        // type, which yields -1.
                        if ((_cs != null) && !(_cs.SegmentType.Equals(Common.SEGMENTTYPEOFUNKNOWN)))
                        {
                            return _cs.SegmentType;
                        }
                        return -1;
                    // X and Y of a segment row come from its end point cp1. Each stays blank until
                    // that coordinate is marked completed.
                    case COLUMN_X:
                        if (cp1.IsXCompleted == true)
                        {
                            return converter.GetReal(cp1.X, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Y:
                        if (cp1.IsYCompleted == true)
                        {
                            return converter.GetReal(cp1.Y, TypeClass.LReal);
                        }
                        return string.Empty;
                    // The V, A and J columns read start values from cp0 and end values from cp1.
                    // All of them stay blank until the whole segment is completed.
                    case COLUMN_Vstart:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp0.V, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Vend:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp1.V, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Astart:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp0.A, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Aend:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp1.A, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Jstart:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp0.J, TypeClass.LReal);
                        }
                        return string.Empty;
                    case COLUMN_Jend:
                        if (_cs.IsCompeleted == true)
                        {
                            return converter.GetReal(cp1.J, TypeClass.LReal);
                        }
                        return string.Empty;
                    // Extremes are available only when the segment also implements ICAMSegment2
                    // and is completed.
                    case COLUMN_SEGMINPOS:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return converter.GetReal(cs2.MinY, TypeClass.LReal);
                        return string.Empty;
                    case COLUMN_SEGMAXPOS:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return converter.GetReal(cs2.MaxY, TypeClass.LReal);
                        return string.Empty;
                    // Shows the larger magnitude of the two limits. For example, MinV = -3 and
                    // MaxV = 2 give 3.
                    case COLUMN_SEGMAXVEL:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return converter.GetReal(Math.Max(Math.Abs(cs2.MinV), Math.Abs(cs2.MaxV)), TypeClass.LReal);
                        return string.Empty;
                    case COLUMN_SEGMAXACC:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return converter.GetReal(Math.Max(Math.Abs(cs2.MinA), Math.Abs(cs2.MaxA)), TypeClass.LReal);
                        return string.Empty;
                    case COLUMN_SEGMAXJERK:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return converter.GetReal(Math.Max(Math.Abs(cs2.MinJ), Math.Abs(cs2.MaxJ)), TypeClass.LReal);
                        return string.Empty;
                }
            }
            else if (cp != null)
            {
                // A first-point row shows only the point's own X and Y.
                switch (nColumnIndex)
                {
                    case COLUMN_X:
                        return converter.GetReal(cp.X, TypeClass.LReal);
                    case COLUMN_Y:
                        return converter.GetReal(cp.Y, TypeClass.LReal);
                    default:
                        return string.Empty;
                }
            }

            // Reached by nodes with neither a segment row nor a point, and by columns no case
            // handles.
            return string.Empty;
        }

        /// <summary>
        /// Parses the edited text, applies it to cloned points, then commits through the CAM
        /// object. Every no-change case returns before any undo snapshot is taken.
        /// </summary>
        public void SetValue(int nColumnIndex, object value)
        {
            // Writes fetch the CAM object with true, unlike the reads that pass false; without an
            // object nothing changes.
            ICAMObject camObject = _editor.GetCAMObject(true);

            if (camObject == null) return;

            // Stays 0 for empty input. The V, A and J cases treat an empty cell as a switch back
            // to automatic, with the value 0.
            double val = 0;
            ICAMPoint point0, point1;
            PointTypeOfSegment pos = PointTypeOfSegment.None;
            if (value.ToString() != string.Empty)
            {
                try
                {
                    // Text without a dot is parsed as a whole number, so "5" gives 5.0. Text with
                    // a dot goes through the IEC real converter.
                    if (value.ToString().IndexOf('.') == -1)
                    {
                        val = Int64.Parse(value.ToString());
                    }
                    else
                    {
                        object objValue;
                        TypeClass typeClass;
                        APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetReal(value.ToString(),
                                                                                     out objValue, out typeClass);
                        val = (double)objValue;
                    }
                }
                catch
                {
                    // A parse failure ends the edit for every column except No; for No it
                    // continues with val = 0.
                    if (nColumnIndex != COLUMN_No) return;
                }
            }

            // Both segment endpoints are needed. Nodes built without a segment never change here.
            if ((cp0 != null) && (cp1 != null))
            {
                // Edits go to clones, so the CAM object's points stay as they are until
                // ModifySegment accepts them. Meanwhile cp0 and cp1 still hold the old values for
                // the comparisons below.
                point0 = cp0.Clone() as ICAMPoint;
                point1 = cp1.Clone() as ICAMPoint;
                if (isFirstPoint == false)
                {
                    switch (nColumnIndex)
                    {
                        case COLUMN_X:
                            // Skipped when the cell is empty, or when the value equals the current
                            // X and X is already completed. An uncompleted X is accepted even at
                            // the same value, so it gets marked completed. Next tells
                            // ModifySegment that the end point changed.
                            if (!(val != cp1.X || ((GM_CAM.IGMCAMPoint)point1).IsXCompleted == false) || value.ToString() == string.Empty) return;
                            pos = PointTypeOfSegment.Next;
                            point1.X = val;
                            ((GM_CAM.IGMCAMPoint)point1).IsXCompleted = true;
                            break;
                        case COLUMN_Y:
                            // Same rule as X. A typed Y also clears IsYautomatic, so the end Y
                            // becomes a manual value.
                            if (!(val != cp1.Y || ((GM_CAM.IGMCAMPoint)point1).IsYCompleted == false) || value.ToString() == string.Empty) return;
                            pos = PointTypeOfSegment.Next;
                            point1.Y = val;
                            ((GM_CAM.IGMCAMPoint)point1).IsYCompleted = true;
                            ((GM_CAM.IGMCAMPoint)point1).IsYautomatic = false;
                            break;
                        // Empty input makes the start velocity automatic and typed input makes it
                        // manual. The edit is dropped only when both the value and the automatic
                        // flag are unchanged. Start-side columns pass Prev and end-side columns
                        // pass Next.
                        case COLUMN_Vstart:
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsVautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsVautomatic = true;
                            }
                            if (val == cp0.V && ((GM_CAM.IGMCAMPoint)point0).IsVautomatic == cp0.IsVautomatic) return;
                            pos = PointTypeOfSegment.Prev;
                            point0.V = val;
                            break;
                        // End-side counterpart of Vstart, applied to the end-point clone.
                        case COLUMN_Vend:
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsVautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsVautomatic = true;
                            }
                            if (val == cp1.V && ((GM_CAM.IGMCAMPoint)point1).IsVautomatic == cp1.IsVautomatic) return;
                            pos = PointTypeOfSegment.Next;
                            point1.V = val;
                            break;
                        // Acceleration follows the same automatic/manual rule as velocity.
                        case COLUMN_Astart:
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsAautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsAautomatic = true;
                            }
                            if (val == cp0.A && ((GM_CAM.IGMCAMPoint)point0).IsAautomatic == cp0.IsAautomatic) return;
                            pos = PointTypeOfSegment.Prev;
                            point0.A = val;
                            break;
                        case COLUMN_Aend:
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsAautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsAautomatic = true;
                            }
                            if (val == cp1.A && ((GM_CAM.IGMCAMPoint)point1).IsAautomatic == cp1.IsAautomatic) return;
                            pos = PointTypeOfSegment.Next;
                            point1.A = val;
                            break;
                        case COLUMN_Jstart:
                            // Unlike the other columns, Jstart returns as soon as the value equals
                            // the current J, before the flag is considered.
                            if (val == cp0.J)
                            {
                                return;
                            }
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsJautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point0).IsJautomatic = true;
                            }
                            if (val == cp0.J && ((GM_CAM.IGMCAMPoint)point0).IsJautomatic == cp0.IsJautomatic) return;
                            pos = PointTypeOfSegment.Prev;
                            point0.J = val;
                            break;
                        // End-side jerk uses the same value-and-flag comparison as velocity and
                        // acceleration.
                        case COLUMN_Jend:
                            if (value.ToString() != string.Empty)
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsJautomatic = false;
                            }
                            else
                            {
                                ((GM_CAM.IGMCAMPoint)point1).IsJautomatic = true;
                            }
                            if (val == cp1.J && ((GM_CAM.IGMCAMPoint)point1).IsJautomatic == cp1.IsJautomatic) return;
                            pos = PointTypeOfSegment.Next;
                            point1.J = val;
                            break;
                    }
                }
                else
                {
                    // First point
                    switch (nColumnIndex)
                    {
                        case COLUMN_X:
                            // On a first-point row, X and Y edit the segment's start point with
                            // Prev. Empty or unchanged input is ignored.
                            if (val == cp0.X || value.ToString() == string.Empty) return;
                            pos = PointTypeOfSegment.Prev;
                            point0.X = val;
                            break;
                        case COLUMN_Y:
                            if (val == cp0.Y || value.ToString() == string.Empty) return;
                            pos = PointTypeOfSegment.Prev;
                            point0.Y = val;
                            break;
                    }
                }

                // The snapshot is taken after all no-change returns above, but the segment-type
                // branch below can still return after it.
                _editor.SaveCAMForUndo(camObject);

                if (_cs != null)
                {
                    // For this column the value is an index into SegmentTypes, matching what
                    // GetValue returns, and it is unboxed as an int.
                    if (nColumnIndex == COLUMN_SEGMENTTYPE)
                    {
                        // Spline segments keep their type, and an empty choice is ignored.
                        if (_cs.SegmentType.Equals(Common.SEGMENTTYPEOFSPLINE) == true || value.ToString() == string.Empty) return;
                        GM_CAM.IGMCAMSegmentManager manger = camObject.CAMSegmentManager as GM_CAM.IGMCAMSegmentManager;
                        if (manger != null)
                        {
                            // A new segment is built from the edited endpoints only when the index
                            // is non-negative and the current type does not already contain the
                            // chosen type name.
                            if ((int)value > -1 && !_cs.SegmentType.Contains(camObject.CAMSegmentManager.SegmentTypes[(int)value]))
                            {
                                GM_CAM.IGMCAMSegment cs = (GM_CAM.IGMCAMSegment)_cs.Clone();
                                cs = manger.CreateGMSegment(camObject.CAMSegmentManager.SegmentTypes[(int)value], (GM_CAM.IGMCAMPoint)point0, (GM_CAM.IGMCAMPoint)point1);

                                // Check the polynomial of Segment
                                if ((((GM_CAM.IGMCAMObject)camObject).CheckPolynominal((cs).SegmentType)) == false)
                                {
                                    // The error names this row's index. The editor then reverts
                                    // its CAM data and the segment stays unchanged.
                                    Engine.MessageService.Error(
                                        string.Format(Properties.Resources.CamObject_GroupFormErr, index));
                                    _editor.RevertCAMDataData();
                                    return;
                                }

                                if ((((GM_CAM.IGMCAMObject)camObject).CheckPolynominal((cs).SegmentType)) == true)
                                {
                                    // Replaces the segment at its current index. On success the
                                    // node adopts the new segment and its endpoints, so later
                                    // reads show the new type.
                                    if (camObject.ModifySegment(camObject.GetIndexOfSegment(_cs), cs))
                                    {
                                        _cs = cs;
                                        cp0 = cs.StartPoint as GM_CAM.IGMCAMPoint;
                                        cp1 = cs.EndPoint as GM_CAM.IGMCAMPoint;

                                        _model.RaiseChanged(new TreeTableModelEventArgs(null, nColumnIndex, this));
                                    }
                                    // Raised once the polynomial check passes, whether or not
                                    // ModifySegment succeeded.
                                    DisableMultiSelectEvent();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Every other column hands both clones and the changed side to
                        // ModifySegment. On success the clones become the node's endpoints.
                        if (((GM_CAM.IGMCAMObject)camObject).ModifySegment(camObject.GetIndexOfSegment(_cs), point0, point1, pos))
                        {
                            cp0 = point0 as GM_CAM.IGMCAMPoint;
                            cp1 = point1 as GM_CAM.IGMCAMPoint;

                            _model.RaiseChanged(new TreeTableModelEventArgs(null, nColumnIndex, this));
                        }
                    }
                }

                // ReDraw CAM Graph (Update tap content)
                _editor.Selection = ItemData;
                // Runs after every edit that gets this far, including a rejected ModifySegment, so
                // the selection and graph reflect the CAM object as it now stands.
                _editor.UpdateTabWindows();
            }
        }

        /// <summary>
        /// Returns -1 when the node is not a direct child of this one.
        /// </summary>
        public int GetIndex(ITreeTableNode node)
        {
            return _children.IndexOf(node);
        }

        public void SwapChildren(int nIndex1, int nIndex2)
        {
        }

        /// <summary>
        /// An index at or past the end of the child list returns null.
        /// </summary>
        public ITreeTableNode GetChild(int nIndex)
        {
            if (nIndex < _children.Count) return (ITreeTableNode)_children[nIndex];
            return null;
        }

        /// <summary>
        /// Decides per cell whether the table allows input; the first check overrides all columns.
        /// </summary>
        public bool IsEditable(int nColumnIndex)
        {
            GM_CAM.IGMCAMObject _iCAM = _editor.GetCAMObject(false) as GM_CAM.IGMCAMObject;

            // While any segment is incomplete, completed segment rows and first-point rows that
            // carry a segment are locked. This leaves only incomplete segment rows, and
            // first-point rows without a segment, open for input.
            if (_iCAM.GetnotCompeletedSegments().Count > 0
                && _cs != null
                && (_cs.IsCompeleted || isFirstPoint))
            {
                return false;
            }

            // Set readonly when compeleted CAM Data
            switch (nColumnIndex)
            {
                // X and Y are editable on every row that passes the check above, so the X/Y cases
                // in the later switch never decide anything.
                case COLUMN_X: return true;
                case COLUMN_Y: return true;
            }
            if (_cs != null && isFirstPoint == false)
            {
                switch (nColumnIndex)
                {
                    case COLUMN_X: return true;
                    case COLUMN_Y: return true;
                    // Segment type is always editable on segment rows; SetValue itself refuses
                    // changes to spline segments.
                    case COLUMN_SEGMENTTYPE:
                        return true;
                    // Velocity and acceleration open only on completed segments, and only when the
                    // endpoint's own flag allows it.
                    case COLUMN_Vstart:
                        if (_cs.IsCompeleted == true)
                        {
                            return ((GM_CAM.IGMCAMPoint)_cs.StartPoint).IsVEditable;
                        }
                        return false;
                    case COLUMN_Vend:
                        if (_cs.IsCompeleted == true)
                        {
                            return ((GM_CAM.IGMCAMPoint)_cs.EndPoint).IsVEditable;
                        }
                        return false;
                    case COLUMN_Astart:
                        if (_cs.IsCompeleted == true)
                        {
                            return ((GM_CAM.IGMCAMPoint)_cs.StartPoint).IsAEditable;
                        }
                        return false;
                    case COLUMN_Aend:
                        if (_cs.IsCompeleted == true)
                        {
                            return ((GM_CAM.IGMCAMPoint)_cs.EndPoint).IsAEditable;
                        }
                        return false;
                    // Jerk uses an as-cast, so an endpoint that is not a GM point makes the cell
                    // read-only.
                    case COLUMN_Jstart:
                        GM_CAM.IGMCAMPoint p0 = _cs.StartPoint as GM_CAM.IGMCAMPoint;
                        if (p0 != null && _cs.IsCompeleted == true)
                        {
                            if (p0.IsJEditable == true)
                            {
                                return true;
                            }
                        }
                        return false;
                    case COLUMN_Jend:
                        GM_CAM.IGMCAMPoint p1 = _cs.EndPoint as GM_CAM.IGMCAMPoint;
                        if (p1 != null && _cs.IsCompeleted == true)
                        {
                            if (p1.IsJEditable == true)
                            {
                                return true;
                            }
                        }
                        return false;
                      
                }
            }
            // No and the derived extreme columns are never editable; first-point rows allow only X
            // and Y.
            return false;
        }
        /// <summary>
        /// Reports whether a cell holds a computed rather than typed value, for segment rows only.
        /// </summary>
        public bool IsAutomatic(int nColumnIndex)
        {
            if (_cs != null && isFirstPoint == false)
            {
                ICAMSegment2 cs2 = _cs as ICAMSegment2;
                switch (nColumnIndex)
                {
                    // No and segment type are always reported as automatic. X never is, and Y
                    // follows the end point's IsYautomatic flag.
                    case COLUMN_No:
                        return true;
                    case COLUMN_SEGMENTTYPE:
                        return true;
                    case COLUMN_X:
                        return false;
                    case COLUMN_Y:
                        return cp1.IsYautomatic;
                    case COLUMN_Vstart:
                        // V, A and J report their endpoint flags only once the segment is
                        // completed; before that they report false.
                        if (_cs.IsCompeleted == true)
                        {
                            return cp0.IsVautomatic;
                        }
                        return false;
                    case COLUMN_Vend:
                        if (_cs.IsCompeleted == true)
                        {
                            return cp1.IsVautomatic;
                        }
                        return false;
                    case COLUMN_Astart:
                        if (_cs.IsCompeleted == true)
                        {
                            return cp0.IsAautomatic;
                        }
                        return false;
                    case COLUMN_Aend:
                        if (_cs.IsCompeleted == true)
                        {
                            return cp1.IsAautomatic;
                        }
                        return false;
                    case COLUMN_Jstart:
                        if (_cs.IsCompeleted == true)
                        {
                            return cp0.IsJautomatic;
                        }
                        return false;
                    case COLUMN_Jend:
                        if (_cs.IsCompeleted == true)
                        {
                            return cp1.IsJautomatic;
                        }
                        return false;
                    // Derived extremes count as automatic whenever they are available.
                    case COLUMN_SEGMINPOS:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return true;
                        return false;
                    case COLUMN_SEGMAXPOS:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return true;
                        return false;
                    case COLUMN_SEGMAXVEL:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return true;
                        return false;
                    case COLUMN_SEGMAXACC:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return true;
                        return false;
                    case COLUMN_SEGMAXJERK:
                        if ((cs2 != null) && (_cs.IsCompeleted == true))
                            return true;
                        return false;
                }
            }
            // First-point rows and nodes without a segment report no automatic cells.
            return false;
        }
        #endregion

        /// <summary>
        /// Signature of the event raised after a segment type change passes the polynomial check.
        /// </summary>
        internal delegate void DisableMultiSelect();

        internal event DisableMultiSelect DisableMultiSelectEvent;
    }
}
