// Stand-in for the host IDE platform: gives the icon of a navigator node.
using System.Drawing;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.NavigatorControl
{
    public delegate Icon NavigatorIconCallback(INavigatorControl control, IMetaObjectStub mos, object data);
}
