// Stand-in for the host IDE platform: the compare snippet of the file limit of a storage object.
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.RuntimeStorage
{
    public interface IFileLimitDiffGenericSnippetContext : IDiffGenericSnippetContext
    {
        IFileLimit FileLimit { get; }
    }
}
