// Stand-in for the host IDE platform: which command has run and whether it was cancelled.
using System;

namespace _3S.ElreVia.Core
{
    public class CommandExecutedEventArgs : EventArgs
    {
        public CommandExecutedEventArgs(Guid commandGuid, bool bExecutionCancelled)
        {
            CommandGuid = commandGuid;
            ExcecutionCancelled = bExecutionCancelled;
        }

        public Guid CommandGuid { get; }

        public bool ExcecutionCancelled { get; }
    }
}
