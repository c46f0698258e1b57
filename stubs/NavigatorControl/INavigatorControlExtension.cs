// Stand-in for the host IDE platform: a plug-in that filters and relabels navigator nodes.

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControlExtension
    {
        NavigatorControlFilterCallback GetAdditionalFilterCallback(INavigatorControl control);

        NavigatorRenderingCallback GetAdditionalRenderingCallback(INavigatorControl control);
    }
}
