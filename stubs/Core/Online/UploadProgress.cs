// Stand-in for the host IDE platform: the stage of a file upload.

namespace _3S.ElreVia.Core.Online
{
    public enum UploadProgress
    {
        Init,
        Transferring,
        Finalizing
    }
}
