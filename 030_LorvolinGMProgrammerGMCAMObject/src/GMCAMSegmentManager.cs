using _3S.ElreVia.CAMObject;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// The segment types a GM cam offers, by the names its editor lists and its files store. The
    /// unknown type stands last, as the editor's type list leaves it out.
    /// </summary>
    public class GMCAMSegmentManager : IGMCAMSegmentManager
    {
        public const string POLY3 = "Poly3";
        public const string POLY5 = "Poly5";
        public const string FLOATINGTRAPEZOID = "Floating Trapezoid";
        public const string ROTARYKNIFEA = "Rotary knife A";
        public const string SPLINE = "Spline 4-3-4";
        public const string SPLINEBEGIN = "Spline 4-3-4 beginning seg";
        public const string SPLINEEND = "Spline 4-3-4 end seg";
        public const string UNKNOWN = "unknown";

        private static readonly string[] s_segmentTypes = { POLY3, POLY5, FLOATINGTRAPEZOID, ROTARYKNIFEA, SPLINE, UNKNOWN };

        public string[] SegmentTypes
        {
            get { return s_segmentTypes; }
        }

        public ICAMSegment CreateSegment(string stSegmentType, ICAMPoint start, ICAMPoint end)
        {
            return CreateGMSegment(stSegmentType, ToGMPoint(start), ToGMPoint(end));
        }

        /// <summary>
        /// A new segment of the named type between the points; a spline piece keeps its first,
        /// inner or last name. Null for an unknown name.
        /// </summary>
        public IGMCAMSegment CreateGMSegment(string cst, IGMCAMPoint start, IGMCAMPoint end)
        {
            switch (cst)
            {
                case POLY3: return new CAMSegPoly3(start, end);
                case POLY5: return new CAMSegPoly5(start, end);
                case FLOATINGTRAPEZOID: return new CAMSegFT(start, end);
                case ROTARYKNIFEA: return new CAMSegRotaryKnifeA(start, end);
                case UNKNOWN: return new CAMSegUnknown(start, end);
                case SPLINE:
                case SPLINEBEGIN:
                case SPLINEEND:
                    var spline = new CAMSegSpln434(start, end);
                    spline.SetSegmentType(cst);
                    return spline;
            }
            return null;
        }

        /// <summary>
        /// The point as a GM point: a copy of a GM point, or a new GM point with the values of any
        /// other point.
        /// </summary>
        internal static CAMPoint ToGMPoint(ICAMPoint point)
        {
            return point is CAMPoint gmPoint ? (CAMPoint)gmPoint.Clone() : new CAMPoint(point.X, point.Y, point.V, point.A, point.J);
        }
    }
}
