// Stand-in for the host IDE platform: a trace object; no controller records into it.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TraceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{80033902-E436-44EB-902C-86496369FB94}")]
    public class HostTraceObject : ITraceObject
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;
    }
}
