// Stand-in for the host IDE platform: which command is about to run.
using System;

namespace _3S.ElreVia.Core
{
    public class CommandExecutingEventArgs : EventArgs
    {
        public CommandExecutingEventArgs(Guid commandGuid)
        {
            CommandGuid = commandGuid;
        }

        public Guid CommandGuid { get; }
    }
}
