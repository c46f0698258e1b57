// Stand-in for the host IDE platform: kinds of input message an editor control is posted.

namespace _3S.ElreVia.Core.Controls
{
    public enum MessageType
    {
        MouseDown,
        MouseUp,
        MouseMove
    }
}
