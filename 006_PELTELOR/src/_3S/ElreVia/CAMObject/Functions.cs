using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Class containing SoftMotion related helper functions.
    /// </summary>
    public static class Functions
    {
        /// <summary>The default precision for floating points.</summary>        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static readonly double PRECISION = 1.0e-12;

        /// <summary>The maximum allowed number of iterations for the regula falsi algorithms.</summary>        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static readonly uint REGULA_FALSI_MAX_ITERATIONS = 64;

        /// <summary>The default value for epsilon x. See the theory concerning the regula falsi algorithms for information about eps_x and eps_f.</summary>        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static readonly double REGULA_FALSI_DEFAULT_EPS_X = 1.0e-15;

        /// <summary>The default value for epsilon f. See the theory concerning the regula falsi algorithms for information about eps_x and eps_f.</summary>        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static readonly double REGULA_FALSI_DEFAULT_EPS_F = 1.0e-20;

        /// <summary>Returns the minimum value of a function. If there are more than one minimum with the same value, only one value will be returned.</summary>    
        public static double Min(this IFunction fun)
        {
            // On a closed interval the extreme values lie at an end or at a stationary point, so
            // only those points are evaluated.
            return fun.ExtremaLocations().Select(x => fun.Eval(x)).Min();
        }

        /// <summary>Returns the maximum value of a function.</summary>    
        public static double Max(this IFunction fun)
        {
            // Uses the same candidate points as Min.
            return fun.ExtremaLocations().Select(x => fun.Eval(x)).Max();
        }

        /// <summary>
        /// Locates the zero in the interval [a,b] using the two-point regula falsi (false position) method.
        /// See the accompanying theory for information on how to obtain accurate values for epsFun and epsX.
        /// f(a) and f(b) are passed as arguments in order to make the method more efficient since these values probably already are computed.
        /// </summary>
        /// <param name="fun">Function for which the zero is to be found.</param>
        /// <param name="a">Lower bound.</param>
        /// <param name="b">Upper bound.</param>
        /// <param name="fa">Function value for x=a.</param>
        /// <param name="fb">Function value for x=b.</param>
        /// <param name="epsFun">Max error for function value, i.e. if |f(root)| &lt; epsFun: stop search.</param>
        /// <param name="epsX">Max error for x value, i.e. if (b-a) &lt; epsX: stop search.</param>
        /// <param name="uiMaxIterations">Max number of iterations.</param>
        public static double RegulaFalsi(IFunction fun, double a, double b, double fa, double fb, double epsFun, double epsX, uint uiMaxIterations)
        {
            // A sign change between a and b is required, but it is checked only in debug builds.
            Debug.Assert(fa * fb < 0);

            double x = a;
            // Starts above epsFun so that the loop condition holds on the first pass.
            double fx = epsFun + 1;
            // The bound is inclusive, so up to uiMaxIterations + 1 evaluations are made. The loop
            // stops when |f(x)| <= epsFun or when a and b agree to epsX relative.
            for (uint i = 0; (i <= uiMaxIterations) && (Math.Abs(fx) > epsFun) && !CloseRel(a, b, epsX); ++i)
            {
                // Secant through (a,fa) and (b,fb). For example, a=0, fa=-1, b=2, fb=1 gives x=1.
                x = a - fa * ((b - a) / (fb - fa));
                fx = fun.Eval(x);

                // Sign change between x and b: the old b becomes the retained end and x replaces
                // b.
                if (fx * fb < 0)
                {
                    a = b;
                    fa = fb;
                    b = x;
                    fb = fx;
                }
                else
                {
                    // Pegasus step: the retained end's value is scaled by fb/(fb+fx). This keeps
                    // the next secant from stalling at that end.
                    fa = fb / (fb + fx) * fa;
                    b = x;
                    fb = fx;
                }
            }
            // Reaching the iteration limit without either tolerance met throws instead of
            // returning x.
            if ((Math.Abs(fx) <= epsFun) || CloseRel(a, b, epsX))
            {
                return x;
            }
            throw new Exception("Maximum number of iterations exceeded");
        }


        /// <summary>Returns true if the difference between a and b is smaller than eps relative to the larger of a and b, false otherwise.</summary>
        public static bool CloseRel(double a, double b, double eps)
        {
            Debug.Assert(eps >= 0);

            // Relative to the larger magnitude. For example, 1e6 and 1e6+1e-10 with eps 1e-15
            // count as close (1e-10 <= 1e-9). Near zero almost nothing is close: 0 and 1e-30 are
            // not.
            return Math.Abs(a - b) <= eps * Math.Max(Math.Abs(a), Math.Abs(b));
        }

        /// <summary>Returns true if the difference between a and b is smaller than eps, false otherwise.</summary>
        public static bool Close(double a, double b, double eps)
        {
            Debug.Assert(eps >= 0);

            // Absolute comparison, independent of magnitude.
            return Math.Abs(a - b) <= eps;
        }

        /// <summary>
        /// Returns every x + k*step (k an integer) that lies in [x0, x1], in ascending order. step
        /// must be positive or the loop never ends.
        /// </summary>
        public static double[] CreateSeriesInRange(double x0, double x1, double x, double step)
        {
            List<double> seriesInRange = new List<double>();
            // Starting k is the smallest with x + k*step >= x0. For example, x0=1, x=0, step=0.3
            // gives k=4 and then 1.2, 1.5, 1.8 up to x1=2.
            int multiplier = (int) Math.Ceiling((x0 - x)/step);

            double next;
            // Each value is computed from x directly, not by adding steps, so rounding does not
            // accumulate.
            while ((next = x + multiplier++*step) <= x1)
            {
                seriesInRange.Add(next);
            }

            return seriesInRange.ToArray();
        }
    }
}
