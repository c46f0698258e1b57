// Stand-in for the host IDE platform: a source (folder) of the device repository.

namespace _3S.ElreVia.DeviceObject
{
    public interface IRepositorySource
    {
        bool Internal { get; }

        string LocationUrl { get; }
    }
}
