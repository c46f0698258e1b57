// Stand-in for the host IDE platform: the encrypted communication of an online device.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDeviceSecurity
    {
        bool TryEncryptedCommunication { get; set; }
    }
}
