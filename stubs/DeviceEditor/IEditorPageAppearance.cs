// Stand-in for the host IDE platform: a device editor page that names itself for the appearance factories.

namespace _3S.ElreVia.DeviceEditor
{
    public interface IEditorPageAppearance
    {
        string PageIdentifier { get; }
    }
}
