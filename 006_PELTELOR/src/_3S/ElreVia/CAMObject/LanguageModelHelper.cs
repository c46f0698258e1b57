using System.Linq;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// IEC initialisers shared by the segment types' generated code.
    /// </summary>
    static class LanguageModelHelper
    {
        /// <summary>
        /// A segment end: (x:= .., y:= .., v:= .., a:= .., j:= ..).
        /// </summary>
        public static string CamSegmentPointLanguageModel(ICAMPoint point, IConverterToIEC conv)
        {
            return "(x:= " + conv.GetReal(point.X, TypeClass.LReal)
                + ", y:= " + conv.GetReal(point.Y, TypeClass.LReal)
                + ", v:= " + conv.GetReal(point.V, TypeClass.LReal)
                + ", a:= " + conv.GetReal(point.A, TypeClass.LReal)
                + ", j:= " + conv.GetReal(point.J, TypeClass.LReal) + ")";
        }

        /// <summary>
        /// The six coefficients of one ExtendedLinSinCos piece, in their order, as an array.
        /// </summary>
        public static string SinLinCosParametersLanguageModel(double[] coefficients, IConverterToIEC conv)
        {
            return "[" + string.Join(", ", coefficients.Select(c => conv.GetReal(c, TypeClass.LReal))) + "]";
        }
    }
}
