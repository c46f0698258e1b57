// Stand-in for the host IDE platform: a batch command that needs the user interface was run without one.
using System;

namespace _3S.ElreVia.Core.Commands
{
    public class BatchInteractiveException : InvalidOperationException
    {
        public BatchInteractiveException(string[] batchCommand)
            : base(string.Join(" ", batchCommand ?? new string[0]) + ": this command needs the user interface.")
        {
        }
    }
}
