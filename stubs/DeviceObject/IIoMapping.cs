// Stand-in for the host IDE platform: the I/O mapping of a channel parameter: its IEC address and the variables mapped to it.

namespace _3S.ElreVia.DeviceObject
{
    public interface IIoMapping
    {
        string IecAddress { get; }

        IVariableMappingCollection VariableMappings { get; }
    }
}
