// Stand-in for the host IDE platform: the File command category of the menus.
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{9AF7213C-A89C-4A4D-9B9E-87F9ADF9562E}")]
    public class HostFileCategory : ICommandCategory
    {
        public string Text => "File";

        public string Description => string.Empty;
    }
}
