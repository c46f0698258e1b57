/*
 * Models a quintic cam segment matching position, velocity and acceleration at both end points,
 * which uses all six coefficients of a 5th-degree polynomial. ComputeCoefficients supplies real-x
 * coefficients over [0, dX] to CamSegPoly.ComputeSegmentFunction. ComputeCompatibilityParameters
 * runs from BeforeSerialize; it stores the same polynomial with x from 0 to 1 in _p0.._p5 and
 * refreshes _coeffs0X. The two forms differ only by scaling: the real-x coefficient of x^k equals
 * _pk divided by dX^k.
 */
using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{3BFB4CBA-336C-4ed3-B189-88789DD9592E}")]
    [StorageVersion("3.3.0.0")]
    public class CAMSegPoly5 : CamSegPoly
    {
        /// <summary>
        /// _p0 through _p5 hold the normalized coefficients in ascending powers and are filled only
        /// by ComputeCompatibilityParameters.
        /// </summary>
        [DefaultSerializationAttribute("p0")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p0;

        [DefaultSerializationAttribute("p1")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p1;

        [DefaultSerializationAttribute("p2")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p2;

        [DefaultSerializationAttribute("p3")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p3;

        [DefaultSerializationAttribute("p4")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p4;

        [DefaultSerializationAttribute("p5")]
        [StorageVersion("3.3.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        protected double _p5;

        /// <summary>
        /// Real-x coefficients captured at serialization; duplication shares the array reference.
        /// </summary>
        [DefaultSerializationAttribute("coeffs0X")]
        [StorageVersion("4.17.0.0")]
        [DefaultDuplication(DuplicationMethod.Reference)]
        [StorageDefaultValue(null)]
        protected double[] _coeffs0X;


        public static readonly string SEGMENT_TYPE = "Poly5";

        #region constructors
        public CAMSegPoly5()
            : base()
        { }

        /// <summary>
        /// Creates a new segment between the specified points with default
        /// coefficients
        /// </summary>
        /// <param name="startPoint">the start point of the new segment</param>
        /// <param name="endPoint">the end point of the new segment</param>
        public CAMSegPoly5(ICAMPoint startPoint, ICAMPoint endPoint)
        {
            SetPoints(startPoint, endPoint);
        }

        public CAMSegPoly5(ICAMPoint cp0, ICAMPoint cp1, Polynomial function)
            : base(cp0, cp1)
        {
            Function = function;
        }

        public CAMSegPoly5(CAMSegPoly5 segment)
            : base(segment)
        { }
        #endregion

        protected override void ComputeCompatibilityParameters()
        {
            // Calculate the coefficients of the 5th-orders-polynomial with the following parameters:
            // f(x)     = p0 + p1x + p2x^2 + p3x^3 + p4x^4 + p5x^5
            // f(0)     = _cp0.Y
            // f'(0)    = _cp0.V * (_cp1.X - _cp0.X)
            // f''(0)   = _cp0.A * (_cp1.X - _cp0.X)^2
            // f(1)     = _cp1.Y
            // f'(1)    = _cp1.V * (_cp1.X - _cp0.X)
            // f''(1)   = _cp1.A * (_cp1.X - _cp0.X)^2

            double cp0y = _cp0.Y;

            double cp1y = _cp1.Y;
            double cp0v = _cp0.V;
            double cp1v = _cp1.V;
            double cp0a = _cp0.A;
            double cp1a = _cp1.A;

            // Multiplying by dX and dX squared turns rates per unit of X into rates per unit of
            // normalized x, as the conditions above require.
            cp1v *= (_cp1.X - _cp0.X);
            cp0v *= (_cp1.X - _cp0.X);
            cp1a *= (_cp1.X - _cp0.X) * 
                    (_cp1.X - _cp0.X);
            cp0a *= (_cp1.X - _cp0.X) * 
                    (_cp1.X - _cp0.X);

            _p0 = cp0y;
            _p1 = cp0v;
            _p2 = (cp0a/2);
            // With y0 = 0, y1 = 1 and zero V and A, these give _p3 = 10, _p4 = -15, _p5 = 6. That
            // is 10x^3 - 15x^4 + 6x^5, which reaches 1 at x = 1 with zero slope and curvature.
            _p5 = (-cp0a/2)+(cp1a/2)-(3*cp0v)-(3*cp1v)-(6*cp0y)+(6*cp1y);
            _p4 = (3.0/2)*cp0a-cp1a+8*cp0v+7*cp1v+15*cp0y-15*cp1y;
            _p3 = (-3.0/2)*cp0a+(cp1a)/2-6*cp0v-4*cp1v-10*cp0y+10*cp1y;

            _coeffs0X = ComputeCoefficients();
        }

        protected override double[] ComputeCoefficients()
        {
            double p0y = StartPoint.Y;
            double p0v = StartPoint.V;
            double p0a = StartPoint.A;

            // dX must be nonzero, because the upper three coefficients divide by its powers.
            double dX = EndPoint.X - StartPoint.X;

            double p1y = EndPoint.Y;
            double p1v = EndPoint.V;
            double p1a = EndPoint.A;
            // Entry k is the normalized coefficient divided by dX^k. For the step from y 0 to 1
            // over dX = 2, the entries for k = 3, 4, 5 come out as 1.25, -0.9375 and 0.1875, that
            // is 10/8, -15/16 and 6/32.
            return new double[]{   
                p0y, 
                p0v, 
                (1.0/2)*(p0a),
                (1.0/(2*dX*dX*dX))*(-3*p0a*dX*dX + p1a*dX*dX - 12*p0v*dX - 8*p1v*dX - 20*p0y + 20*p1y),
                (1.0/(2*dX*dX*dX*dX))*(3*p0a*dX*dX - 2*p1a*dX*dX + 16*p0v*dX + 14*p1v*dX + 30*p0y - 30*p1y),
                (1.0/(2*dX*dX*dX*dX*dX))*(-1*p0a*dX*dX + p1a*dX*dX - 6*p0v*dX - 6*p1v*dX - 12*p0y + 12*p1y)}; 
  
        }

        #region interface methods / implements abstract methods
        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.POLY5; }
        }

        public override string SegmentType
        {
            get { return CAMSegPoly5.SEGMENT_TYPE; }
        }

        public override bool IsCompatibleWithCompileType(CAMCompileType compileType)
        {
            return true;
        }
        
        public override bool Equals(object obj)
        {
            // Subclasses also pass this test, and the rest of the comparison is the base's.
            if (obj is CAMSegPoly5)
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
        /// Only J returns true, the one end-point quantity that ComputeCoefficients never reads.
        /// </summary>
        public override bool DeterminesY
        {
            get { return false; }
        }

        public override bool DeterminesV
        {
            get { return false; }
        }

        public override bool DeterminesA
        {
            get { return false; }
        }

        public override bool DeterminesJ
        {
            get { return true; }
        }

        public override object Clone()
        {
            // Copy constructor, then AfterClone on the new instance.
            CAMSegPoly5 clone = new CAMSegPoly5(this);
            clone.AfterClone();
            return clone;

        }


        #endregion
    }

}
