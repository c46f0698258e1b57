// Stand-in for the host IDE platform: runs commands by Guid.
using System;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager2 : ICommandManager
    {
        void ExecuteCommand(Guid commandGuid, string[] arguments);
    }
}
