// Stand-in for the host IDE platform: sets the text and colours of a project node of a navigator.
using System.Drawing;

namespace _3S.ElreVia.NavigatorControl
{
    public delegate void NavigatorProjectRenderingCallback(INavigatorControl control, int nProjectHandle, ref string stText, ref Color foreColor, ref Color backColor);
}
