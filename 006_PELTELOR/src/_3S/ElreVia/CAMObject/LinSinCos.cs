using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// f(u) = c0*sin(u) + c1*cos(u) + c2*u + c3, the form ExtendedLinSinCos reduces its roots to.
    /// </summary>
    public class LinSinCos : BaseFunction
    {
        public LinSinCos(FunctionDomain domain, double sinFactor, double cosFactor, double linFactor, double offset)
            : base(domain, new[] { sinFactor, cosFactor, linFactor, offset })
        {}

        public override IFunction Derive()
        {
            // f'(u) = c0*cos(u) - c1*sin(u) + c2, a sinusoid plus a constant.
            return new LinSinCos(Domain, -Coefficients[1], Coefficients[0], 0, Coefficients[2]);
        }

        public override double Eval(double x)
        {
            return Coefficients[0] * Math.Sin(x) + Coefficients[1] * Math.Cos(x) + Coefficients[2] * x + Coefficients[3];
        }

        /// <summary>
        /// Without the linear term the roots are found in closed form: c0*sin(u) + c1*cos(u) is
        /// R*sin(u + phi). With it, the base class brackets them between the derivative's roots.
        /// </summary>
        public override double[] Roots()
        {
            if (Coefficients[2] != 0)
                return base.Roots();

            double r = Math.Sqrt(Coefficients[0] * Coefficients[0] + Coefficients[1] * Coefficients[1]);
            if (r == 0 || Math.Abs(Coefficients[3]) > r)
                return new double[0];

            double phi = Math.Atan2(Coefficients[1], Coefficients[0]);
            double s = Math.Asin(-Coefficients[3] / r);
            var roots = new List<double>();
            foreach (double u0 in new[] { s - phi, Math.PI - s - phi })
            {
                // Every 2*pi shift of a solution that lies in the domain is a root.
                for (double u = u0 + 2 * Math.PI * Math.Ceiling((Domain.X0 - u0) / (2 * Math.PI)); u <= Domain.X1; u += 2 * Math.PI)
                    roots.Add(u);
            }
            return roots.Distinct().OrderBy(u => u).ToArray();
        }
    }
}
