// Stand-in for the host IDE platform: a device found on the network.

namespace _3S.ElreVia.Core.Online
{
    public interface ITargetDescription2
    {
        IDeviceAddress Address { get; }

        RuntimeEncryptionSupport Encryption { get; }
    }
}
