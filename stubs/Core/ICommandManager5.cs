// Stand-in for the host IDE platform: the command manager's categories and command names by Guid.
using System;
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager5 : ICommandManager3
    {
        ICommandCategory GetCategory(Guid categoryGuid);

        string GetCommandContextlessName(Guid commandGuid);
    }
}
