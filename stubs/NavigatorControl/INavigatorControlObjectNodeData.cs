// Stand-in for the host IDE platform: the data of an object node of a navigator.
using System;

namespace _3S.ElreVia.NavigatorControl
{
    public interface INavigatorControlObjectNodeData
    {
        int ProjectHandle { get; }
        Guid ObjectGuid { get; }
    }
}
