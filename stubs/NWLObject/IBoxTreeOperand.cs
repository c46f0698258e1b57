// Stand-in for the host IDE platform: an operand item of a ladder network.

namespace _3S.ElreVia.NWLObject
{
    public interface IBoxTreeOperand : IBoxTree
    {
        IOperand Operand { get; }
    }
}
