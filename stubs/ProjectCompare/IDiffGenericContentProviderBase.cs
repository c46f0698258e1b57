// Stand-in for the host IDE platform: what gives a compare tree accepts single changes of it.

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericContentProviderBase
    {
        bool CanAcceptSingle(IDiffGenericNodePair selection);

        bool AcceptSingle(IDiffGenericNodePair selection);

        bool IsDirty();
    }
}
