// Stand-in for the host IDE platform: the command category of the project's objects (Add Object), shown as the Project menu.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{3A1AB53E-67BA-4F84-A6CE-D78E79EFC4C6}")]
    public class HostObjectsCategory : ICommandCategory
    {
        public string Text => "Project";

        public string Description => string.Empty;
    }
}
