/*
 * Models a straight cam segment whose position rises linearly from the start point's Y to the end
 * point's Y, feeding intercept and slope into the polynomial handling of CamSegPoly. CamSegPoly
 * builds the segment function over [0, EndPoint.X - StartPoint.X] from ComputeCoefficients. Before
 * serialization, ComputeCompatibilityParameters refreshes the stored fields, which describe the
 * same line with x running from 0 to 1.
 */
using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{7EDE90D3-C635-4970-9884-6CB82027DC11}")]
    [StorageVersion("3.3.0.0")]
    public class CAMSegLine : CamSegPoly
    {
        [DefaultSerializationAttribute("p0")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p0;

        /// <summary>
        /// _p0 holds the start height and _p1 the rise over the whole segment per unit of
        /// normalized x. Both are written only by ComputeCompatibilityParameters. With start (0,10)
        /// and end (4,18), _p0 is 10 and _p1 is 8, while the real-x slope is 2.
        /// </summary>
        [DefaultSerializationAttribute("p1")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p1;

        /// <summary>
        /// Receives the ComputeCoefficients array whenever serialization runs; duplication shares
        /// the reference, and its declared storage default is null.
        /// </summary>
        [DefaultSerializationAttribute("coeffs0X")]
        [StorageVersion("4.17.0.0")]
        [DefaultDuplication(DuplicationMethod.Reference)]
        [StorageDefaultValue(null)]
        protected double[] _coeffs0X;

        public static readonly string SEGMENT_TYPE = "Line";

        #region constructors
        public CAMSegLine()
            : base()
        { }

        /// <summary>
        /// Creates a new segment between the specified points with default
        /// coefficients
        /// </summary>
        /// <param name="startPoint">the start point of the new segment</param>
        /// <param name="endPoint">the end point of the new segment</param>
        public CAMSegLine(ICAMPoint startPoint, ICAMPoint endPoint)
        {
            SetPoints(startPoint, endPoint);
        }

        public CAMSegLine(ICAMPoint cp0, ICAMPoint cp1, Polynomial function)
            : base(cp0, cp1)
        {
            Function = function;
        }

        public CAMSegLine(CAMSegLine segment)
            : base(segment)
        { }
        #endregion

        protected override void ComputeCompatibilityParameters()
        {
            _p1 = EndPoint.Y - StartPoint.Y;
            _p0 = StartPoint.Y;

            _coeffs0X = ComputeCoefficients();
        }

        protected override double[] ComputeCoefficients()
        {
            // Returns {intercept, slope} for x measured from StartPoint.X; start (0,10) and end
            // (4,18) give {10, 2}. Equal X values would divide by zero, and
            // CamSegPoly.ComputeSegmentFunction asserts a positive length.
            return new double[]{StartPoint.Y, (EndPoint.Y - StartPoint.Y) / (EndPoint.X - StartPoint.X)};
        }
        #region interface methods / implements abstract methods
        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.LINE; }
        }

        public override string SegmentType
        {
            get { return CAMSegLine.SEGMENT_TYPE; }
        }

        public override bool IsCompatibleWithCompileType(CAMCompileType compileType)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            // The type test also accepts subclasses, and the actual comparison is left to the
            // base.
            if (obj is CAMSegLine)
            {
                return base.Equals(obj);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Y returns false and V, A and J return true; ComputeCoefficients reads only the Y of both
        /// points, never V, A or J.
        /// </summary>
        public override bool DeterminesY
        {
            get { return false; }
        }

        public override bool DeterminesV
        {
            get { return true; }
        }

        public override bool DeterminesA
        {
            get { return true; }
        }

        public override bool DeterminesJ
        {
            get { return true; }
        }

        public override object Clone()
        {
            // Copy constructor followed by AfterClone, the same sequence each concrete segment
            // here uses.
            CAMSegLine clone = new CAMSegLine(this);
            clone.AfterClone();
            return clone;
        }
        #endregion
    }

}
