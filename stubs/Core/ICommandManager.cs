// Stand-in for the host IDE platform: finds the commands by Guid.
using System;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager
    {
        ICommand GetCommand(Guid commandGuid);
    }
}
