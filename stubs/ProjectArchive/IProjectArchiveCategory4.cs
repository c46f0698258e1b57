// Stand-in for the host IDE platform: an archive category that can ask the user's attention for an item.

namespace _3S.ElreVia.ProjectArchive
{
    public interface IProjectArchiveCategory4 : IProjectArchiveCategory3
    {
        string GetRequiredUserAttention(string stItemId, bool bSelected, bool bSaveArchive);
    }
}
