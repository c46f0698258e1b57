// Stand-in for the host IDE platform: the task limits a target device allows.

namespace _3S.ElreVia.TaskConfig
{
    public interface ITargetTaskInfo7
    {
        uint WatchDogTimeMax { get; }

        uint MaxWatchDogSensitivity { get; }

        uint CycleTimeModulo { get; }
    }
}
