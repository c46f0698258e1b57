// Stand-in for the host IDE platform: an engine that can run without windows on the console.

namespace _3S.ElreVia.Core
{
    public interface IEngine7 : IEngine2
    {
        void ReportConsoleReady();
    }
}
