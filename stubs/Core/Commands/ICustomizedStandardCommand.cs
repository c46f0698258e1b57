// Stand-in for the host IDE platform: a command that takes the place of a standard command.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedStandardCommand : ICustomizedCommand
    {
        Guid OriginalCommandGuid { get; }

        string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand);
    }
}
