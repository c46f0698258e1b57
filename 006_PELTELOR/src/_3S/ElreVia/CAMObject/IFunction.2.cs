using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Reflection;
using _3S.ElreVia.Core.Storage;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Polynomial piece of a cam table, defined over Domain with the given Coefficients.
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// The x component of the definition of the function
        /// </summary>
        FunctionDomain Domain { get; }
        /// <summary>
        /// The y component of the definition of the function
        /// </summary>
        double[] Coefficients { get; }

        /// <summary>
        /// the derivative of the interpolation polynomial
        /// </summary>
        IFunction Derive();

        /// <summary>
        /// Evaluates the polynomial at x.
        /// </summary>
        double Eval(double x);

        /// <summary>
        /// provides a weighting of the influence an error in x has on the evaluation of the cam table function
        /// </summary>
        double GetEpsF(double x);

        /// <summary>
        /// Returns the x values where the function is zero.
        /// </summary>
        double[] Roots();

        /// <summary>
        /// Returns the x values of local maxima and minima.
        /// </summary>
        double[] ExtremaLocations();
    }
}
