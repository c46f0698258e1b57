// Stand-in for the host IDE platform: a batch command refused with its arguments.
using System;

namespace _3S.ElreVia.Core
{
    public class BatchExecutionException : Exception
    {
        public BatchExecutionException(string[] batchCommand, string stMessage)
            : base(stMessage)
        {
            BatchCommand = batchCommand;
        }

        public string[] BatchCommand { get; }
    }
}
