// Stand-in for the host IDE platform: the engine, third version (OEM customization).

namespace _3S.ElreVia.Core
{
    public interface IEngine3 : IEngine
    {
        IOEMCustomization OEMCustomization { get; }
    }
}
