// Stand-in for the host IDE platform: a named device editor page that may have an online mode.

namespace _3S.ElreVia.DeviceEditor
{
    public interface IEditorPageAppearance2 : IEditorPageAppearance
    {
    }
}
