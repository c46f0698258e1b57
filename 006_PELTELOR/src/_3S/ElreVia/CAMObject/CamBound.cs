/*
 * A CamBound represents the junction between two segments: the end point of the left segment and
 * the start point of the right segment. Subclasses decide how that junction is set, read, checked
 * and repaired; this base class only reads and writes the two endpoints through the segments. It
 * also derives the junction's degrees from the segments' boundary degrees of freedom.
 */
using System;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    public abstract class CamBound : ICamBound
    {
        readonly ICAMSegment2 _leftSegment;
        readonly ICAMSegment2 _rightSegment;
        protected ICAMSegment2 LeftSegment { get { return _leftSegment; } }
        protected ICAMSegment2 RightSegment { get { return _rightSegment; } }

        protected ICAMPoint LeftPoint { get { return _leftSegment.EndPoint; } }
        protected ICAMPoint RightPoint { get { return _rightSegment.StartPoint; } }

        /// <summary>
        /// The larger of the two boundary degrees, so the parameterless IsSmooth checks as many
        /// derivatives as the more demanding side carries.
        /// </summary>
        public int Degree { get { return Math.Max(LeftSegment.GetBoundaryDegreesOfFreedom(), RightSegment.GetBoundaryDegreesOfFreedom()); } }
        /// <summary>
        /// The smaller of the two degrees; GetPoint in the subclasses uses it to mark how much of
        /// the returned point can be edited.
        /// </summary>
        protected int EditableDegree { get { return Math.Min(LeftSegment.GetBoundaryDegreesOfFreedom(), RightSegment.GetBoundaryDegreesOfFreedom()); } }

        public CamBound(ICAMSegment2 left, ICAMSegment2 right)
        {
            _leftSegment = left;
            _rightSegment = right;
        }

        protected void SetLeftPoint(ICAMPoint point)
        {
            _leftSegment.SetEndPoint(point);
        }
        protected void SetRightPoint(ICAMPoint point)
        {
            _rightSegment.SetStartPoint(point);
        }

        public abstract bool IsSmooth(SmoothnessRequirements requirements);

        public bool IsSmooth()
        {
            // The default requirements come from Degree and the shared Functions.PRECISION
            // tolerance.
            return IsSmooth(SmoothnessRequirements.FromDegree(Degree, Functions.PRECISION));
        }

        public abstract void Smooth();

        public abstract void SetPoint(ICAMPoint point);

        public abstract ICAMPoint2 GetPoint();
    }
}
