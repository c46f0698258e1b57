// Stand-in for the host IDE platform: the version compatibility manager, fourth version.

namespace _3S.ElreVia.VersionCompatibilityManager
{
    public interface IVersionCompatibilityManager4
    {
        void SetVersionUpdateFlags(VersionUpdateFlags flags);
    }
}
