// Stand-in for the host IDE platform: the Tools command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{740C030F-BB50-4D62-87B0-DD35A351ECEB}")]
    public class HostToolsCategory : ICommandCategory
    {
        public string Text => "Tools";

        public string Description => string.Empty;
    }
}
