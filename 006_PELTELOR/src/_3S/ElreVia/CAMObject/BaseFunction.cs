using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Base class for functions, containing common functions. 
    /// </summary>
    public abstract class BaseFunction : IFunction
    {
        private readonly FunctionDomain _domain;
        private readonly Double[] _coefficients;

        public abstract IFunction Derive();

        public abstract Double Eval(Double x);

        protected BaseFunction(FunctionDomain domain, Double[] coefficients)
        {
            _domain = domain;
            // The array is kept as passed, not copied; Coefficients returns the same instance.
            _coefficients = coefficients;
        }

        /// <summary>
        /// Domain
        /// </summary>
        public FunctionDomain Domain { get { return _domain; } }

        /// <summary>
        /// Returns an array with all function's coefficients.
        /// </summary>
        public Double[] Coefficients { get { return _coefficients; } }

        /// <summary>
        /// Returns the roots of the function within its domain.
        /// </summary>
        public virtual Double[] Roots()
        {
            List<Double> values = new List<Double>();

            // Split points are the derivative's roots plus the right end. Between consecutive
            // points the function is monotonic, so each piece holds at most one sign change.
            Double[] origin = Derive().Roots()
                .Concat(new[] {Domain.X1})
                .Distinct().OrderBy(d => d).ToArray();
            Double x0 = Domain.X0;
            Double y0 = Eval(x0);
            Double epsF0 = GetEpsF(x0);

            for (Int32 i = 0; i < origin.Length; ++i)
            {
                Double x1 = origin[i];
                Double y1 = Eval(x1);
                Double epsF1 = GetEpsF(x1);

                // A piece's left point counts as a root when |f| there is below that point's
                // tolerance.
                if (Math.Abs(y0) < epsF0)
                {
                    values.Add(x0);
                }
                else if (!Functions.CloseRel(x0, x1, Functions.REGULA_FALSI_DEFAULT_EPS_X) && Math.Abs(y1) > epsF1 &&
                    Math.Sign(y0) * Math.Sign(y1) < 0)
                {
                    values.Add(Functions.RegulaFalsi(this, x0, x1, y0, y1, epsF0, Functions.REGULA_FALSI_DEFAULT_EPS_X, Functions.REGULA_FALSI_MAX_ITERATIONS));
                }

                // The right end becomes the next piece's left end, reusing its value and
                // tolerance.
                x0 = x1;
                y0 = y1;
                epsF0 = epsF1;
            }

            // The last point is the right end of the domain and is never a left point above.
            if (Math.Abs(y0) < epsF0 && (values.Count == 0 || values[values.Count - 1] != x0))
            {
                values.Add(x0);
            }

            return values.ToArray();
        }

        /// <summary>Returns true if obj is a BaseFunction and has the same coefficients, false otherwise.</summary>
        public override bool Equals(object obj)
        {
            BaseFunction fun = obj as BaseFunction;

            if (fun != null)
            {
                if (fun.Domain.Equals(Domain))
                {
                    // Domains must match exactly. Coefficients are compared pairwise within
                    // PRECISION in absolute terms.
                    return fun._coefficients.Zip(_coefficients, (a, b) => Functions.Close(a, b, Functions.PRECISION)).Aggregate(true, (a, b) => a & b);
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public Double[] ExtremaLocations()
        {
            // Candidates are the stationary points and both ends, sorted, with exact duplicates
            // removed.
            return Derive().Roots()
                .Concat(new[] {Domain.X0, Domain.X1})
                .Distinct().OrderBy(d => d).ToArray();
        }

        public virtual Double GetEpsF(Double x)
        {
            // A fixed tolerance for any x; subclasses can override it.
            return Functions.REGULA_FALSI_DEFAULT_EPS_F;
        }
    }
}
