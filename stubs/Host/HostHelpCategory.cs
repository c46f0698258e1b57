// Stand-in for the host IDE platform: the Help command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{ab91ad5b-a221-457b-b0a7-04dec62342cb}")]
    public class HostHelpCategory : ICommandCategory
    {
        public string Text => "Help";

        public string Description => string.Empty;
    }
}
