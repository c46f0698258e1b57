// Stand-in for the host IDE platform: what the version compatibility check does on load.
using System;

namespace _3S.ElreVia.VersionCompatibilityManager
{
    [Flags]
    public enum VersionUpdateFlags
    {
        None = 0,
        NoCheckVersionUpdate = 1
    }
}
