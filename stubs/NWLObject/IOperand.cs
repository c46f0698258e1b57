// Stand-in for the host IDE platform: an operand of a ladder network.

namespace _3S.ElreVia.NWLObject
{
    public interface IOperand
    {
        string OperandExpr { get; set; }
    }
}
