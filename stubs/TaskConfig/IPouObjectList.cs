// Stand-in for the host IDE platform: the ordered program calls of a task.
using System.Collections.Generic;

namespace _3S.ElreVia.TaskConfig
{
    public interface IPouObjectList : IEnumerable<IPouObject>
    {
        int Count { get; }

        IPouObject this[int nIndex] { get; set; }

        void Add(IPouObject pou);

        void RemoveAt(int nIndex);
    }
}
