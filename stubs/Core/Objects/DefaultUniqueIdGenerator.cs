// Stand-in for the host IDE platform: the plain unique-id generator: the lowest id not used yet, stored as a comma-separated list.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace _3S.ElreVia.Core.Objects
{
    public class DefaultUniqueIdGenerator
    {
        private readonly SortedSet<long> used = new SortedSet<long>();

        public void Reset()
        {
            used.Clear();
        }

        public long GetNext(bool bMarkAsUsed)
        {
            long nId = 0;
            while (used.Contains(nId))
            {
                nId++;
            }
            if (bMarkAsUsed)
            {
                used.Add(nId);
            }
            return nId;
        }

        public void Use(long nId)
        {
            used.Add(nId);
        }

        public bool IsUsed(long nId)
        {
            return used.Contains(nId);
        }

        public void RestoreFromString(string st)
        {
            used.Clear();
            foreach (string stId in (st ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                used.Add(long.Parse(stId, CultureInfo.InvariantCulture));
            }
        }

        public string StoreToString()
        {
            return string.Join(",", used.Select(n => n.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
