// Stand-in for the host IDE platform: reports each system instance created at start.
using System;

namespace _3S.ElreVia.Core.Components
{
    public delegate void CreateSystemInstancesCallback(PlugInName plugIn, Guid typeGuid, int currentType, int totalTypes);
}
