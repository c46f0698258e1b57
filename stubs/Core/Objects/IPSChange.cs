// Stand-in for the host IDE platform: one change of a project-structure transaction.

namespace _3S.ElreVia.Core.Objects
{
    public interface IPSChange
    {
        PSChangeAction Action { get; }

        IPSNode AffectedNode { get; }
    }
}
