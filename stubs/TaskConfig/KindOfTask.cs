// Stand-in for the host IDE platform: how a task is started.

namespace _3S.ElreVia.TaskConfig
{
    public enum KindOfTask
    {
        Cyclic,
        Event,
        External,
        Freewheeling,
        Status,
        Interrupt,
        EtherCat,
        None,
    }
}
