// Stand-in for the host IDE platform: a dictionary of the host utilities.
using System.Collections.Generic;

namespace _3S.ElreVia.Utilities
{
    public class LDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
