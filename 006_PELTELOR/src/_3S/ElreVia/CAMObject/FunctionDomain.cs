namespace _3S.ElreVia.CAMObject
{
    /// <summary>Domain of a mathematical function.</summary>    
    public struct FunctionDomain
    {
        /// <summary>Initializes a new instance of the FunctionDomain structure for any x in range[x0, x1].</summary>    
        public FunctionDomain(double x0, double x1)
        {
            // The order of the ends is not checked. If x0 > x1, Delta is negative and IsInside is
            // always false.
            X0 = x0;
            X1 = x1;
        }

        /// <summary>Min value of interval.</summary>    
        public double X0 { get; }

        /// <summary>Max value of interval.</summary>    
        public double X1 { get; }

        /// <summary>Size of interval.</summary>    
        public double Delta { get { return X1 - X0; } }

        /// <summary>Returns true if x is within the interval, false otherwise.</summary>    
        public bool IsInside(double x)
        {
            // Both ends are inclusive, so adjacent domains sharing an end both contain that point.
            return x >= X0 && x <= X1;
        }

        /// <summary>Returns a string that represents the interval.</summary>    
        public override string ToString()
        {
            // Formats with the current culture, so the decimal separator follows the user's
            // locale.
            return string.Format("{0} <= x <= {1}", X0, X1);
        }
    }
}
