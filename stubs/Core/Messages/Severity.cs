// Stand-in for the host IDE platform: how serious a message is.

namespace _3S.ElreVia.Core.Messages
{
    public enum Severity
    {
        Text,
        Information,
        Warning,
        Error,
        FatalError,
    }
}
