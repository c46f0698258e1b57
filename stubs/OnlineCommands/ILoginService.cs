// Stand-in for the host IDE platform: logs applications in to their devices and tells when a login has finished.

namespace _3S.ElreVia.OnlineCommands
{
    public interface ILoginService
    {
        event CompoundLoginFinishedHandler CompoundLoginFinished;
    }
}
