// Stand-in for the host IDE platform: a task of the task configuration.
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskObject : IObject
    {
        string Name { get; }
        KindOfTask KindOf { get; set; }
        string Priority { get; set; }
        string Interval { get; set; }
        string IntervalUnit { get; set; }
        string ExternalEvent { get; set; }
        string Event { get; set; }
        IWatchdog Watchdog { get; }
        IPouObjectList POUs { get; }
        IPouObject CreatePOU(string stName);
    }
}
