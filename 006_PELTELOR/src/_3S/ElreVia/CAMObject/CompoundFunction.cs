using System;
using System.Linq;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>Class encapsulating a composition of functions, interpreted as one function.</summary>    
    public class CompoundFunction<T> : IFunction
        where T : IFunction
    {
        /// <summary>
        /// Children are expected in ascending, adjacent domains. The overall domain runs from the
        /// first child's X0 to the last child's X1.
        /// </summary>
        private readonly IFunction[] _functions;
        private readonly double[] _coefficients;

        /// <summary>Initializes a new instance of the CompoundFunction class using the specified functions.</summary>    
        public CompoundFunction(IFunction[] functions)
        {
            _functions = functions;
            // Flattened in child order; for example, two Lin children give four values.
            _coefficients = _functions.SelectMany(f => f.Coefficients).ToArray();
        }

        /// <summary>Returns an array with all sub functions comprising the compound function.</summary>    
        public IFunction[] ChildFunctions { get { return _functions; } }

        /// <summary>Eg {1, 2} for a compound function consisting of 3 functions with domains 0&lt;=x&lt;=1, 1&lt;=x&lt;2 and 2&lt;=x&lt;=3.</summary>
        public double[] IntermediateDividers
        {
            get
            {
                // Right ends of all but the last child; with children on [0,1], [1,2] and [2,3]
                // this gives {1, 2}.
                return _functions.Take(_functions.Length - 1).Select(f => f.Domain).Select(d => d.X1).ToArray();
            }
        }

        public double[] Coefficients
        {
            get { return _coefficients; }
        }

        public double[][] GetChildCoefficients()
        {
            return _functions.Select(f => f.Coefficients).ToArray();
        }

        public IFunction Derive()
        {
            // Derives each child on its own domain. The result is a CompoundFunction<IFunction>
            // whatever T is.
            return new CompoundFunction<IFunction>(_functions.Select(f => f.Derive()).ToArray());
        }

        private IFunction GetFunctionAt(double x)
        {
            // Beyond the overall domain, x is served by the end child nearest to it, so Eval
            // extrapolates with that child.
            if (x > Domain.X1)
            {
                return _functions.Last();
            }

            if (x < Domain.X0)
            {
                return _functions.First();
            }

            // At a shared boundary the earlier child wins, because both domains include it. A gap
            // between children yields null.
            var dom = _functions.Where(f => f.Domain.IsInside(x));
            return dom == null ? null : dom.FirstOrDefault();
        }

        public double Eval(double x)
        {
            IFunction fun = GetFunctionAt(x);

            if (fun == null)
            {
                throw new ArgumentOutOfRangeException("Internal error: No function is defined at x.");
            }

            return fun.Eval(x);
        }

        public FunctionDomain Domain
        {
            get
            {
                return new FunctionDomain(_functions.First().Domain.X0,  _functions.Last().Domain.X1);
            }
        }

        public double[] Roots()
        {
            // The children's roots are concatenated; a root on a shared boundary can appear twice.
            return _functions.SelectMany(f => f.Roots()).ToArray();
        }

        public override string ToString()
        {
            return string.Join(",\n", _functions.Select(f => f.ToString()));
        }

        /// <summary>Returns true if obj is a CompoundFunction with subfunctions identical to those in this instance and in the same order.</summary>
        public override bool Equals(object obj)
        {
            // T must match, and the children are compared with their own Equals in order.
            CompoundFunction<T> cf = obj as CompoundFunction<T>;

            return cf != null && cf._functions.SequenceEqual(_functions);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public double[] ExtremaLocations()
        {
            // Shared boundaries appear once after Distinct; the result is not sorted.
            return this._functions.SelectMany(f => f.ExtremaLocations()).Distinct().ToArray();
        }

        public double GetEpsF(double x)
        {
            // Child selection follows the same rules as Eval.
            IFunction fun = GetFunctionAt(x);

            if (fun == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            return fun.GetEpsF(x);
        }
    }
}
