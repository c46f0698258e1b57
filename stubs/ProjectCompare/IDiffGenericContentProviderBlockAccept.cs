// Stand-in for the host IDE platform: a content provider that also accepts whole blocks (nodes on one side only).
using System.Collections.Generic;

namespace _3S.ElreVia.ProjectCompare
{
    public interface IDiffGenericContentProviderBlockAccept
    {
        bool CanAcceptBlock(IDiffGenericNodePair selection);

        IEnumerable<KeyValuePair<IDiffGenericNodePair, bool>> AcceptBlock(IDiffGenericNodePair selection);
    }
}
