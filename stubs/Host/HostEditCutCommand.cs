// Stand-in for the host IDE platform: Edit > Cut, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{AF37C973-ED04-483F-9843-35070FB39470}")]
    public class HostEditCutCommand : HostEditCommand
    {
        public override string Name => "Cut";
    }
}
