// Stand-in for the host IDE platform: an entry of a device's file system.

namespace _3S.ElreVia.Core.Online
{
    public interface IDirInfo
    {
        string Name { get; }

        bool IsDirectory { get; }
    }
}
