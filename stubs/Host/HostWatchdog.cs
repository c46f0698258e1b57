// Stand-in for the host IDE platform: the watchdog settings of a task: off, with no time or sensitivity.
using _3S.ElreVia.TaskConfig;

namespace _3S.ElreVia.Host
{
    public class HostWatchdog : IWatchdog
    {
        public bool Enabled { get; set; }

        public string Time { get; set; } = string.Empty;

        public string TimeUnit { get; set; } = string.Empty;

        public string Sensitivity { get; set; } = string.Empty;
    }
}
