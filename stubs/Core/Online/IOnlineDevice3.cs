// Stand-in for the host IDE platform: the online connection to a device, version 3.
using System.IO;

namespace _3S.ElreVia.Core.Online
{
    public interface IOnlineDevice3 : IOnlineDevice
    {
        void SharedConnect(object connectObject);

        void SharedDisconnect(object connectObject);

        IDirectoryFunctionService CreateDirFunctionService();

        IFileDownload CreateFileDownload(Stream stream, string stDestinationPath);

        void Connect();
        void Disconnect();
        object CreateFileUpload(Stream stream, string stRemoteFileName);
    }
}
