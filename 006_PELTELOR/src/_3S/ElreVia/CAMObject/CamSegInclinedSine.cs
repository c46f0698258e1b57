/*
 * Models an inclined-sine cam segment as a single ExtendedLinSinCos function on [0, EndPoint.X -
 * StartPoint.X], with coefficients derived only from the Y values of the two points. The remaining
 * members declare its flags, a minimum version of 4.18 and a rejection of C3NEXT. They also render
 * the coefficients into the IEC language model through LanguageModelHelper.
 */
using System;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using System.Diagnostics;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{BE28212E-4022-49FB-A071-C3306B0A2ABB}")]
    [StorageVersion("4.18.0.0")]
    public class CamSegInclinedSine : CAMStandardSegment<ExtendedLinSinCos>
    {
        public static readonly string SEGMENT_TYPE = "InclinedSine";

        public CamSegInclinedSine()
            : base()
        {
        }

        public CamSegInclinedSine(ICAMPoint startPoint, ICAMPoint endPoint)
        {
            SetPoints(startPoint, endPoint);
        }
        public CamSegInclinedSine(ICAMPoint startPoint, ICAMPoint endPoint, ExtendedLinSinCos function)
            : base(startPoint, endPoint)
        {
            Function = function;
        }
        public CamSegInclinedSine(CamSegInclinedSine segment)
            : base(segment)
        {
        }

        protected override ExtendedLinSinCos ComputeSegmentFunction()
        {
            // The assertion exists only in debug builds. Callers must keep EndPoint.X above
            // StartPoint.X, because the reciprocal below assumes a positive length.
            Debug.Assert(EndPoint.X - StartPoint.X > 0);

            FunctionDomain domain = new FunctionDomain(0, EndPoint.X - StartPoint.X);

            // dX holds the reciprocal of the segment length, not a difference.
            double dX = 1d / domain.Delta;
            double dY = EndPoint.Y - StartPoint.Y;

            // For start (0,1) and end (2,5), dX is 0.5 and dY is 4, giving {2, -4/(2π) ≈ -0.637,
            // 0, π, 0, 1}. The third and fifth entries are always 0, and the last is the start
            // height.
            double[] coefficients = new double[] {
                dY * dX, 
                -dY / (2 * Math.PI), 
                0, 
                (2 * Math.PI) * dX,
                0,
                StartPoint.Y
            };


            return new ExtendedLinSinCos(domain, coefficients);
        }

        #region properties
        /// <summary>
        /// Y returns false and V, A and J return true; the function is computed from the two Y
        /// values alone.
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

        public override string SegmentType
        {
            get { return SEGMENT_TYPE; }
        }
        public override CAMSegmentType Type
        {
            get { return CAMSegmentType.INCLINED_SINE; }
        }
        #endregion

        #region versions
        public override Version GetMinSoftmotionVersion()
        {
            return new Version(4, 18, 0, 0);
        }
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
        #endregion

        #region methods 
        public override object Clone()
        {
            CamSegInclinedSine clone = new CamSegInclinedSine(this);
            clone.AfterClone();
            return clone;
        }

        protected override string GetUnionLanguageModel(IConverterToIEC conv)
        {
            // Wraps the six coefficients as the inclinedSine parameters; GetTypeLanguageModel
            // supplies the matching INCLINED_SINE literal.
            return "(inclinedSine:= (parameters:= " + LanguageModelHelper.SinLinCosParametersLanguageModel(Function.Coefficients, conv) + "))";
        }

        protected override string GetTypeLanguageModel()
        {
            return "SMC_CAM_SEGMENT_TYPE.INCLINED_SINE";
        }
        #endregion
    }

}
