/*
 * EdgeBound handles the first or last junction of a curve, where the left and right segments meet
 * only when the curve repeats with a period. If the curve is not periodic, the junction counts as
 * smooth and is never changed. If it is periodic, the Y values need only match modulo Period, and
 * subclasses snap one side's Y onto a period multiple of the other side's Y that lies inside Area.
 * The other values are then copied from the side with fewer degrees of freedom.
 */
using System;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    public abstract class EdgeBound : CamBound
    {
        readonly double _period;
        readonly ICAMArea _area;

        protected double Period { get { return _period; } }
        /// <summary>
        /// A period of zero marks a non-periodic curve.
        /// </summary>
        protected bool Periodic { get { return _period != 0; } }

        protected ICAMArea Area { get { return _area; } }

        public EdgeBound(ICAMSegment2 left, ICAMSegment2 right, double period, ICAMArea area) : base(left, right)
        {
            _period = period;
            _area = area;
        }

        bool IsYSmooth()
        {
            // This is reached only through IsSmooth after the Periodic check, so Period is never
            // zero here. For example, with Y values 0 and 360 and a period of 360, the remainder
            // is 0, so the check passes.
            return Math.Abs(LeftPoint.Y - RightPoint.Y) % Period < Functions.PRECISION;
        }

        public override bool IsSmooth(SmoothnessRequirements requirements)
        {
            // topologically unbound point does not restrict smoothness
            if (!Periodic)
                return true;

            // When CheckY is off, Y is ignored; the remaining values are compared with only the
            // slave dynamics checks, because Y may differ by whole periods.
            return (!requirements.CheckY || IsYSmooth())
                && CAMPoint.AreClose(LeftPoint, RightPoint, requirements.WithOnlySlaveDynamicsChecks());
        }

        protected abstract void SmoothY();

        public override void Smooth()
        {
            // topologically unbound point does not need smoothing
            if (!Periodic)
                return;

            // Y is snapped first so that the dynamics copy below works on the already wrapped
            // point.
            SmoothY();

            // The side with more degrees of freedom is overwritten with the other side's dynamics.
            // A tie falls to the else branch and changes the right side.
            if (LeftSegment.HasMoreDegreesOfFreedomThan(RightSegment))
            {
                SetLeftPoint(LeftPoint.WithSlaveDynamicsFrom(RightPoint));
            }
            else
            {
                SetRightPoint(RightPoint.WithSlaveDynamicsFrom(LeftPoint));
            }
        }

        static bool InRange(double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        public static double GetClosestPeriodValueInArea(double value, double periodStartValue, double period, ICAMArea area)
        {
            // For example, with an area from 0 to 100, a value of 130, a period start of 10 and a
            // period of 40: the value is clamped to 100, and the unit value is 2.25. The floor is
            // 90, which lies inside the area; the ceiling is 130, which lies outside, so the
            // result is 90. When both candidates are at the same distance, the ceiling wins
            // because the comparison is strict. When neither lies inside the area,
            // periodStartValue is returned.
            var areaClampedValue = Math.Min(Math.Max(area.dSlaveStart, value), area.dSlaveEnd);
            var unitaryPeriodValue = (areaClampedValue - periodStartValue) / period;
            var floorValue = periodStartValue + Math.Floor(unitaryPeriodValue) * period;
            var ceilingValue = periodStartValue + Math.Ceiling(unitaryPeriodValue) * period;
            var floorInArea = InRange(floorValue, area.dSlaveStart, area.dSlaveEnd);
            var ceilingInArea = InRange(ceilingValue, area.dSlaveStart, area.dSlaveEnd);
            if (floorInArea && ceilingInArea)
            {
                if (Math.Abs(areaClampedValue - floorValue) < Math.Abs(areaClampedValue - ceilingValue))
                {
                    return floorValue;
                }
                else
                {
                    return ceilingValue;
                }
            }
            if (floorInArea)
            {
                return floorValue;
            }
            if (ceilingInArea)
            {
                return ceilingValue;
            }
            return periodStartValue;
        }
    }
}
