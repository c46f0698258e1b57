// Stand-in for the host IDE platform: a box of a ladder network with its inputs and outputs.

namespace _3S.ElreVia.NWLObject
{
    public interface IBoxTreeBox : IBoxTree
    {
        IOperand Instance { get; }
        IBoxTree[] InputItemList { get; }
        IBoxOutputs Outputs { get; }
    }
}
