using System;
using System.Collections.Generic;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// The library placeholders of one SoftMotion version, by placeholder name.
    /// </summary>
    public class SoftMotionProfile
    {
        public SoftMotionProfile(Version version)
        {
            Version = version;
        }

        public Version Version { get; }

        public IDictionary<string, SMProfileEntry> Entries { get; } = new Dictionary<string, SMProfileEntry>(StringComparer.InvariantCultureIgnoreCase);
    }
}
