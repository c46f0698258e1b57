// Stand-in for the host IDE platform: thrown when the user cancels an operation that needs no message.
using System;

namespace _3S.ElreVia.Core.Utilities
{
    public class SilentOperationCancelledException : Exception
    {
    }
}
