// Stand-in for the host IDE platform: a task-local global variable list.

namespace _3S.ElreVia.GVLObject
{
    public interface ITasklocalGVLObject
    {
    }
}
