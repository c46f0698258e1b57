// Stand-in for the host IDE platform: the SoftMotion profile (library version) setting of a project.
using System;

namespace _3S.ElreVia.SoftMotion
{
    public interface ISoftMotionProfileMgr
    {
        Version CurrentVersion { get; set; }
    }
}
