/*
 * An interior junction has no period, so both segment endpoints must hold the same point.
 */
namespace _3S.ElreVia.CAMObject
{
    public class IntermediateBound : CamBound
    {
        public IntermediateBound(ICAMSegment2 left, ICAMSegment2 right)
            : base(left, right)
        {

        }

        public override void SetPoint(ICAMPoint point)
        {
            // Each side is given its own Copy of the point.
            SetLeftPoint(point.Copy());
            SetRightPoint(point.Copy());
        }

        public override bool IsSmooth(SmoothnessRequirements requirements)
        {
            return CAMPoint.AreClose(LeftPoint, RightPoint, requirements);
        }

        public override void Smooth()
        {
            // The side with more degrees of freedom takes the other side's point. On a tie, the
            // left point is copied onto the right.
            if (LeftSegment.HasMoreDegreesOfFreedomThan(RightSegment))
            {
                SetLeftPoint(RightPoint.Copy());
            }
            else
            {
                SetRightPoint(LeftPoint.Copy());
            }
        }

        public override ICAMPoint2 GetPoint()
        {
            return RightPoint.WithEditableDegree(EditableDegree, true);
        }
    }
}
