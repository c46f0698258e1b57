/*
 * This mirrors EndBound: at the start of a curve, the right segment's start point is
 * authoritative. When the curve is periodic, the left segment's end point copies its slave
 * dynamics and has its Y wrapped to the nearest period value in Area.
 */
namespace _3S.ElreVia.CAMObject
{
    public class StartBound : EdgeBound
    {
        public StartBound(ICAMSegment2 left, ICAMSegment2 right, double period, ICAMArea area)
            : base(left, right, period, area)
        {

        }

        public override void SetPoint(ICAMPoint point)
        {
            SetRightPoint(point.Copy());

            if (Periodic)
            {
                SetLeftPoint(LeftPoint.WithSlaveDynamicsFrom(point));
                SmoothY();
            }
        }

        protected override void SmoothY()
        {
            var newLeftPoint = LeftPoint.Copy();
            // The period is counted from the right point's Y, so the left point moves by whole
            // periods within Area.
            newLeftPoint.Y = GetClosestPeriodValueInArea(LeftPoint.Y, RightPoint.Y, Period, Area);
            SetLeftPoint(newLeftPoint);
        }

        public override ICAMPoint2 GetPoint()
        {
            return RightPoint.WithEditableDegree(EditableDegree, false);
        }
    }
}
