// Stand-in for the host IDE platform: the task configuration of an application; its tasks are its sub-objects; no target task limits or checker are known.
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{ae1de277-a207-4a28-9efb-456c06bd52f3}")]
    public class HostTaskConfigObject : ITaskConfigObject2
    {
        public IMetaObject MetaObject { get; set; }

        public bool CanRename => true;

        public object Checker { get; } = new HostTaskChecker();

        public ITargetTaskInfo7 GetITargetTaskInfo()
        {
            return null;
        }
    }
}
