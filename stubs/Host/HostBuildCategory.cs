// Stand-in for the host IDE platform: the Build command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{79CEEF68-0B64-4AC9-9387-9D5747EA8438}")]
    public class HostBuildCategory : ICommandCategory
    {
        public string Text => "Build";

        public string Description => string.Empty;
    }
}
