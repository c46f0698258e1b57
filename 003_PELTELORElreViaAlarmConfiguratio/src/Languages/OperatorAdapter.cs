namespace _3S.ElreVia.AlarmConfigurationEditors.Languages
{
    /// <summary>
    /// A comparison operator of IEC code as a bound of a range offers it: the operator and the
    /// text shown for it. Two adapters of one operator are equal.
    /// </summary>
    internal sealed class OperatorAdapter
    {
        internal static readonly OperatorAdapter Less = new OperatorAdapter("<");
        internal static readonly OperatorAdapter LessOrEqual = new OperatorAdapter("<=");

        internal OperatorAdapter(string stOperator)
        {
            Operator = stOperator;
        }

        internal string Operator { get; }

        public override bool Equals(object obj)
        {
            return obj is OperatorAdapter other && other.Operator == Operator;
        }

        public override int GetHashCode()
        {
            return Operator.GetHashCode();
        }

        public override string ToString()
        {
            return Operator;
        }
    }
}
