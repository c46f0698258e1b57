using System;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// The segment types a standard cam offers, by their names.
    /// </summary>
    public class CAMSegmentManager : ICAMSegmentManager
    {
        private static readonly string[] s_segmentTypes =
        {
            CAMSegLine.SEGMENT_TYPE, CAMSegPoly5.SEGMENT_TYPE, CamSegPoly7.SEGMENT_TYPE,
            CamSegInclinedSine.SEGMENT_TYPE, CamSegModifiedSine.SEGMENT_TYPE
        };

        public string[] SegmentTypes
        {
            get { return s_segmentTypes; }
        }

        /// <summary>
        /// A new segment of the named type between the points; null for an unknown name.
        /// </summary>
        public ICAMSegment CreateSegment(string stSegmentType, ICAMPoint start, ICAMPoint end)
        {
            if (stSegmentType == CAMSegLine.SEGMENT_TYPE) return new CAMSegLine(start, end);
            if (stSegmentType == CAMSegPoly5.SEGMENT_TYPE) return new CAMSegPoly5(start, end);
            if (stSegmentType == CamSegPoly7.SEGMENT_TYPE) return new CamSegPoly7(start, end);
            if (stSegmentType == CamSegInclinedSine.SEGMENT_TYPE) return new CamSegInclinedSine(start, end);
            if (stSegmentType == CamSegModifiedSine.SEGMENT_TYPE) return new CamSegModifiedSine(start, end);
            return null;
        }
    }
}
