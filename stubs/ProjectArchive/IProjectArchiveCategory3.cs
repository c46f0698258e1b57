// Stand-in for the host IDE platform: an archive category that decides on the selection of each item.

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveCategory3 : IProjectArchiveCategory
    {
        bool IsArchiveItemSelectedByDefault(string stItemId, bool bSaveArchive);

        bool HandleArchiveItemSelectionChanging(string stItemId, bool bSelected, bool bSaveArchive);

        void HandleArchiveItemSelectionChanged(string stItemId, bool bSelected, bool bSaveArchive);
    }
}
