// Stand-in for the host IDE platform: an online device, tenth version.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice10 : IOnlineDevice3
    {
    }
}
