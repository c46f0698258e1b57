using System;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Segment operations the cam's bounds and edits are built from. A segment's boundary degrees
    /// of freedom count the values Y, V, A, J, in this order, that its ends take from outside
    /// before the first one the segment determines itself.
    /// </summary>
    public static class CamSegmentExtensions
    {
        /// <summary>
        /// A segment of the same type and parameters between copies of the given points.
        /// </summary>
        public static ICAMSegment WithBounds(this ICAMSegment segment, ICAMPoint start, ICAMPoint end)
        {
            var copy = (ICAMSegment)segment.Clone();
            copy.SetPoints(start.Copy(), end.Copy());
            return copy;
        }

        public static ICAMSegment WithBoundsFrom(this ICAMSegment segment, ICAMSegment other)
        {
            return segment.WithBounds(other.StartPoint, other.EndPoint);
        }

        public static int GetBoundaryDegreesOfFreedom(this ICAMSegment segment)
        {
            var segment2 = (ICAMSegment2)segment;
            if (segment2.DeterminesY) return 0;
            if (segment2.DeterminesV) return 1;
            if (segment2.DeterminesA) return 2;
            if (segment2.DeterminesJ) return 3;
            return CAMPoint.MAX_NUM_DEGREES_OF_FREEDOM;
        }

        public static bool HasMoreDegreesOfFreedomThan(this ICAMSegment segment, ICAMSegment other)
        {
            return segment.GetBoundaryDegreesOfFreedom() > other.GetBoundaryDegreesOfFreedom();
        }

        public static bool SetStartPoint(this ICAMSegment segment, ICAMPoint point)
        {
            return segment.SetPoints(point, segment.EndPoint);
        }

        public static bool SetEndPoint(this ICAMSegment segment, ICAMPoint point)
        {
            return segment.SetPoints(segment.StartPoint, point);
        }

        /// <summary>
        /// True when the segment covers more than a single master value of the area.
        /// </summary>
        public static bool OverlapsWith(this ICAMSegment segment, ICAMArea area)
        {
            return segment.EndPoint.X > area.dMasterStart && segment.StartPoint.X < area.dMasterEnd;
        }
    }
}
