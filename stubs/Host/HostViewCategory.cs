// Stand-in for the host IDE platform: the View command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{CE53C265-08C9-4B41-9D2F-39E5C390CE4D}")]
    public class HostViewCategory : ICommandCategory
    {
        public string Text => "View";

        public string Description => string.Empty;
    }
}
