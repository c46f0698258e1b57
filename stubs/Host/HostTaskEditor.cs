// Stand-in for the host IDE platform: the stock task editor, not rebuilt; it is only there as the type whose assembly holds the stock editor's icons (none here).
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{2C152AF4-CF03-4DDC-B186-5E7F18E3AD3D}")]
    public class HostTaskEditor
    {
    }
}
