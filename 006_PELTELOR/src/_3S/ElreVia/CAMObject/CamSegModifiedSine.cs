/*
 * Models a modified-sine cam segment as a compound of four ExtendedLinSinCos pieces, shaped by a
 * split factor lambda and an acceleration parameter kept in step with it. ComputeSegmentFunction
 * first refreshes the acceleration parameter from lambda and the end points, and then
 * CreateFunction builds the pieces over [0, DeltaX]. SetLambda sets lambda directly.
 * SetAccelerationParameter inverts the acceleration formula to find lambda and refuses results
 * outside [0, 1]. Both values are serialized, copied by the copy constructor, compared within a
 * tolerance in Equals and written into the IEC language model.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{4599AFE1-7F8A-42F1-BB79-2711D8AEF0F3}")]
    [StorageVersion("4.18.0.0")]
    public class CamSegModifiedSine : CAMStandardSegment<CompoundFunction<ExtendedLinSinCos>>, ICamSegmentWithAdditionalParameters
    {
        public static readonly string SEGMENT_TYPE = "ModifiedSine";

        /// <summary>
        /// Split factor between the pieces. SetLambda and SetAccelerationParameter accept only
        /// values in [0, 1], and the value defaults to 0.5.
        /// </summary>
        [DefaultSerializationAttribute("lambda")]
        [StorageVersion("4.18.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        private double _lambda;

        /// <summary>
        /// UpdateAccelerationParameter rewrites this on each function computation, and
        /// SetAccelerationParameter assigns it directly.
        /// </summary>
        [DefaultSerializationAttribute("accelerationParameter")]
        [StorageVersion("4.18.0.0")]
        [DefaultDuplication(DuplicationMethod.ShallowCopy)]
        private double _accelerationParameter;

        public CamSegModifiedSine()
            : base()
        {
            // 0.5 lies inside the range IsLambdaValid accepts, so the assertion in
            // ComputeSegmentFunction holds for segments built with defaults.
            _lambda = 0.5;
        }

        public CamSegModifiedSine(ICAMPoint startPoint, ICAMPoint endPoint)
        {
            _lambda = 0.5;
            SetPoints(startPoint, endPoint);
        }

        public CamSegModifiedSine(ICAMPoint startPoint, ICAMPoint endPoint, CompoundFunction<ExtendedLinSinCos> function, double lambda, double accelerationParameter)
            : base(startPoint, endPoint)
        {
            _lambda = lambda;
            _accelerationParameter = accelerationParameter;
            Function = function;
        }

        public CamSegModifiedSine(CamSegModifiedSine segment)
            : base(segment)
        {
            _lambda = segment._lambda;
            _accelerationParameter = segment._accelerationParameter;
        }

        public double Lambda
        {
            get { return _lambda; }
        }

        public double AccelerationParameter
        {
            get { return _accelerationParameter; }
        }

        /// <summary>
        /// DeltaX and DeltaY are read from the points on each access, so every formula below uses
        /// the current positions.
        /// </summary>
        private double DeltaX
        {
            get { return EndPoint.X - StartPoint.X; }
        }

        private double DeltaY
        {
            get { return EndPoint.Y - StartPoint.Y; }
        }

        #region function attributes computation

        private CompoundFunction<ExtendedLinSinCos> CreateFunction()
        {
            double startVelocity = StartPoint.V;
            double endVelocity = EndPoint.V;

            // f equals the numerator in UpdateAccelerationParameter, so the stored acceleration
            // parameter is f times 2π / ((1 - Lambda) DeltaX^2). The constant 0.4316901138162093
            // appears identically here, in UpdateAccelerationParameter and in
            // ComputeLambdaFromAccelerationParameter; it must stay equal in all three for the
            // inversion to hold.
            double f = (DeltaX * (endVelocity + (startVelocity - endVelocity) * 0.4316901138162093 * Lambda) - DeltaY) * Math.PI / (Math.PI + 4);
            double sv = 0.25 * (endVelocity - startVelocity) - f / DeltaX + startVelocity;

            double tmp1 = -Lambda / (2 * Math.PI) * (0.25 * (endVelocity - startVelocity) * DeltaX - f);
            // The guard avoids dividing by zero when Lambda is 0. In that case the first two
            // pieces have zero-width domains.
            double tmp2 = Lambda == 0 ? 0 : 2 * Math.PI / (Lambda * DeltaX);
            double tmp3 = 0;

            double s11 = StartPoint.Y;
            double s12 = sv;
            double s13 = 9 * tmp1;
            double s14 = tmp2 / 3;
            double s15 = 1 * Math.PI / 3;
            double s16 = (0.25 * (endVelocity - startVelocity) * DeltaX - f) * 4 * Lambda / Math.PI + StartPoint.Y;  // offset

            double endv = endVelocity - f / DeltaX;
            double tmp4 = 9 * (1 - Lambda) / (2 * Math.PI) * f;
            // When Lambda is 1, tmp5, tmp6 and s25 are set to 0 instead of dividing by 1 - Lambda,
            // and the last two pieces shrink to zero width.
            double tmp5 = Lambda == 1 ? 0 : 2 * Math.PI / (3 * (1 - Lambda) * DeltaX);
            double tmp6 = Lambda == 1 ? 0 : Math.PI * (3 - 5 * Lambda) / (3 * (1 - Lambda));

            double s21 = (startVelocity - endVelocity) * 0.4316901138162093 * Lambda * DeltaX - f * 4 * Lambda / Math.PI + StartPoint.Y; // offset
            double s22 = endv;
            double s23 = tmp4 / 9;
            double s24 = 3 * tmp5;
            double s25 = Lambda == 1 ? 0 : -2 * Math.PI * Lambda / (1 - Lambda);

            double tmp7 = f - endVelocity * DeltaX + EndPoint.Y;

            // The boundaries are Lambda·DeltaX/4, Lambda·DeltaX and (1 - (1 - Lambda)/4)·DeltaX;
            // Lambda 0.5 and DeltaX 4 give [0, 0.5], [0.5, 2], [2, 3.5] and [3.5, 4]. Each piece
            // gets six coefficients with the third fixed at 0.
            return new CompoundFunction<ExtendedLinSinCos>(new IFunction[] {
                new ExtendedLinSinCos(
                    new FunctionDomain(0, Lambda / 4 * DeltaX),
                    new double[] { sv, tmp1, 0, tmp2, tmp3, s11 }),
                new ExtendedLinSinCos(
                    new FunctionDomain(Lambda / 4 * DeltaX, Lambda * DeltaX),
                    new double[] { s12, s13, 0, s14, s15, s16 }),
                new ExtendedLinSinCos(
                    new FunctionDomain(Lambda * DeltaX, (1 - (1 - Lambda) / 4) * DeltaX),
                    new double[] { endv, tmp4, 0, tmp5, tmp6, s21 }),
                new ExtendedLinSinCos(
                    new FunctionDomain((1 - (1 - Lambda) / 4) * DeltaX, DeltaX),
                    new double[] { s22, s23, 0, s24, s25, tmp7 })
                });
        }

        private void UpdateAccelerationParameter()
        {
            // parameterSquared is zero when Lambda is 1 or DeltaX is 0, and the acceleration
            // parameter then becomes 0 instead of a division by zero.
            double parameterSquared = (1 - Lambda) * DeltaX * DeltaX / (2 * Math.PI);
            double accelerationParameter = parameterSquared == 0 ? 0 : (DeltaX * (EndPoint.V + (StartPoint.V - EndPoint.V) * 0.4316901138162093 * Lambda) - DeltaY) * Math.PI / (Math.PI + 4) / parameterSquared;

            // Writing only on a difference beyond Functions.PRECISION keeps a stored value from
            // being replaced by a recomputed near-equal.
            if (!Functions.Close(_accelerationParameter, accelerationParameter, Functions.PRECISION))
            {
                _accelerationParameter = accelerationParameter;
            }
        }

        protected override CompoundFunction<ExtendedLinSinCos> ComputeSegmentFunction()
        {
            // Debug-only check of a positive length and a lambda in [0, 1].
            Debug.Assert(DeltaX > 0 && IsLambdaValid(Lambda));

            // Both steps use the same Lambda and points; the acceleration parameter is refreshed
            // first.
            UpdateAccelerationParameter();
            return CreateFunction();
        }

        #endregion

        #region setter

        private bool IsLambdaValid(double value)
        {
            return value >= 0 && value <= 1;
        }

        public bool SetLambda(double value)
        {
            // An out-of-range value returns false and leaves lambda and the function untouched.
            if (!IsLambdaValid(value))
            {
                return false;
            }

            _lambda = value;
            UpdateSegmentFunction();

            return true;
        }

        private bool ComputeLambdaFromAccelerationParameter(double accelerationParameter, out double lambda)
        {
            // Solves the UpdateAccelerationParameter formula for lambda: multiplying by 2π(π + 4)
            // gives a relation linear in lambda, so lambda = p / c. With zero velocities, DeltaX
            // 1, DeltaY 1 and lambda 0.5, the parameter is -4π²/(π + 4). Then q = -4π², p = -2π²
            // and c = -4π², which returns 0.5.
            double q = accelerationParameter * DeltaX * DeltaX * (Math.PI + 4);
            double p = q + 2 * Math.PI * Math.PI * (DeltaY - EndPoint.V * DeltaX);
            double c = q + 2 * Math.PI * Math.PI * (StartPoint.V - EndPoint.V) * DeltaX * 0.4316901138162093;

            // A zero c leaves no lambda term to solve for, so the method reports lambda 0 and
            // false.
            if (c == 0)
            {
                lambda = 0;
                return false;
            }

            lambda = p / c;
            return true;
        }

        public bool SetAccelerationParameter(double value)
        {
            double lambda;
            // The solved lambda must also pass IsLambdaValid; on either failure nothing is
            // changed.
            if (!ComputeLambdaFromAccelerationParameter(value, out lambda) || !IsLambdaValid(lambda))
            {
                return false;
            }

            _lambda = lambda;
            UpdateSegmentFunction();

            // Assigned after UpdateSegmentFunction so that the caller's exact value is what stays
            // stored.
            _accelerationParameter = value;

            return true;
        }

        #endregion

        #region interface methods / implements abstract methods
        public override bool DeterminesY
        {
            get { return false; }
        }

        public override bool DeterminesV
        {
            get { return false; }
        }

        /// <summary>
        /// A and J return true, Y and V false; CreateFunction reads Y and V of both points but
        /// never A or J.
        /// </summary>
        public override bool DeterminesA
        {
            get { return true; }
        }

        public override bool DeterminesJ
        {
            get { return true; }
        }

        public override string SegmentType
        {
            get { return SEGMENT_TYPE; }
        }

        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.MODIFIED_SINE; }
        }

        public override Version GetMinSoftmotionVersion()
        {
            return new Version(4, 18, 0, 0);
        }

        /// <summary>
        /// C3NEXT is the only compile type refused; GetMinSoftmotionVersion above requires 4.18.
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

        public override object Clone()
        {
            CamSegModifiedSine clone = new CamSegModifiedSine(this);
            clone.AfterClone();
            return clone;
        }

        public override bool Equals(object obj)
        {
            CamSegModifiedSine o = obj as CamSegModifiedSine;
            if (o == null)
            {
                return false;
            }

            // Lambda and the acceleration parameter count as equal within Functions.PRECISION, not
            // only when exactly equal.
            return base.Equals(obj) && Functions.Close(_lambda, o._lambda, Functions.PRECISION) && Functions.Close(_accelerationParameter, o._accelerationParameter, Functions.PRECISION);
        }

        public override int GetHashCode()
        {
            // The hash uses base state only, so the tolerance comparison on the two extra fields
            // cannot make equal objects hash differently.
            return base.GetHashCode();
        }
        #endregion

        #region functions
        protected override string GetUnionLanguageModel(IConverterToIEC conv)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(modifiedSine:= (");
            // The inner piece boundaries are followed by one parameter block per piece, then
            // lambda and the acceleration parameter, all converted as LReal.
            sb.Append("sectionDivider:= [" + string.Join(", ", Function.IntermediateDividers.Select(d => conv.GetReal(d, TypeClass.LReal))) + "], ");
            sb.Append("parameters:= [" + string.Join(", ",Function.GetChildCoefficients().Select(c => LanguageModelHelper.SinLinCosParametersLanguageModel(c, conv))) + "], ");
            sb.Append("lambda:= " + conv.GetReal(Lambda, TypeClass.LReal) + ", ");
            sb.Append("accelerationParameter:= " + conv.GetReal(AccelerationParameter, TypeClass.LReal) + "))");
            return sb.ToString();
        }

        protected override string GetTypeLanguageModel()
        {
            return "SMC_CAM_SEGMENT_TYPE.MODIFIED_SINE";
        }
        #endregion
    }

}
