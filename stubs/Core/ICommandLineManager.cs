// Stand-in for the host IDE platform: the engine's view of the command line.
using System.Collections.Generic;

namespace _3S.ElreVia.Core
{
    public interface ICommandLineManager
    {
        List<string> CreateCommandLineInfoCache();

        string GetOption(string name);
    }
}
