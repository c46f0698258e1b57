using System;
using System.Collections.Generic;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// The SoftMotion profiles installed with the program and the one the primary project uses.
    /// </summary>
    public interface ISoftMotionProfileMgr
    {
        Version CurrentVersion { get; set; }

        IList<Version> AvailableVersions { get; }

        void SetNewestVersion();

        SoftMotionProfile FindMatchingProfile(Version version);
    }
}
