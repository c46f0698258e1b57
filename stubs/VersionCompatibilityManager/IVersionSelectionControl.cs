// Stand-in for the host IDE platform: a version selection control of the project environment.

namespace _3S.ElreVia.VersionCompatibilityManager
{
    public interface IVersionSelectionControl
    {
        void Initialize();

        void Save();

        bool NewVersionAvailable(bool bRecheck);
    }
}
