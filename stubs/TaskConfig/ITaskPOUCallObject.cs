// Stand-in for the host IDE platform: a program call object under a task.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskPOUCallObject : IObject
    {
    }
}
