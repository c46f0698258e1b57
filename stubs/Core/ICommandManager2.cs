// Stand-in for the host IDE platform: runs commands by Guid.
using System;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager2 : ICommandManager
    {
        void ExecuteCommand(Guid commandGuid, string[] arguments);

        void ExecuteStandardCommand(Guid commandGuid, bool bInvokedByContextMenu);

        void ExecuteListCommand(Guid listCommandGuid, int nIndex, bool bInvokedByContextMenu);
    }
}
