// Stand-in for the host IDE platform: checks task settings against the target's limits.

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskChecker2
    {
        bool CheckInterval(string stInterval, string stUnit, uint nMin, uint nMax, uint nCycleTimeModulo);
    }
}
