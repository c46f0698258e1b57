// Stand-in for the host IDE platform: Edit > Paste, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{962F7DA9-D65B-43D9-909A-4E7C748C4A3A}")]
    public class HostEditPasteCommand : HostEditCommand
    {
        public override string Name => "Paste";
    }
}
