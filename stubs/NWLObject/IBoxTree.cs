// Stand-in for the host IDE platform: an item of a ladder network (box or operand).

namespace _3S.ElreVia.NWLObject
{
    public interface IBoxTree
    {
        bool IsOperand();
    }
}
