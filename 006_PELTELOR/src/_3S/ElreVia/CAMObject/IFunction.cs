namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// A real function limited to Domain. Roots and ExtremaLocations are meant to report only x
    /// values inside it.
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// Derivates a function.
        /// </summary>
        IFunction Derive();
        
        /// <summary>
        /// Evaluates a function.
        /// </summary>
        /// <param name="x"></param>
        double Eval(double x);

        /// <summary>
        /// Domain of validity
        /// </summary>
        FunctionDomain Domain
        {
            get;
        }

        /// <summary>
        /// Returns an array with all roots.
        /// </summary>
        double[] Roots();

        /// <summary>
        /// Returns an array with all local maxima and minima.
        /// </summary>
        double[] ExtremaLocations();

        /// <summary>
        /// Returns a precision for which (y &lt; eps_f) == 0.
        /// </summary>
        /// <param name="x">a x coordinate</param>
        double GetEpsF(double x);

        /// <summary>
        /// Returns an array of all function's coefficients.
        /// </summary>
        double[] Coefficients
        {
            get;
        }
    }
}
