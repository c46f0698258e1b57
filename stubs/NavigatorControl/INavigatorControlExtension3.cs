// Stand-in for the host IDE platform: a navigator plug-in that may also draw the project node and add icons.

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControlExtension3 : INavigatorControlExtension
    {
        NavigatorProjectRenderingCallback GetProjectRenderingCallback(INavigatorControl control);

        NavigatorIconCallback GetAdditionalIconCallback(INavigatorControl control);
    }
}
