// Stand-in for the host IDE platform: Edit > Copy, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D52D5E39-7A8C-42AF-BF80-158ACCDAFC44}")]
    public class HostEditCopyCommand : HostEditCommand
    {
        public override string Name => "Copy";
    }
}
