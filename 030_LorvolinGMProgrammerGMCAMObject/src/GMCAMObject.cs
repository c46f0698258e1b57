using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// The GM cam: a chain of segments that the user builds one by one in the GM cam editor. A
    /// segment whose end is not entered yet stays incomplete; a value marked automatic at a segment
    /// border follows from the neighbours. A new cam holds only its start point.
    /// </summary>
    [TypeGuid("{2C9E4F61-7B3A-4D85-9E12-5A6F0B8C3D97}"), StorageVersion("1.0.0.0")]
    public class GMCAMObject : GenericObject2, IGMCAMObject
    {
        /// <summary>The version of the GM cam format that .gmcam files are checked against.</summary>
        public const string GMCAM_COMPILE_VERSION = "1.0.0.0";

        private static readonly Guid GUID_POUNAMESPACE = new Guid("{9B4D2E70-1F6C-4A38-B5E9-7C03D2A14F86}");
        private const double CEpsilon = 1e-6;
        private static readonly GMCAMSegmentManager s_manager = new GMCAMSegmentManager();

        private IMetaObject _metaObject;

        [DefaultSerialization("Name"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private string _Name = "Cam";
        [DefaultSerialization("Dimension"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
        private CAMArea _Dimension = new CAMArea();
        [DefaultSerialization("Periodic"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _Periodic;
        [DefaultSerialization("Period"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private double _Period = 360;
        [DefaultSerialization("Segments"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
        private ArrayList _Segments = new ArrayList();
        /// <summary>The start point while the cam has no segment; null once it is deleted too.</summary>
        [DefaultSerialization("StartPoint"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
        private CAMPoint _StartPoint = new CAMPoint(0, 0, 0, 0, 0);
        [DefaultSerialization("ContinuityRequirements"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private uint _ContinuityRequirements = 7;
        [DefaultSerialization("TappetTracks"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
        private ArrayList _TappetTracks = new ArrayList();
        [DefaultSerialization("Properties"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Clone)]
        private CAMProperty _Properties = new CAMProperty { CompileType = CAMCompileType.TwoDim };
        [DefaultSerialization("Profiledatas"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.Deep)]
        private Dictionary<string, List<double>> _Profiledatas = new Dictionary<string, List<double>>
        {
            { GMCAMSegmentManager.ROTARYKNIFEA, new List<double> { 1, 30, 10, 100 } }
        };
        [DefaultSerialization("Distance"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private string _Distance = "20";
        [DefaultSerialization("IsAutoSet"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _IsAutoSet = true;
        [DefaultSerialization("IsSlaveAreaAutoSet"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private bool _IsSlaveAreaAutoSet = true;
        [DefaultSerialization("EditorSlaveMaxSetting"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private string _EditorSlaveMaxSetting = "360";
        [DefaultSerialization("EditorSlaveMinSetting"), StorageVersion("1.0.0.0"), DefaultDuplication(DuplicationMethod.ValueCopy)]
        private string _EditorSlaveMinSetting = "0";

        public static Guid NamespaceGuid
        {
            get { return GUID_POUNAMESPACE; }
        }

        #region IObject
        public IMetaObject MetaObject
        {
            get { return _metaObject; }
            set { _metaObject = value; }
        }

        public bool CanRename
        {
            get { return true; }
        }
        #endregion

        #region Segments and points
        private CAMStandardSegment Seg(int n)
        {
            return (CAMStandardSegment)_Segments[n];
        }

        private IEnumerable<CAMStandardSegment> Completed
        {
            get { return _Segments.Cast<CAMStandardSegment>().Where(s => s.IsCompeleted); }
        }

        public int NumberOfSegments
        {
            get { return _Segments.Count; }
        }

        /// <summary>
        /// One more point than segments (their borders); the start point alone while there is no
        /// segment.
        /// </summary>
        public int NumberOfPoints
        {
            get { return NumberOfSegments > 0 ? NumberOfSegments + 1 : (_StartPoint != null ? 1 : 0); }
        }

        public ICAMSegment GetSegment(int n)
        {
            return n < 0 || n >= NumberOfSegments ? null : Seg(n);
        }

        /// <summary>
        /// Point 0 is the first segment's start, point n the end of segment n - 1.
        /// </summary>
        public ICAMPoint GetPoint(int n)
        {
            if (n < 0 || n >= NumberOfPoints)
                return null;
            if (NumberOfSegments == 0)
                return _StartPoint;
            return n == 0 ? Seg(0).StartPoint : Seg(n - 1).EndPoint;
        }

        public int GetIndexOfSegment(ICAMSegment cs)
        {
            for (int i = 0; i < NumberOfSegments; i++)
                if (ReferenceEquals(_Segments[i], cs))
                    return i;
            return cs == null ? -1 : _Segments.IndexOf(cs);
        }

        /// <summary>
        /// The border a point belongs to: the point itself, either segment end at that border, or
        /// else the first border with equal values.
        /// </summary>
        public int GetIndexOfPoint(ICAMPoint cp)
        {
            for (int n = 0; n < NumberOfPoints; n++)
                if (ReferenceEquals(GetPoint(n), cp) || n < NumberOfSegments && ReferenceEquals(Seg(n).StartPoint, cp))
                    return n;
            for (int n = 0; n < NumberOfPoints; n++)
                if (GetPoint(n).Equals(cp))
                    return n;
            return -1;
        }

        public ICAMSegment GetSegmentWithPoint(double x)
        {
            return Completed.FirstOrDefault(s => s.IsInside(x));
        }

        private int GetClosestIndex(double x)
        {
            int best = -1;
            for (int n = 0; n < NumberOfPoints; n++)
                if (best < 0 || Math.Abs(GetPoint(n).X - x) < Math.Abs(GetPoint(best).X - x))
                    best = n;
            return best;
        }

        public ICAMPoint GetClosestPoint(double x)
        {
            return GetPoint(GetClosestIndex(x));
        }

        /// <summary>
        /// The point nearest to x. Where two segments meet, the end that lets the value of the named
        /// graph (Velocity, Acceleration, Jerk) be edited is taken, else the left one.
        /// </summary>
        public ICAMPoint GetClosestPoint(double x, string type)
        {
            int n = GetClosestIndex(x);
            if (n <= 0 || n >= NumberOfSegments)
                return GetPoint(n);
            var left = (ICAMPoint2)Seg(n - 1).EndPoint;
            var right = (ICAMPoint2)Seg(n).StartPoint;
            switch (type)
            {
                case "Velocity": return !left.IsVEditable && right.IsVEditable ? right : left;
                case "Acceleration": return !left.IsAEditable && right.IsAEditable ? right : left;
                case "Jerk": return !left.IsJEditable && right.IsJEditable ? right : left;
            }
            return left;
        }

        public List<IGMCAMSegment> GetnotCompeletedSegments()
        {
            return _Segments.Cast<IGMCAMSegment>().Where(s => !s.IsCompeleted).ToList();
        }

        public bool HasSegRotary()
        {
            return _Segments.OfType<IGMCAMSegmentRotaryknife>().Any();
        }
        #endregion

        #region Building the chain
        /// <summary>
        /// Appends a segment of the named type; false for a name the cam does not know. A start
        /// value left automatic takes the previous end's value where the continuity asks for it.
        /// </summary>
        public bool CreateSegment(string segtype, ICAMPoint start, ICAMPoint end, List<double> trapezoidData)
        {
            CAMPoint cp0 = GMCAMSegmentManager.ToGMPoint(start);
            if (NumberOfSegments > 0)
                TakeContinuousValues((CAMPoint)Seg(NumberOfSegments - 1).EndPoint, cp0);
            var segment = (CAMStandardSegment)s_manager.CreateGMSegment(segtype, cp0, GMCAMSegmentManager.ToGMPoint(end));
            if (segment == null)
                return false;
            var ft = segment as CAMSegFT;
            if (ft != null && trapezoidData != null && (trapezoidData.Count == 5 || trapezoidData.Count == 7))
                ft.TrapezoidData = new List<double>(trapezoidData);
            var knife = segment as CAMSegRotaryKnife;
            if (knife != null)
                knife.Profiles = new List<double>(GetProfilesdata(segtype));
            _StartPoint = null;
            _Segments.Add(segment);
            return true;
        }

        /// <summary>
        /// Inserts a segment of the same type right after beforesegment (at the start for null). It
        /// takes the first half of the segment that follows; at the end of the chain it is appended
        /// with its end still to be entered. False where there is no room or the cam is a rotary
        /// knife.
        /// </summary>
        public bool InsertSegment(IGMCAMSegment beforesegment)
        {
            int index = beforesegment == null ? -1 : GetIndexOfSegment(beforesegment);
            if (beforesegment != null && index < 0 || HasSegRotary())
                return false;
            string type = TypeForInsertion(index);
            CAMStandardSegment inserted;
            if (index + 1 < NumberOfSegments)
            {
                CAMStandardSegment next = Seg(index + 1);
                if (!next.IsCompeleted || next.EndPoint.X - next.StartPoint.X < 2 * CEpsilon)
                    return false;
                double x = (next.StartPoint.X + next.EndPoint.X) / 2;
                var middle = (CAMPoint)next.EndPoint.Clone();
                middle.X = x;
                middle.Y = next.GetY(x);
                middle.IsVautomatic = middle.IsAautomatic = true;
                inserted = (CAMStandardSegment)s_manager.CreateGMSegment(type, (CAMPoint)next.StartPoint.Clone(), middle);
                next.SetPointNotUpdate((CAMPoint)middle.Clone(), next.EndPoint);
            }
            else
            {
                var start = (CAMPoint)(NumberOfSegments > 0 ? Seg(NumberOfSegments - 1).EndPoint.Clone() : (_StartPoint ?? new CAMPoint()).Clone());
                var end = (CAMPoint)start.Clone();
                end.IsXCompleted = end.IsYCompleted = false;
                end.IsVautomatic = end.IsAautomatic = true;
                inserted = (CAMStandardSegment)s_manager.CreateGMSegment(type, start, end);
                _StartPoint = null;
            }
            _Segments.Insert(index + 1, inserted);
            Refresh();
            return true;
        }

        private string TypeForInsertion(int index)
        {
            var model = (CAMStandardSegment)GetSegment(index) ?? (CAMStandardSegment)GetSegment(0);
            if (model == null || model is CAMSegUnknown)
                return GMCAMSegmentManager.POLY5;
            return model is CAMSegSpln434 ? GMCAMSegmentManager.SPLINE : model.SegmentType;
        }

        /// <summary>
        /// Sets segment n's points. pointTypeOfSegment says which end was edited (Start or End);
        /// that end's position is carried to the neighbouring segment, with velocity and
        /// acceleration where the continuity asks for them; any other value carries both ends.
        /// False where the segment would lose its width or overlap a neighbour.
        /// </summary>
        public bool ModifySegment(int n, ICAMPoint startpoint, ICAMPoint endpoint, PointTypeOfSegment pointTypeOfSegment)
        {
            if (n < 0 || n >= NumberOfSegments)
                return false;
            CAMPoint cp0 = GMCAMSegmentManager.ToGMPoint(startpoint), cp1 = GMCAMSegmentManager.ToGMPoint(endpoint);
            CAMStandardSegment previous = (CAMStandardSegment)GetSegment(n - 1), next = (CAMStandardSegment)GetSegment(n + 1);
            if (cp1.IsXCompleted && cp1.X - cp0.X < CEpsilon
                || previous != null && cp0.X - previous.StartPoint.X < CEpsilon
                || next != null && next.IsCompeleted && next.EndPoint.X - cp1.X < CEpsilon)
                return false;
            if (pointTypeOfSegment != PointTypeOfSegment.End && previous != null)
                CarryBorder(cp0, (CAMPoint)previous.EndPoint);
            if (pointTypeOfSegment != PointTypeOfSegment.Start && next != null)
                CarryBorder(cp1, (CAMPoint)next.StartPoint);
            Seg(n).SetPointNotUpdate(cp0, cp1);
            Refresh();
            return true;
        }

        /// <summary>
        /// Replaces segment n by a segment of another type over the same border points.
        /// </summary>
        public bool ModifySegment(int n, ICAMSegment segment)
        {
            if (n < 0 || n >= NumberOfSegments || segment == null)
                return false;
            var gmSegment = segment as CAMStandardSegment ?? (CAMStandardSegment)s_manager.CreateSegment(segment.SegmentType, segment.StartPoint, segment.EndPoint);
            if (gmSegment == null)
                return false;
            _Segments[n] = gmSegment;
            Refresh();
            return true;
        }

        public bool ModifySegmentFT(int n, IGMCAMSegmentFT segmentFT)
        {
            if (n < 0 || n >= NumberOfSegments || segmentFT == null)
                return false;
            var ft = (CAMSegFT)s_manager.CreateGMSegment(GMCAMSegmentManager.FLOATINGTRAPEZOID, (CAMPoint)Seg(n).StartPoint.Clone(), (CAMPoint)Seg(n).EndPoint.Clone());
            ft.TrapezoidData = new List<double>(segmentFT.TrapezoidData);
            return ModifySegment(n, ft);
        }

        /// <summary>
        /// Splits the segment at x into two of its type, the new border at (x, y) with the
        /// velocity and acceleration left automatic. False outside the completed segments, in a
        /// segment too narrow to split, or in a rotary knife cam.
        /// </summary>
        public bool InsertPoint(double X, double Y, double V, double A, double J)
        {
            var segment = (CAMStandardSegment)GetSegmentWithPoint(X);
            if (segment == null || HasSegRotary() || X - segment.StartPoint.X < CEpsilon || segment.EndPoint.X - X < CEpsilon)
                return false;
            var point = new CAMPoint(X, Y, V, A, J);
            string type = segment is CAMSegSpln434 ? GMCAMSegmentManager.SPLINE : segment.SegmentType;
            var left = (CAMStandardSegment)s_manager.CreateGMSegment(type, (CAMPoint)segment.StartPoint.Clone(), (CAMPoint)point.Clone());
            var right = (CAMStandardSegment)s_manager.CreateGMSegment(type, point, (CAMPoint)segment.EndPoint.Clone());
            if (segment is CAMSegFT ft)
            {
                ((CAMSegFT)left).TrapezoidData = new List<double>(ft.TrapezoidData);
                ((CAMSegFT)right).TrapezoidData = new List<double>(ft.TrapezoidData);
            }
            int index = _Segments.IndexOf(segment);
            _Segments[index] = left;
            _Segments.Insert(index + 1, right);
            Refresh();
            return true;
        }

        /// <summary>
        /// Moves border point n (both segment ends there) to the point's values and flags. False
        /// when n is no border or x would reach a neighbouring border.
        /// </summary>
        public bool ModifyPoint(int n, ICAMPoint point)
        {
            if (n < 0 || n >= NumberOfPoints || point == null)
                return false;
            if (NumberOfSegments == 0)
            {
                _StartPoint = GMCAMSegmentManager.ToGMPoint(point);
                return true;
            }
            if (n > 0 && point.X - GetPoint(n - 1).X < CEpsilon || n + 1 < NumberOfPoints && GetPoint(n + 1).X - point.X < CEpsilon)
                return false;
            if (n > 0)
                SetBorderPoint(n - 1, false, point);
            if (n < NumberOfSegments)
                SetBorderPoint(n, true, point);
            Refresh();
            return true;
        }

        public bool ModifyPoint(ICAMPoint pOrig, ICAMPoint pNew)
        {
            return ModifyPoint(GetIndexOfPoint(pOrig), pNew);
        }

        private void SetBorderPoint(int n, bool start, ICAMPoint point)
        {
            CAMPoint cp = GMCAMSegmentManager.ToGMPoint(point);
            if (start)
                Seg(n).SetPointNotUpdate(cp, Seg(n).EndPoint);
            else
                Seg(n).SetPointNotUpdate(Seg(n).StartPoint, cp);
        }

        /// <summary>
        /// Deletes a border point (joining its two segments into one of the left type, or the
        /// start point of an empty cam), a segment (the next segment then starts where it started),
        /// a list of segments, a tappet or a tappet track.
        /// </summary>
        public bool DeleteObject(object o)
        {
            if (o == null)
                return false;
            if (o is ICAMSegment segment)
                return DeleteSegment(GetIndexOfSegment(segment));
            if (o is ICAMPoint point)
                return DeletePoint(point);
            if (o is ICAMTappet tappet)
                return DeleteTappet(tappet);
            if (o is ICAMTappetTrack track)
            {
                _TappetTracks.Remove(track);
                return true;
            }
            if (o is IEnumerable list)
            {
                bool bDeleted = false;
                foreach (ICAMSegment item in list.OfType<ICAMSegment>().ToList())
                    bDeleted |= DeleteSegment(GetIndexOfSegment(item));
                return bDeleted;
            }
            return false;
        }

        private bool DeleteSegment(int n)
        {
            if (n < 0 || n >= NumberOfSegments)
                return false;
            CAMStandardSegment segment = Seg(n);
            _Segments.RemoveAt(n);
            if (NumberOfSegments == 0)
                _StartPoint = (CAMPoint)segment.StartPoint.Clone();
            else if (n < NumberOfSegments)
                SetBorderPoint(n, true, segment.StartPoint);
            Refresh();
            return true;
        }

        private bool DeletePoint(ICAMPoint point)
        {
            if (NumberOfSegments == 0)
            {
                if (_StartPoint == null || !ReferenceEquals(point, _StartPoint) && !_StartPoint.Equals(point))
                    return false;
                _StartPoint = null;
                return true;
            }
            int n = GetIndexOfPoint(point);
            if (n <= 0 || n >= NumberOfSegments)
                return false;
            CAMStandardSegment left = Seg(n - 1), right = Seg(n);
            string type = left is CAMSegSpln434 ? GMCAMSegmentManager.SPLINE : left.SegmentType;
            var joined = (CAMStandardSegment)s_manager.CreateGMSegment(type, (CAMPoint)left.StartPoint.Clone(), (CAMPoint)right.EndPoint.Clone());
            if (left is CAMSegFT ft)
                ((CAMSegFT)joined).TrapezoidData = new List<double>(ft.TrapezoidData);
            _Segments.RemoveAt(n);
            _Segments[n - 1] = joined;
            Refresh();
            return true;
        }

        /// <summary>
        /// Drops every segment; the cam keeps the first start point alone.
        /// </summary>
        public void ClearAllSegment()
        {
            ICAMPoint first = GetPoint(0);
            _StartPoint = first != null ? GMCAMSegmentManager.ToGMPoint(first) : new CAMPoint(0, 0, 0, 0, 0);
            _Segments.Clear();
        }

        /// <summary>
        /// Drops the segments whose end is still to be entered; true when there was one.
        /// </summary>
        public bool ClearSegmentNotCompleted()
        {
            List<IGMCAMSegment> open = GetnotCompeletedSegments();
            if (open.Count == 0)
                return false;
            ICAMPoint first = GetPoint(0);
            foreach (IGMCAMSegment segment in open)
                _Segments.Remove(segment);
            if (NumberOfSegments == 0)
                _StartPoint = GMCAMSegmentManager.ToGMPoint(first);
            Refresh();
            return true;
        }
        #endregion

        #region Solving the chain
        /// <summary>
        /// Groups neighbouring spline pieces into chains. With type set the pieces are renamed by
        /// their place (first, inner, last); with needtoupdate every complete chain is solved at
        /// once. False when a chain cannot be solved.
        /// </summary>
        public bool UpdateSegmentForSpline(bool type, bool needtoupdate)
        {
            bool ok = true;
            foreach (ArrayList chain in SplineChains())
            {
                for (int i = 0; i < chain.Count; i++)
                {
                    var piece = (CAMSegSpln434)chain[i];
                    if (type)
                        piece.SetSegmentType(chain.Count == 1 ? GMCAMSegmentManager.SPLINE
                            : i == 0 ? GMCAMSegmentManager.SPLINEBEGIN
                            : i == chain.Count - 1 ? GMCAMSegmentManager.SPLINEEND : GMCAMSegmentManager.SPLINE);
                    piece.SplineMembers = chain;
                }
                if (needtoupdate && ((CAMSegSpln434)chain[0]).IsCompeleted)
                    ok &= CAMSegSpln434.CalcSpline(chain);
            }
            return ok;
        }

        private List<ArrayList> SplineChains()
        {
            var chains = new List<ArrayList>();
            ArrayList chain = null;
            foreach (CAMStandardSegment segment in _Segments)
            {
                if (!(segment is CAMSegSpln434))
                    chain = null;
                else if (chain == null)
                    chains.Add(chain = new ArrayList { segment });
                else
                    chain.Add(segment);
            }
            return chains;
        }

        /// <summary>
        /// Recomputes every completed segment. Each border takes the position where the left
        /// segment ends; velocity and acceleration marked automatic come from the side whose curve
        /// fixes them, from the side the user set, or else from the neighbouring positions. This
        /// repeats until the borders settle.
        /// </summary>
        public void UpdateSegments()
        {
            for (int i = 1; i < NumberOfSegments; i++)
            {
                var end = (CAMPoint)Seg(i - 1).EndPoint;
                var start = (CAMPoint)Seg(i).StartPoint;
                start.X = end.X;
                start.Y = end.Y;
                start.IsXCompleted = end.IsXCompleted;
                start.IsYCompleted = end.IsYCompleted;
            }
            for (int pass = 0; pass <= NumberOfSegments + 1; pass++)
            {
                bool changed = SettleBorders();
                foreach (CAMStandardSegment segment in _Segments)
                {
                    if (!segment.IsCompeleted)
                        segment.SetPointNotUpdate(segment.StartPoint, segment.EndPoint);
                    else if (!(segment is CAMSegSpln434))
                        segment.SetPoints(segment.StartPoint, segment.EndPoint);
                }
                foreach (ArrayList chain in SplineChains())
                    if (((CAMSegSpln434)chain[0]).IsCompeleted)
                        CAMSegSpln434.CalcSpline(chain);
                if (!changed && pass > 0)
                    break;
            }
            if (Completed.Any())
            {
                _Dimension.dMasterStart = Seg(0).StartPoint.X;
                _Dimension.dMasterEnd = Completed.Last().EndPoint.X;
            }
        }

        private void Refresh()
        {
            UpdateSegmentForSpline(true, false);
            UpdateSegments();
        }

        private bool SettleBorders()
        {
            bool changed = false;
            for (int n = 0; n <= NumberOfSegments && NumberOfSegments > 0; n++)
            {
                var left = n > 0 && Seg(n - 1).IsCompeleted ? (CAMPoint)Seg(n - 1).EndPoint : null;
                var right = n < NumberOfSegments && Seg(n).IsCompeleted ? (CAMPoint)Seg(n).StartPoint : null;
                if (left == null && right == null)
                    continue;
                changed |= Settle(left, right, EstimateV(n), p => p.V, (p, v) => p.V = v, p => p.IsVEditable, p => p.IsVautomatic);
                changed |= Settle(left, right, EstimateA(n), p => p.A, (p, v) => p.A = v, p => p.IsAEditable, p => p.IsAautomatic);
            }
            return changed;
        }

        private static bool Settle(CAMPoint left, CAMPoint right, double estimate, Func<CAMPoint, double> get, Action<CAMPoint, double> set,
            Func<CAMPoint, bool> editable, Func<CAMPoint, bool> automatic)
        {
            bool changed = false;
            Action<CAMPoint, double> assign = (p, v) =>
            {
                if (Math.Abs(get(p) - v) > 1e-12 * Math.Max(1, Math.Abs(v)))
                {
                    set(p, v);
                    changed = true;
                }
            };
            // A border end the user may set but left automatic takes the other end's value where
            // that one is fixed (by its curve or by the user); both automatic take the estimate.
            bool leftOpen = left != null && editable(left) && automatic(left);
            bool rightOpen = right != null && editable(right) && automatic(right);
            if (leftOpen && rightOpen || leftOpen && right == null || rightOpen && left == null)
            {
                if (leftOpen) assign(left, estimate);
                if (rightOpen) assign(right, estimate);
            }
            else if (leftOpen)
                assign(left, get(right));
            else if (rightOpen)
                assign(right, get(left));
            return changed;
        }

        /// <summary>
        /// The slope through the neighbouring borders (the segment's slope at the chain's ends).
        /// </summary>
        private double EstimateV(int n)
        {
            ICAMPoint before = GetPoint(Math.Max(n - 1, 0)), after = GetPoint(Math.Min(n + 1, NumberOfSegments));
            return after.X - before.X > 0 ? (after.Y - before.Y) / (after.X - before.X) : 0;
        }

        /// <summary>
        /// The change of slope across the border (none at the chain's ends).
        /// </summary>
        private double EstimateA(int n)
        {
            if (n <= 0 || n >= NumberOfSegments)
                return 0;
            ICAMPoint before = GetPoint(n - 1), at = GetPoint(n), after = GetPoint(n + 1);
            double hLeft = at.X - before.X, hRight = after.X - at.X;
            if (hLeft <= 0 || hRight <= 0)
                return 0;
            return 2 * ((after.Y - at.Y) / hRight - (at.Y - before.Y) / hLeft) / (hLeft + hRight);
        }

        /// <summary>
        /// Carries an edited segment end to the neighbour's end at the same border: position and
        /// entry state always, velocity and acceleration where the continuity asks for them.
        /// </summary>
        private void CarryBorder(CAMPoint edited, CAMPoint neighbour)
        {
            neighbour.X = edited.X;
            neighbour.Y = edited.Y;
            neighbour.IsXCompleted = edited.IsXCompleted;
            neighbour.IsYCompleted = edited.IsYCompleted;
            neighbour.IsYautomatic = edited.IsYautomatic;
            TakeContinuousValues(edited, neighbour);
        }

        private void TakeContinuousValues(CAMPoint from, CAMPoint to)
        {
            if (GetContinuityRequirement(1) && (to.IsVautomatic || !from.IsVautomatic))
            {
                to.V = from.V;
                to.IsVautomatic = from.IsVautomatic;
            }
            if (GetContinuityRequirement(2) && (to.IsAautomatic || !from.IsAautomatic))
            {
                to.A = from.A;
                to.IsAautomatic = from.IsAautomatic;
            }
        }
        #endregion

        #region Checks
        /// <summary>
        /// True unless the cam compiles into polynomials and the type is none the polynomial form
        /// takes.
        /// </summary>
        public bool CheckPolynominal(string segtype)
        {
            return _Properties.CompileType != CAMCompileType.Polynomial3 || IsPolynomialType(segtype);
        }

        internal static bool IsPolynomialType(string segtype)
        {
            return segtype != null && (segtype.Contains("Line") || segtype.Contains(GMCAMSegmentManager.SPLINE)
                || segtype.Contains(GMCAMSegmentManager.POLY3) || segtype.Contains(GMCAMSegmentManager.POLY5));
        }

        /// <summary>
        /// For the polynomial form: every border between completed segments meets the required
        /// continuity of position, velocity, acceleration and jerk.
        /// </summary>
        public bool CheckContinuityForPolynomial()
        {
            if (_Properties.CompileType != CAMCompileType.Polynomial3)
                return true;
            for (int n = 1; n < NumberOfSegments; n++)
            {
                CAMStandardSegment left = Seg(n - 1), right = Seg(n);
                if (!left.IsCompeleted || !right.IsCompeleted)
                    continue;
                double x = right.StartPoint.X;
                double[] l = { left.GetY(x), left.GetV(x), left.GetA(x), left.GetJ(x) };
                double[] r = { right.GetY(x), right.GetV(x), right.GetA(x), right.GetJ(x) };
                for (int order = 0; order < 4; order++)
                    if (GetContinuityRequirement(order) && Math.Abs(l[order] - r[order]) > CEpsilon * Math.Max(1, Math.Abs(l[order])))
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the tappets outside the master range; true when there were any.
        /// </summary>
        public bool CheckDimension()
        {
            bool bChanged = false;
            foreach (ICAMTappetTrack track in _TappetTracks.Cast<ICAMTappetTrack>().ToList())
            {
                for (int j = track.NumberOfTappets - 1; j >= 0; j--)
                {
                    ICAMTappet tappet = track.GetTappet(j);
                    if (tappet.X < _Dimension.dMasterStart || tappet.X > _Dimension.dMasterEnd)
                    {
                        track.DeleteTappet(j);
                        bChanged = true;
                    }
                }
                if (track.NumberOfTappets == 0 && bChanged)
                    _TappetTracks.Remove(track);
            }
            return bChanged;
        }

        /// <summary>
        /// For a periodic cam: an automatic end velocity or acceleration takes the start's value,
        /// so that the cycles join; true when that changed the cam.
        /// </summary>
        public bool CheckPeriod()
        {
            if (!_Periodic || _Period == 0 || NumberOfSegments == 0 || GetnotCompeletedSegments().Count > 0)
                return false;
            var first = (CAMPoint)Seg(0).StartPoint;
            var last = (CAMPoint)Seg(NumberOfSegments - 1).EndPoint;
            bool bChanged = false;
            if (last.IsVautomatic && last.IsVEditable && last.V != first.V)
            {
                last.V = first.V;
                last.IsVautomatic = false;
                bChanged = true;
            }
            if (last.IsAautomatic && last.IsAEditable && last.A != first.A)
            {
                last.A = first.A;
                last.IsAautomatic = false;
                bChanged = true;
            }
            if (bChanged)
                UpdateSegments();
            return bChanged;
        }
        #endregion

        #region Cam values
        public string Name
        {
            get { return _metaObject != null ? _metaObject.Name : _Name; }
            set { _Name = value; }
        }

        public ICAMArea Dimension
        {
            get { return _Dimension; }
            set { _Dimension = (CAMArea)value; }
        }

        public bool Periodic
        {
            get { return _Periodic; }
            set { _Periodic = value; }
        }

        public double Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        public ICAMProperty2 Properties
        {
            get { return _Properties; }
        }

        public ICAMSegmentManager CAMSegmentManager
        {
            get { return s_manager; }
        }

        public bool GetContinuityRequirement(int iOrder)
        {
            // Bits: 0 position, 1 velocity, 2 acceleration, 3 jerk.
            return (_ContinuityRequirements & (1u << iOrder)) != 0;
        }

        public void SetContinuityRequirement(int iOrder, bool value)
        {
            if (value)
                _ContinuityRequirements |= 1u << iOrder;
            else
                _ContinuityRequirements &= ~(1u << iOrder);
        }

        public string Distance
        {
            get { return _Distance; }
            set { _Distance = value; }
        }

        public string CompileVersion
        {
            get { return GMCAM_COMPILE_VERSION; }
        }

        public bool IsAutoSet
        {
            get { return _IsAutoSet; }
            set { _IsAutoSet = value; }
        }

        public bool IsSlaveAreaAutoSet
        {
            get { return _IsSlaveAreaAutoSet; }
            set { _IsSlaveAreaAutoSet = value; }
        }

        public string EditorSlaveMaxSetting
        {
            get { return _EditorSlaveMaxSetting; }
            set { _EditorSlaveMaxSetting = value; }
        }

        public string EditorSlaveMinSetting
        {
            get { return _EditorSlaveMinSetting; }
            set { _EditorSlaveMinSetting = value; }
        }

        /// <summary>The highest slave position of the completed segments.</summary>
        public double MaxPostion
        {
            get { return Completed.Select(s => s.MaxY).DefaultIfEmpty(0).Max(); }
        }

        /// <summary>The lowest slave position of the completed segments.</summary>
        public double MinPostion
        {
            get { return Completed.Select(s => s.MinY).DefaultIfEmpty(0).Min(); }
        }

        public double CalcSlaveValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            return cs != null ? cs.GetY(x) : 0;
        }

        public double CalcVelValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            return cs != null ? cs.GetV(x) : 0;
        }

        public double CalcAccValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            return cs != null ? cs.GetA(x) : 0;
        }

        public double CalcJerkValue(double x)
        {
            ICAMSegment cs = GetSegmentWithPoint(x);
            return cs != null ? cs.GetJ(x) : 0;
        }

        public double MinVelocity
        {
            get { return Completed.Select(s => s.MinV).DefaultIfEmpty(0).Min(); }
        }

        public double MaxVelocity
        {
            get { return Completed.Select(s => s.MaxV).DefaultIfEmpty(0).Max(); }
        }

        public double MinAcceleration
        {
            get { return Completed.Select(s => s.MinA).DefaultIfEmpty(0).Min(); }
        }

        public double MaxAcceleration
        {
            get { return Completed.Select(s => s.MaxA).DefaultIfEmpty(0).Max(); }
        }

        public double MinJerk
        {
            get { return Completed.Select(s => s.MinJ).DefaultIfEmpty(0).Min(); }
        }

        public double MaxJerk
        {
            get { return Completed.Select(s => s.MaxJ).DefaultIfEmpty(0).Max(); }
        }
        #endregion

        #region Rotary knife profiles
        public Dictionary<string, List<double>> Profiledatas
        {
            get { return _Profiledatas; }
        }

        /// <summary>
        /// The profile values kept for a knife type; an empty list for a type without one.
        /// </summary>
        public List<double> GetProfilesdata(string cst)
        {
            List<double> profile;
            return cst != null && _Profiledatas.TryGetValue(cst, out profile) ? profile : new List<double>();
        }

        /// <summary>
        /// Keeps the profile values of a knife type and gives them to every segment of that type.
        /// </summary>
        public bool ModifyGMSegmentModelRotaryknife(string cst, List<double> profilesdata)
        {
            if (string.IsNullOrEmpty(cst) || profilesdata == null)
                return false;
            _Profiledatas[cst] = new List<double>(profilesdata);
            foreach (CAMSegRotaryKnife knife in _Segments.OfType<CAMSegRotaryKnife>().Where(s => s.SegmentType == cst))
                knife.Profiles = new List<double>(profilesdata);
            return true;
        }
        #endregion

        #region Tappets
        public int NumberOfTappetTracks
        {
            get { return _TappetTracks.Count; }
        }

        public ICAMTappetTrack GetTappetTrack(int n)
        {
            return n < 0 || n >= NumberOfTappetTracks ? null : (ICAMTappetTrack)_TappetTracks[n];
        }

        public ICAMTappetTrack GetTappetTrackByID(int iID)
        {
            return _TappetTracks.Cast<ICAMTappetTrack>().FirstOrDefault(t => t.ID == iID);
        }

        public bool AppendTappetTrack(int iID)
        {
            if (GetTappetTrackByID(iID) != null)
                return false;
            _TappetTracks.Add(new CAMTappetTrack(iID));
            return true;
        }

        public bool DeleteTappetTrack(int iID)
        {
            ICAMTappetTrack track = GetTappetTrackByID(iID);
            if (track == null)
                return false;
            _TappetTracks.Remove(track);
            return true;
        }

        /// <summary>
        /// A track left without tappets goes with its last tappet.
        /// </summary>
        private bool DeleteTappet(ICAMTappet tappet)
        {
            foreach (ICAMTappetTrack track in _TappetTracks)
            {
                if (track.GetIndexOfTappet(tappet) != -1)
                {
                    track.DeleteTappet(tappet);
                    if (track.NumberOfTappets == 0)
                        _TappetTracks.Remove(track);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Snapshots
        public ICAMDataContent GetCAMDataContent()
        {
            return new GMCAMDataContent
            {
                Name = Name,
                Dimension = (ICAMArea)_Dimension.Clone(),
                Periodic = _Periodic,
                Period = _Period,
                Points = new ArrayList(Enumerable.Range(0, NumberOfPoints).Select(n => GetPoint(n).Clone()).ToArray()),
                Segments = CloneAll(_Segments),
                ContinuityRequirements = _ContinuityRequirements,
                TappetTracks = CloneAll(_TappetTracks),
                Profiledatas = CloneProfiles(_Profiledatas),
                Properties = (CAMProperty)_Properties.Clone()
            };
        }

        /// <summary>
        /// Takes over a snapshot's content (copied, so the snapshot can be used again); the name
        /// stays the meta object's.
        /// </summary>
        public void SetCAMDataContent(ICAMDataContent cdc)
        {
            var content = (GMCAMDataContent)cdc;
            _Dimension = (CAMArea)((CAMArea)content.Dimension).Clone();
            _Periodic = content.Periodic;
            _Period = content.Period;
            _Segments = CloneAll(content.Segments);
            _StartPoint = _Segments.Count == 0 && content.Points.Count > 0 ? (CAMPoint)((CAMPoint)content.Points[0]).Clone() : null;
            _ContinuityRequirements = content.ContinuityRequirements;
            _TappetTracks = CloneAll(content.TappetTracks);
            _Profiledatas = CloneProfiles(content.Profiledatas);
            _Properties = (CAMProperty)content.Properties.Clone();
            UpdateSegmentForSpline(false, false);
        }

        public override object Clone()
        {
            var copy = (GMCAMObject)base.Clone();
            copy._Profiledatas = CloneProfiles(_Profiledatas);
            copy.UpdateSegmentForSpline(false, false);
            return copy;
        }

        private static ArrayList CloneAll(ArrayList list)
        {
            return new ArrayList(list.Cast<ICloneable>().Select(item => item.Clone()).ToArray());
        }

        private static Dictionary<string, List<double>> CloneProfiles(Dictionary<string, List<double>> profiles)
        {
            return profiles.ToDictionary(p => p.Key, p => new List<double>(p.Value));
        }
        #endregion
    }
}
