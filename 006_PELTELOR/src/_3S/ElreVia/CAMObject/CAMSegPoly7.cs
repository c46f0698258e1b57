/*
 * Models a 7th-degree cam segment matching position, velocity, acceleration and jerk at both end
 * points, which uses all eight coefficients. The flow mirrors the quintic segment:
 * ComputeCoefficients gives real-x coefficients over [0, dX] to CamSegPoly.ComputeSegmentFunction.
 * ComputeCompatibilityParameters, called from BeforeSerialize, fills _coeffs with the normalized
 * form (x from 0 to 1) and refreshes _coeffs0X. Unlike the line and quintic types, it rejects the
 * C3NEXT compile type and reports a minimum version of 4.17.
 */
using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{1e86ea63-81ae-4eb1-b333-6e921b09d2d0}")]
    [StorageVersion("4.17.0.0")]
    public class CamSegPoly7 : CamSegPoly
    {
        /// <summary>
        /// Normalized coefficients c0..c7 of the system written out below, in ascending powers;
        /// duplication shares the array reference.
        /// </summary>
        [DefaultSerializationAttribute("coeffs")]
        [StorageVersion("4.17.0.0")]
        [DefaultDuplication(DuplicationMethod.Reference)]
        protected double[] _coeffs;

        /// <summary>
        /// Real-x coefficients from ComputeCoefficients, captured whenever serialization runs.
        /// </summary>
        [DefaultSerializationAttribute("coeffs0X")]
        [StorageVersion("4.17.0.0")]
        [DefaultDuplication(DuplicationMethod.Reference)]
        [StorageDefaultValue(null)]
        protected double[] _coeffs0X;



        public static readonly string SEGMENT_TYPE = "Poly7";

        #region constructors
        public CamSegPoly7()
            : base()
        { }

        /// <summary>
        /// Creates a new segment between the specified points with default
        /// coefficients
        /// </summary>
        /// <param name="startPoint">the start point of the new segment</param>
        /// <param name="endPoint">the end point of the new segment</param>
        public CamSegPoly7(ICAMPoint startPoint, ICAMPoint endPoint)
        {
            SetPoints(startPoint, endPoint);
        }

        public CamSegPoly7(ICAMPoint cp0, ICAMPoint cp1, Polynomial function)
            : base(cp0, cp1)
        {
            Function = function;
        }

        public CamSegPoly7(CamSegPoly7 segment)
            : base(segment)
        { }
        #endregion

        protected override void ComputeCompatibilityParameters()
        {
            // Calculate the coefficients of the 7th-orders-polynomial with the following parameters:
            // f(x)        = c[0] + c[1]x + c[2]x^2 + c[3]x^3 + c[4]x^4 + c[5]x^5 + c[6]x^6 + c[7]x^7
            // f(0)        = _cp0.Y
            // f'(0)       = _cp0.V * (_cp1.X - _cp0.X)
            // f''(0)      = _cp0.A * (_cp1.X - _cp0.X)^2
            // f'''(0)     = _cp0.J * (_cp1.X - _cp0.X)^3
            // f(1)        = _cp1.Y
            // f'(1)       = _cp1.V * (_cp1.X - _cp0.X)
            // f''(1)      = _cp1.A * (_cp1.X - _cp0.X)^2
            // f'''(1)     = _cp1.J * (_cp1.X - _cp0.X)^3
            //
            // The following equation system has to be solved:
            // | 1 0  0 0 0  0   0  0 | |c0|   | _cp0.Y |
            // | 0 1  0 0 0  0   0  0 | |c1|   | _cp0.V * (_cp1.X - _cp0.X) |
            // | 0 0  2 0 0  0   0  0 | |c2| = | _cp0.A * (_cp1.X - _cp0.X)^2 |
            // | 0 0  0 6 0  0   0  0 | |c3|   | _cp0.J * (_cp1.X - _cp0.X)^3 |
            // | 1 1  1 1 1  1   1  1 | |c4|   | _cp1.Y |
            // | 0 1  2 3 4  5   6  7 | |c5|   | _cp1.V * (_cp1.X - _cp0.X) |
            // | 0 0  2 6 12 20  30 42| |c6|   | _cp1.A * (_cp1.X - _cp0.X)^2 |
            // | 0 0  0 6 24 60 120 210||c7|   | _cp1.J * (_cp1.X - _cp0.X)^3 |

            double cp0y = _cp0.Y;

            double cp1y = _cp1.Y;
            double cp0v = _cp0.V;
            double cp1v = _cp1.V;
            double cp0a = _cp0.A;
            double cp1a = _cp1.A;
            double cp0j = _cp0.J;
            double cp1j = _cp1.J;

            // Converting to normalized x multiplies the k-th derivative by dX^k, so velocity,
            // acceleration and jerk scale by dX, dX squared and dX cubed.
            double dX = _cp1.X - _cp0.X;
            cp1v *= dX;
            cp0v *= dX;
            cp1a *= dX*dX;
            cp0a *= dX*dX;
            cp1j *= dX*dX*dX;
            cp0j *= dX*dX*dX;


            // A fresh array on every call leaves any array already shared through reference
            // duplication unchanged.
            _coeffs = new double[8];
            
            _coeffs[0] = cp0y;
            _coeffs[1] = cp0v;
            _coeffs[2] = cp0a/2;
            _coeffs[3] = cp0j/6;
            // The upper four coefficients read _coeffs[0] to _coeffs[3], so those must be assigned
            // first; the last four rows of the system are solved with them as knowns. For y going
            // from 0 to 1 with all else 0, c4..c7 come out as 35, -84, 70 and -20.
            _coeffs[7] = -20*cp1y + 10*cp1v - 2*cp1a + (1.0/6)*cp1j + _coeffs[3] + 4*_coeffs[2] + 10*_coeffs[1] + 20*_coeffs[0];
            _coeffs[6] = 70*cp1y - 34*cp1v + (13.0/2)*cp1a - cp1j/2 - 4*_coeffs[3] - 15*_coeffs[2] - 36*_coeffs[1] - 70*_coeffs[0];
            _coeffs[5] = - 84*cp1y + 39*cp1v - 7*cp1a + cp1j/2 + 6*_coeffs[3] + 20*_coeffs[2] + 45*_coeffs[1] + 84*_coeffs[0];
            _coeffs[4] = 35*cp1y - 15*cp1v + (5.0/2)*cp1a - (1.0/6)*cp1j - 4*_coeffs[3] - 10*_coeffs[2] - 20*_coeffs[1] - 35*_coeffs[0];

            _coeffs0X = ComputeCoefficients();
        }

        protected override double[] ComputeCoefficients()
        {
            double p0y = StartPoint.Y;
            double p0v = StartPoint.V;
            double p0a = StartPoint.A;
            double p0j = StartPoint.J;

            // dX must be nonzero, since powers of it up to the seventh appear as divisors.
            double dX = EndPoint.X - StartPoint.X;

            double p1y = EndPoint.Y;
            double p1v = EndPoint.V;
            double p1a = EndPoint.A;
            double p1j = EndPoint.J;

            // Entry k is the normalized c_k divided by dX^k. At dX = 1, the step from y 0 to 1
            // gives 210/6 = 35, -168/2 = -84, 420/6 = 70 and -120/6 = -20 for k = 4..7, matching
            // the normalized form.
            return new double[]{
                p0y, 
                p0v, 
                (1.0/2)*(p0a),
                (1.0/6)*(p0j),
                (1.0/(6*dX*dX*dX*dX))*(-30*p0a*dX*dX + 15*p1a*dX*dX - 4*p0j*dX*dX*dX - p1j*dX*dX*dX - 120*p0v*dX - 90*p1v*dX - 210*p0y + 210*p1y),
                (1.0/(2*dX*dX*dX*dX*dX))*(20*p0a*dX*dX - 14*p1a*dX*dX + 2*p0j*dX*dX*dX + p1j*dX*dX*dX + 90*p0v*dX + 78*p1v*dX + 168*p0y - 168*p1y),
                (1.0/(6*dX*dX*dX*dX*dX*dX))*(-45*p0a*dX*dX + 39*p1a*dX*dX - 4*p0j*dX*dX*dX - 3*p1j*dX*dX*dX - 216*p0v*dX - 204*p1v*dX - 420*p0y + 420*p1y),
                (1.0/(6*dX*dX*dX*dX*dX*dX*dX))*(12*p0a*dX*dX - 12*p1a*dX*dX + p0j*dX*dX*dX + p1j*dX*dX*dX + 60*p0v*dX + 60*p1v*dX + 120*p0y - 120*p1y)
                };
        }

        #region interface methods / implements abstract methods
        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.POLY7; }
        }

        public override string SegmentType
        {
            get { return CamSegPoly7.SEGMENT_TYPE; }
        }

        public override bool Equals(object obj)
        {
            if (obj is CamSegPoly7)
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
        /// All four flags return false, and ComputeCoefficients reads Y, V, A and J of both points.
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
            get { return false; }
        }

        public override object Clone()
        {
            CamSegPoly7 clone = new CamSegPoly7(this);
            clone.AfterClone();
            return clone;

        }
        #endregion

        #region versions
        /// <summary>
        /// C3NEXT is the only compile type refused.
        /// </summary>
        public override bool IsCompatibleWithCompileType(CAMCompileType compileType)
        {
            switch (compileType)
            {
                case CAMCompileType.C3NEXT:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// At exactly 4.17, CamSegPoly.GetLanguageModel still writes the complete segment record
        /// rather than the base format.
        /// </summary>
        public override Version GetMinSoftmotionVersion()
        {
            return new Version(4, 17, 0, 0);
        }
        #endregion

    }

}
