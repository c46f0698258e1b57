// Stand-in for the host IDE platform: the Smart Coding command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{F3D77C89-A55C-48C7-9170-F2E147943E7C}")]
    public class HostSmartCodingCategory : ICommandCategory
    {
        public string Text => "Smart Coding";

        public string Description => string.Empty;
    }
}
