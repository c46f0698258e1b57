// Stand-in for the host IDE platform: Edit > Undo, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7B1B0C5E-3F0A-4C56-9E0B-1D2A3C4B5E01}")]
    public class HostEditUndoCommand : HostEditCommand
    {
        public override string Name => "Undo";
    }
}
