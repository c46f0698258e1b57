// Stand-in for the host IDE platform: decides whether a navigator shows a node.
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.NavigatorControl
{
    public delegate bool NavigatorControlFilterCallback(INavigatorControl control, IMetaObjectStub mos, object data);
}
