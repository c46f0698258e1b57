// Stand-in for the host IDE platform: what a snippet of a compare tree is made of.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericSnippetContext
    {
    }
}
