// Stand-in for the host IDE platform: the project compare's list comparison.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericListModificationAlgorithm
    {
    }
}
