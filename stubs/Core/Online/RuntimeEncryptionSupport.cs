// Stand-in for the host IDE platform: whether a runtime supports encrypted communication.

namespace _3S.ElreVia.Core.Online
{
    public enum RuntimeEncryptionSupport
    {
        NotSupported,
        Supported,
        Required
    }
}
