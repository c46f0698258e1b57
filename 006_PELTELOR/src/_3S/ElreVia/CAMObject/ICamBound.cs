using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.CAMObject;


namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// One segment of a cam, described by its polynomial degree and a point.
    /// </summary>
    public interface ICamBound
    {
        /// <summary>
        /// degree of segment
        /// </summary>
        int Degree { get; }

        /// <summary>
        /// check if one branch of segment's function is smooth
        /// </summary>
        /// <returns>true = smooth else false</returns>
        Boolean IsSmooth();

        /// <summary>
        /// check if one branch of segment's function is smooth considering the smoothness requirements
        /// </summary>
        /// <param name="requirements">smoothness requirements</param>
        /// <returns>true = smooth else false</returns>
        Boolean IsSmooth(SmoothnessRequirements requirements);

        /// <summary>
        ///  correct cam-segment coefficients and make it smooth
        /// </summary>
        void Smooth();

        /// <summary>
        /// sets a new point in this bound and replaces the coefficients accordingly
        /// </summary>
        /// <param name="point"></param>
        void SetPoint(ICAMPoint point);

        /// <summary>
        /// Returns the segment's point as the extended ICAMPoint2 type, while SetPoint takes the
        /// base ICAMPoint.
        /// </summary>
        ICAMPoint2 GetPoint();
    }
}
