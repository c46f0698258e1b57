// Stand-in for the host IDE platform: Edit > Delete, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E03}")]
    public class HostEditDeleteCommand : HostEditCommand
    {
        public override string Name => "Delete";
    }
}
