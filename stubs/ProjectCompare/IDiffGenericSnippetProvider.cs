// Stand-in for the host IDE platform: gives a snippet of a compare tree inside another provider's tree.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericSnippetProvider : IDiffGenericContentProviderBase
    {
        IDiffGenericContentProviderBase Parent { get; set; }

        IDiffGenericNode GetTree(IObject obj, IDiffGenericSnippetContext ctx);

        void Finish(IObject obj, bool commit);
    }
}
