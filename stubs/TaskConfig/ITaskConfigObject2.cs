// Stand-in for the host IDE platform: a task configuration that gives the target's task limits and checker.

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskConfigObject2 : ITaskConfigObject
    {

        ITargetTaskInfo7 GetITargetTaskInfo();
    }
}
