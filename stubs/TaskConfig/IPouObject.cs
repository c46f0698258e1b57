// Stand-in for the host IDE platform: a program call of a task.

namespace _3S.ElreVia.TaskConfig
{
    public interface IPouObject
    {
        string Name { get; }

        string Comment { get; set; }
    }
}
