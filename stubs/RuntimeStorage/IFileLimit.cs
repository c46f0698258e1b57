// Stand-in for the host IDE platform: a limit of the files a runtime storage keeps.

namespace _3S.ElreVia.RuntimeStorage
{
    public interface IFileLimit
    {
    }
}
