// Stand-in for the host IDE platform: a navigator control, seventh version.

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControl7 : INavigatorControl3
    {
        event AddObjectFilterCallback AddObjectFilterCallback;
    }
}
