// Stand-in for the host IDE platform: progress of the licence checks at start.
using System;

namespace _3S.ElreVia.Core.Components
{
    public class LicenseProgressEventArgs : EventArgs
    {
        public LicenseProgressEventArgs(string componentName, int completedJobs, int totalJobs)
        {
            ComponentName = componentName;
            CompletedJobs = completedJobs;
            TotalJobs = totalJobs;
        }

        public string ComponentName { get; }

        public int CompletedJobs { get; }

        public int TotalJobs { get; }
    }
}
