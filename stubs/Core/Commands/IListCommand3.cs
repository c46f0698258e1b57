// Stand-in for the host IDE platform: a list command, third version.
using System.Drawing;

namespace _3S.ElreVia.Core.Commands
{
    public interface IListCommand3 : IListCommand2
    {
        Icon[] SubcommandIcons { get; }
    }
}
