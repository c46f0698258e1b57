// Stand-in for the host IDE platform: one change of the project structure.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostPSChange : IPSChange
    {
        public HostPSChange(PSChangeAction action, IPSNode affectedNode)
        {
            Action = action;
            AffectedNode = affectedNode;
        }

        public PSChangeAction Action { get; }

        public IPSNode AffectedNode { get; }
    }
}
