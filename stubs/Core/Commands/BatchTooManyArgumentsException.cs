// Stand-in for the host IDE platform: a batch command got more arguments than it takes.
using System;

namespace _3S.ElreVia.Core.Commands
{
    public class BatchTooManyArgumentsException : ArgumentException
    {
        public BatchTooManyArgumentsException(string[] batchCommand, int nActual, int nExpected)
            : base(string.Join(" ", batchCommand ?? new string[0]) + ": " + nActual + " arguments, at most " + nExpected + " expected.")
        {
        }
    }
}
