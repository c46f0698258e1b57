// Stand-in for the host IDE platform: the ordered program calls of a task, held in a list.
using System.Collections.Generic;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    public class HostPouObjectList : List<IPouObject>, IPouObjectList
    {
    }
}
