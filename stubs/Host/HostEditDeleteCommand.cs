// Stand-in for the host IDE platform: Edit > Delete, carried out by the active view.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{81CF712F-3974-4433-9A54-167DFF2C94BB}")]
    public class HostEditDeleteCommand : HostEditCommand
    {
        public override string Name => "Delete";
    }
}
