// Stand-in for the host IDE platform: the SoftMotion profile manager, holding the profile version set for the project.
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{36DF372E-2A19-48D3-A58D-158EC1FA9201}")]
    public class HostSoftMotionProfileMgr : ISoftMotionProfileMgr
    {
        public Version CurrentVersion { get; set; }
    }
}
