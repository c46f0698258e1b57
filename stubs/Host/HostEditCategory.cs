// Stand-in for the host IDE platform: the Edit command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{5D0C7E1A-9B24-4F6E-8A31-C2E7D4B9A160}")]
    public class HostEditCategory : ICommandCategory
    {
        public string Text => "Edit";

        public string Description => string.Empty;
    }
}
