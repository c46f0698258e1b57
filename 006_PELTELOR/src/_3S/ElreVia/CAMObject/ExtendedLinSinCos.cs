using System;
using System.Linq;

using _3S.ElreVia.CAMObject;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// f(x) = c0*x + c1*sin(c3*x + c4) + c2*cos(c3*x + c4) + c5, as in Eval; six coefficients are
    /// expected.
    /// </summary>
    public class ExtendedLinSinCos : BaseFunction
    {
        public ExtendedLinSinCos(FunctionDomain domain, double[] coefficients)
            : base(domain, coefficients)
        {}

        public override IFunction Derive()
        {
            // f'(x) = c0 + c1*c3*cos(u) - c2*c3*sin(u) with u = c3*x + c4. The linear term becomes
            // 0 and c0 becomes the constant.
            return new ExtendedLinSinCos(Domain, new[] { 0d, Coefficients[2] * -Coefficients[3], Coefficients[1] * Coefficients[3], Coefficients[3], Coefficients[4], Coefficients[0] });
        }

        public override double Eval(double x)
        {
            return Coefficients[0] * x + Coefficients[1] * Math.Sin(Coefficients[3] * x + Coefficients[4]) + Coefficients[2] * Math.Cos(Coefficients[3] * x + Coefficients[4]) + Coefficients[5];
        }

        public override double[] Roots()
        {
            // With c3 = 0 both sine and cosine are constant, so f is the line (c1*sin(c4) +
            // c2*cos(c4) + c5) + c0*x.
            if (Coefficients[3] == 0)
            {
                 return new Lin(Domain, (Coefficients[1] * Math.Sin(Coefficients[4]) + Coefficients[2] * Math.Cos(Coefficients[4]) + Coefficients[5]), Coefficients[0]).Roots();
            }

            // Use LinSinCos.Roots() to find the roots. We're solving
            // f(x) = A * x + B * Sin(C * x + D) + E * Cos(C * x + D) + F.
            // Must now make a variable change so that
            // f(x) = L * x + C * Sin(P * x + Q) + R * Cos(P * x + Q) + U 

            // Old variables into LinSinCos where A,B,C,D and f is our ExtendedLinSinCos function
            double A = Coefficients[1];         // B
            double B = Coefficients[2];         // E
            // c3 is nonzero here, so the division is defined.
            double C = Coefficients[0]/Coefficients[3]; // A/C
            double D = (-Coefficients[0] * Coefficients[4] / Coefficients[3] + Coefficients[5]);
            // F - A * D / C

            // Variable change, u = C * x + D
            // Solve for x to get x = (u - D) / C
            double umin = Coefficients[3] * Domain.X0 + Coefficients[4];
            double umax = Coefficients[3] * Domain.X1 + Coefficients[4];

            // The domain is mapped into u = c3*x + c4 and the roots are found in u.
            double[] roots = new LinSinCos(new FunctionDomain(umin, umax), A, B, C, D).Roots();

            // Maps each root back with x = (u - c4) / c3; for example, c3=2, c4=1, u=5 gives x=2.
            return roots.Select(r => (r - Coefficients[4]) / Coefficients[3]).ToArray();
        }
        public override bool Equals(object obj)
        {
            return base.Equals(obj) && obj is ExtendedLinSinCos;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Sine and cosine share one argument, so c3 and c4 are printed twice.
            return string.Format("f(x) = {0}*x + {1}*sin({2}*x + {3}) + {4}*cos({5}*x + {6}) + {7} : {8}", Coefficients[0], Coefficients[1], Coefficients[3], Coefficients[4], Coefficients[2], Coefficients[3], Coefficients[4], Coefficients[5], Domain);
        }
    }
}
