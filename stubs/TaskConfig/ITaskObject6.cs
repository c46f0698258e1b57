// Stand-in for the host IDE platform: a task that may run without program calls.

namespace _3S.ElreVia.TaskConfig
{
    public interface ITaskObject6 : ITaskObject
    {
        bool AllowEmpty { get; set; }
    }
}
