// Stand-in for the host IDE platform: a batch command got fewer arguments than it takes.
using System;

namespace _3S.ElreVia.Core.Commands
{
    public class BatchTooFewArgumentsException : ArgumentException
    {
        public BatchTooFewArgumentsException(string[] batchCommand, int nActual, int nExpected)
            : base(string.Join(" ", batchCommand) + ": " + nActual + " arguments, at least " + nExpected + " expected.")
        {
        }
    }
}
