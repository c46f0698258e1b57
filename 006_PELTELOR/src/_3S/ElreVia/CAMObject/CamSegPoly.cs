/*
 * Abstract base for the polynomial cam segments. It turns the array a subclass returns from
 * ComputeCoefficients into a Polynomial over [0, EndPoint.X - StartPoint.X] and writes that
 * polynomial into the IEC language model. Before each serialization it calls
 * ComputeCompatibilityParameters so subclasses can refresh their stored fields. For target
 * versions up to 4.17 it emits a complete segment record with xStart, xEnd, type and end-point
 * states instead of the base format.
 */
using System.Diagnostics;
using System;
using System.Text;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    [TypeGuid("{9f1aba6d-7ba5-49f6-972b-0961e355e5ad}")]
    [StorageVersion("4.17.0.0")]
    public abstract class CamSegPoly : CAMStandardSegment<Polynomial>
    {
        /// <summary>
        /// Must return coefficients in ascending powers of x measured from StartPoint.X;
        /// ComputeSegmentFunction passes them unchanged to Polynomial.Create.
        /// </summary>
        protected abstract double[] ComputeCoefficients();

        #region constructors
        protected CamSegPoly()
            : base()
        { }

        protected CamSegPoly(ICAMPoint cp0, ICAMPoint cp1)
            : base(cp0, cp1)
        { }

        protected CamSegPoly(CamSegPoly c)
            : base(c)
        {
            
        }
        #endregion

        public override void BeforeSerialize()
        {
            base.BeforeSerialize();
            // Runs after the base hook so that the stored compatibility fields match the current
            // points when they are written.
            ComputeCompatibilityParameters();
        }
        
        /// <summary>
        /// Empty by default; CAMSegLine, CAMSegPoly5 and CamSegPoly7 override it to fill their
        /// stored fields.
        /// </summary>
        protected virtual void ComputeCompatibilityParameters()
        {
         
        }

        #region function attributes computation
        protected override Polynomial ComputeSegmentFunction()
        {
            // Debug-only check; the length must be positive for the domain and for subclass
            // divisions by dX.
            Debug.Assert(EndPoint.X - StartPoint.X > 0);

            var domain = new FunctionDomain(0, EndPoint.X - StartPoint.X);
            double[] coefficients = ComputeCoefficients();

            return Polynomial.Create(domain, coefficients);
        }
        #endregion

        #region functions
        protected override string GetTypeLanguageModel()
        {
            return "SMC_CAM_SEGMENT_TYPE.POLY";
        }

        protected override string GetUnionLanguageModel(IConverterToIEC conv)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(poly:= (p:= (deg:= ");
            // The degree goes through the same LReal conversion as the coefficients, which follow
            // lowest power first.
            sb.Append(conv.GetReal(Function.Degree, TypeClass.LReal));
            sb.Append(", ad:= [");
            sb.Append(string.Join(", ", Function.Coefficients.Select(c => conv.GetReal(c, TypeClass.LReal))));
            sb.Append("])))");
            return sb.ToString();
        }

        public override string GetLanguageModel(Version version)
        {
            // The comparison includes 4.17 itself; newer versions use the base's format.
            if (version <= new Version(4, 17, 0, 0))
            {
                return GetLanguageModel_41700();
            }
            return base.GetLanguageModel(version);
        }

        private string GetLanguageModel_41700()
        {
            // This path builds its own single-line converter from APEnvironment because
            // GetLanguageModel(Version) receives none.
            IConverterToIEC conv = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, false, DisplayMode.SingleLine);
            StringBuilder sb = new StringBuilder();
            sb.Append("(xStart:= ");
            sb.Append(conv.GetReal(StartPoint.X, TypeClass.LReal));
            sb.Append(", xEnd:= ");
            sb.Append(conv.GetReal(EndPoint.X, TypeClass.LReal));
            sb.Append(", t:= SMC_CAM_SEGMENT_TYPE.POLY, u:= (poly:= (p:= (deg:= ");
            sb.Append(conv.GetReal(Function.Degree, TypeClass.LReal));
            sb.Append(", ad:= [");
            sb.Append(string.Join(", ", Function.Coefficients.Select(c => conv.GetReal(c, TypeClass.LReal))));
            // The left and right records take y, v, a and j directly from the point fields _cp0
            // and _cp1.
            sb.Append("]), left:= (y:= " + conv.GetReal(_cp0.Y, TypeClass.LReal) + ", v:= " +
                                            conv.GetReal(_cp0.V, TypeClass.LReal) + ", a:= " +
                                            conv.GetReal(_cp0.A, TypeClass.LReal) + ", j:= " +
                                            conv.GetReal(_cp0.J, TypeClass.LReal) + "), ");
            sb.Append("right:= (y:= " + conv.GetReal(_cp1.Y, TypeClass.LReal) +   ", v:= " +
                                            conv.GetReal(_cp1.V, TypeClass.LReal) + ", a:= " +
                                            conv.GetReal(_cp1.A, TypeClass.LReal) + ", j:= " +
                                            conv.GetReal(_cp1.J, TypeClass.LReal) + "))))");
            return sb.ToString();
        }
        #endregion

        #region versions
        public override Version GetMinSoftmotionVersion()
        {
            return new Version(0, 0, 0, 0);
        }
        #endregion
    }
}
