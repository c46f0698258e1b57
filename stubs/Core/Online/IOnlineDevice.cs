// Stand-in for the host IDE platform: the online connection to a device.

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice
    {
        bool IsConnected { get; }

        ITaggedServiceWriter CreateService(long lServiceGroup, int usCommand);

        IServiceReader ExecuteService(ITaggedServiceWriter writer);

        System.IAsyncResult BeginExecuteService(ITaggedServiceWriter writer, System.AsyncCallback callback, object state);

        IServiceReader EndExecuteService(System.IAsyncResult result);
    }
}
