// Stand-in for the host IDE platform: the output operands of a ladder box.

namespace _3S.ElreVia.NWLObject
{
    public interface IBoxOutputs
    {
        IOperand[] List { get; }
    }
}
