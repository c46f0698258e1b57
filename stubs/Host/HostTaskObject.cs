// Stand-in for the host IDE platform: a task: its kind, priority, interval or event, and program calls.
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{98a2708a-9b18-4f31-82ed-a1465b24fa2d}")]
    public class HostTaskObject : ITaskObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public string Name => MetaObject?.Name;

        public KindOfTask KindOf { get; set; }

        public string Priority { get; set; }

        public string Interval { get; set; }

        public string IntervalUnit { get; set; }

        public string ExternalEvent { get; set; }

        public string Event { get; set; } = string.Empty;

        public IWatchdog Watchdog { get; } = new HostWatchdog();

        public IPouObjectList POUs { get; } = new HostPouObjectList();

        public IPouObject CreatePOU(string stName)
        {
            return new HostTaskPou(stName);
        }
    }
}
