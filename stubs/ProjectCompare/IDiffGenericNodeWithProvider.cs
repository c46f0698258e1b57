// Stand-in for the host IDE platform: a compare node that names the content provider that accepts changes of it.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericNodeWithProvider : IDiffGenericNode
    {
        IDiffGenericContentProviderBase Provider { get; }
    }
}
