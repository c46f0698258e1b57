// Stand-in for the host IDE platform: the command manager, version 9: the customisation of a command.
using System;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager9 : ICommandManager5
    {
        ICustomizedCommand GetCustomizedCommand(Guid commandGuid);
    }
}
