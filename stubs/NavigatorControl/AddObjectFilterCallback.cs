// Stand-in for the host IDE platform: decides whether the navigator offers an object factory for adding.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.NavigatorControl
{
    public delegate bool AddObjectFilterCallback(INavigatorControl control, IObjectFactory objectFactory, object data);
}
