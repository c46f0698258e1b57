// Stand-in for the host IDE platform: a navigator view that can expand its nodes.
using System;

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControl3 : INavigatorControl
    {
        void Expand(Guid objectGuid);
    }
}
