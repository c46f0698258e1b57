// Stand-in for the host IDE platform: the communication manager object of a third-party plug-in.

namespace _3S.ElreVia.CommunicationManager
{
    public interface ICommunicationManagerObject
    {
    }
}
