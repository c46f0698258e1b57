// Stand-in for the host IDE platform: the items of a CFC implementation.
using System.Collections.Generic;

namespace _3S.ElreVia.CFCObject
{
    public interface ICFCItemCollection : IEnumerable<ICFCItem>
    {
        ICFCItem this[int nIndex] { get; }
        int IndexOf(long lItemId);
    }
}
