// Stand-in for the host IDE platform: evaluates the cycle interval of a task.
using System;

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskChecker4
    {
        bool HasKnownInterval(ITaskObject task);

        bool EvaluateTaskInterval(ITaskObject task, out TimeSpan interval, out string stErrorMessage);
    }
}
