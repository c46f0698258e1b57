// Stand-in for the host IDE platform: a list of the host utilities.
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    public class LList<T> : List<T>
    {
        public LList()
        {
        }

        public LList(IEnumerable<T> items)
            : base(items)
        {
        }
    }
}
