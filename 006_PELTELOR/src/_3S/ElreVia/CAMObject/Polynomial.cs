using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Diagnostics;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Coefficients[n] multiplies x^n. Create returns Lin for one or two coefficients, Parabola for
    /// three, and this class otherwise.
    /// </summary>
    public class Polynomial : BaseFunction
    {
        /// <summary>
        /// Creates a polynomial having the specified coefficients.
        /// </summary>
        /// <param name="domain">The domain of the polynomial.</param>
        /// <param name="coeffs">An array with the coefficients of the polynomial.. The number of coefficients should be greater or equal to 1.</param>
        /// <returns>The created polynomial.</returns>
        public static Polynomial Create(FunctionDomain domain, double[] coeffs)
        {
            // An empty array is caught only in debug builds.
            Debug.Assert(coeffs.Length != 0);

            if (coeffs.Length == 1)
            {
                // A single coefficient becomes a constant line with slope 0.
                return new Lin(domain, coeffs[0], 0);
            }
            if (coeffs.Length == 2)
            {
                return new Lin(domain, coeffs[0], coeffs[1]);
            }
            if (coeffs.Length == 3)
            {
                return new Parabola(domain, coeffs[0], coeffs[1], coeffs[2]);
            }

            // Four or more coefficients use the general class, whose Roots come from the base
            // bracketing search.
            return new Polynomial(domain, coeffs);
        }

        /// <summary>
        /// Constructor is protected on purpose. The static method <see cref="Polynomial.Create"/> should be used when creating an instance.
        /// </summary>
        protected Polynomial(FunctionDomain domain, double[] coeffs)
            : base(domain, coeffs)
        {
            // Degree is Length - 1, so this asserts a non-empty array.
            Debug.Assert(this.Degree >= 0);
        }

        /// <summary>The degree of the polynomial.</summary>
        public int Degree { get { return Coefficients.Length - 1; } }

        /// <summary>Returns a polynomial representing the derived version of this polynomial.</summary>
        /// <returns>A polynomial representing the derived version of this polynomial.</returns>
        public override IFunction Derive()
        {
            // Low degrees map to Lin or Parabola so their closed-form Roots are used.
            if (Degree == 1)
            {
                return new Lin(Domain, Coefficients[1], 0);
            }

            if (Degree == 2)
            {
                return new Lin(Domain, Coefficients[1], 2 * Coefficients[2]);
            }

            if (Degree == 3)
            {
                // For example, 1 + 2x + 3x^2 + 4x^3 becomes 2 + 6x + 12x^2.
                return new Parabola(Domain, Coefficients[1], 2 * Coefficients[2], 3 * Coefficients[3]);
            }

            double[] coeffs = new double[this.Degree];
            for (int i = 0; i < Degree; i++)
            {
                // Term i of the derivative is (i+1)*a(i+1); for example, a4 = 5 gives 20x^3.
                coeffs[i] = Coefficients[i + 1] * (i + 1);
            }
            
            // Reached only for degree 4 and up, so the result has degree 3 or more.
            return new Polynomial(Domain, coeffs);
        }

        /// <summary>Returns the value of this polynomial for the specified x.</summary>
        /// <param name="x">The x value.</param>
        /// <returns>The y value corresponding to <paramref name="x"/></returns>
        public override double Eval(double x)
        {
            double sum = 0;
            
            // Horner's scheme from the highest power. For example, 1 + 2x + 3x^2 at x=2 is (3*2 +
            // 2)*2 + 1 = 17.
            for (int n = this.Degree; n >= 0; n--)
            {
                sum = sum * x + Coefficients[n];
            }

            return sum;
        }

        /// <summary>
        /// Returns true if obj is a polynomial and has the same coefficients and domain.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>True if the objects are identical, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            return base.Equals(obj) && obj is Polynomial;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Returns the string representation of the coefficient. An extra space is inserted if the degree is not equal to the degree of this polynomial.</summary>
        private string CoefficientToString(double coefficient, int degree)
        {
            // The caller skips zero coefficients, so only + or - is produced.
            string signStr = coefficient > 0 ? "+" : "-";
            // The leading term has no space after its sign and the others do, which gives "-2x^2 +
            // 3x".
            string spaceStr = (degree == Degree) ? string.Empty : " ";
            // A magnitude of 1 is dropped except for the constant, as in "x^2 - 1". The invariant
            // culture always prints '.' as the decimal point.
            string coeffStr = ((Math.Abs(coefficient) != 1.0) || (degree == 0)) ? Math.Abs(coefficient).ToString(CultureInfo.InvariantCulture.NumberFormat) : string.Empty;
            return " " + signStr + spaceStr + coeffStr;
        }

        /// <summary>Returns the string representation of the degree, i.e. "x", "x^2", "x^3" etc, or an empty string if the degree is 0.</summary>
        private string DegreeToString(int degree)
        {
            if (degree == 0)
            {
                return string.Empty;
            }
            if (degree == 1)
            {
                return "x";
            }
            return string.Format("x^{0}", degree);
        }

        public override string ToString()
        {
            int nbrCoefficients = Coefficients.Length;
            // Only an initial capacity guess.
            StringBuilder builder = new StringBuilder(10 * nbrCoefficients);
            for (int degree = nbrCoefficients - 1; degree >= 0; degree--)
            {
                double coefficient = Coefficients[degree];
                // Zero terms are omitted, so an all-zero polynomial prints only " : " followed by
                // the domain.
                if (coefficient != 0.0)
                {
                    builder.Append(CoefficientToString(coefficient, degree));
                    builder.Append(DegreeToString(degree));
                }
            }
            // Trim removes the space that leads the first term.
            return string.Format("{0} : {1}", builder.ToString().Trim(), Domain);
        }
    }

    /// <summary>Specialized class for linear polynomials.</summary>
    public class Lin : Polynomial
    {
        /// <summary>
        /// f(x) = a0 + a1*x, so the constant comes first, then the slope.
        /// </summary>
        public Lin(FunctionDomain domain, double a0, double a1)
            : base(domain, new double[] { a0, a1 })
        {
        }

        public override IFunction Derive()
        {
            return new Lin(Domain, Coefficients[1], 0);
        }

        public override double Eval(double x)
        {
            return Coefficients[1] * x + Coefficients[0];
        }
        public override double[] Roots()
        {
            if (Coefficients[1] == 0) // f(x) = a0
            {
                if (Coefficients[0] == 0) // a0 = 0, i.e. f(x) = 0, i.e. each x is a root.
                {
                    // Every x is a root of the zero line, but only the two ends are reported.
                    return new[] { Domain.X0, Domain.X1 };
                }
                else
                {
                    return new double[] { };
                }
            }

            // f(x) = ax + b
            double root = -Coefficients[0] / Coefficients[1]; // -b/a
            // A root outside the domain is dropped; for example, 2 + 4x on [0,1] has root -0.5 and
            // returns nothing.
            return Domain.IsInside(root) ? new[] { root } : new double[] { };
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && obj is Lin;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>Specialized class for quadratic polynomials.</summary>
    public class Parabola : Polynomial
    {
        /// <summary>
        /// f(x) = a0 + a1*x + a2*x^2.
        /// </summary>
        public Parabola(FunctionDomain domain, double a0, double a1, double a2)
            : base(domain, new double[] { a0, a1, a2 })
        {
        }

        public override IFunction Derive()
        {
            return new Lin(Domain, Coefficients[1], 2 * Coefficients[2]);
        }

        public override double Eval(double x)
        {
            return Coefficients[2] * x * x + Coefficients[1] * x + Coefficients[0];
        }

        public override double[] Roots()
        {
            // Without the squared term the closed-form formula would divide by zero, so the line
            // solver is used.
            if (Coefficients[2] == 0) // f(x) = a0 + a1 x
            {
                return new Lin(Domain, Coefficients[0], Coefficients[1]).Roots();
            }

            double discriminant = Coefficients[1] * Coefficients[1] - 4 * Coefficients[2] * Coefficients[0];
            // A negative discriminant means no real roots. A zero discriminant gives the same root
            // twice when it lies in the domain.
            if (discriminant < 0) // no root
            {
                return new double[0];
            }

            // For example, x^2 - 3x + 2 has discriminant 1 and roots 2 and 1.
            double root1 = (-Coefficients[1] + Math.Sqrt(discriminant)) / (2 * Coefficients[2]);
            double root2 = (-Coefficients[1] - Math.Sqrt(discriminant)) / (2 * Coefficients[2]);

            bool inside1 = Domain.IsInside(root1);
            bool inside2 = Domain.IsInside(root2);

            if (inside1 && inside2)
            {
                // Sorted, because the sign of a2 decides which formula gives the smaller root.
                return new[]{root1, root2}.OrderBy(v => v).ToArray();
            }
            if (inside2)
            {
                return new[] { root2 };
            }
            if (inside1)
            {
                return new[] { root1 };
            }
            
            return new double[]{};
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj) && obj is Parabola;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
