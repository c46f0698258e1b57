using System.Drawing;
using _3S.ElreVia.DeviceEditor;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// A page of the SoftMotion drive editor; it shows the drive's parameters again on ReadParams.
    /// </summary>
    public interface ISMEditorPage : IEditorPage, IEditorPageAppearance
    {
        Icon Icon { get; }

        void ReadParams();
    }
}
