// Stand-in for the host IDE platform: the list of recently opened projects.

namespace _3S.ElreVia.FileCommands
{
    public interface IPickListService
    {
        int Version { get; }

        int Count { get; }

        string GetPath(int nIndex);

        bool IsPinned(int nIndex);

        void SetPin(int nIndex, bool bPinned);

        void Remove(int nIndex);
    }
}
