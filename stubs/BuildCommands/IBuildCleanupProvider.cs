// Stand-in for the host IDE platform: a plug-in that cleans up build output.

namespace _3S.ElreVia.BuildCommands
{
    public interface IBuildCleanupProvider
    {
    }
}
