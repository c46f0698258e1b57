/*
 * At the end of a curve, the left segment's end point is the authoritative value. When the curve
 * is periodic, the right segment's start point copies the slave dynamics and has its Y wrapped to
 * the nearest period value counted from the left point's Y.
 */
namespace _3S.ElreVia.CAMObject
{
    public class EndBound : EdgeBound
    {
        public EndBound(ICAMSegment2 left, ICAMSegment2 right, double period, ICAMArea area)
            : base(left, right, period, area)
        {

        }

        public override void SetPoint(ICAMPoint point)
        {
            SetLeftPoint(point.Copy());

            if (Periodic)
            {
                SetRightPoint(RightPoint.WithSlaveDynamicsFrom(point));
                SmoothY();
            }
        }

        protected override void SmoothY()
        {

            var newRightPoint = RightPoint.Copy();
            // The period is counted from the left point's Y, so the right point's Y becomes that
            // value plus a whole number of periods, clamped to Area.
            newRightPoint.Y = GetClosestPeriodValueInArea(RightPoint.Y, LeftPoint.Y, Period, Area);
            SetRightPoint(newRightPoint);
        }

        public override ICAMPoint2 GetPoint()
        {
            return LeftPoint.WithEditableDegree(EditableDegree, false);
        }
    }

    public static class CamBoundExtensions
    {
        public static bool IsEqualTo(this ICamBound bound, ICAMPoint point)
        {
            // The bound's point and the given point are compared at the bound's own Degree with
            // the shared precision.
            return CAMPoint.AreClose(bound.GetPoint(), point, SmoothnessRequirements.FromDegree(bound.Degree, Functions.PRECISION));
        }
    }
}
