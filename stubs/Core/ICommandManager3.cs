// Stand-in for the host IDE platform: runs commands by Guid and tells when one has run.
using System;

namespace _3S.ElreVia.Core
{
    public interface ICommandManager3 : ICommandManager2
    {
        event EventHandler<CommandExecutingEventArgs> CommandExecuting;

        event EventHandler<CommandExecutedEventArgs> CommandExecuted;
    }
}
