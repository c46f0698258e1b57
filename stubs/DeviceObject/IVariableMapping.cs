// Stand-in for the host IDE platform: one variable mapped to a channel: an existing variable, or one the channel creates.

namespace _3S.ElreVia.DeviceObject
{
    public interface IVariableMapping
    {
        bool CreateVariable { get; }

        string Variable { get; }
    }
}
