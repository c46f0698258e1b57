// Stand-in for the host IDE platform: the Online command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{8ddbe3c7-2966-4ba9-a27b-7db46265241d}")]
    public class HostOnlineCategory : ICommandCategory
    {
        public string Text => "Online";

        public string Description => string.Empty;
    }
}
