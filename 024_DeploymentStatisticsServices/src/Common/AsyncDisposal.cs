namespace Deployment.Common;

internal static class AsyncDisposal
{
    extension(ValueTask)
    {
        // default(ValueTask) is already completed, so returning it allocates nothing.
        public static ValueTask CompletedTask => default;
    }
}
