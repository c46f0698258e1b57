// Stand-in for the host IDE platform: an engine initialised with the program's own command-line switches and options.
using System.Collections.Generic;

namespace _3S.ElreVia.Core
{
    public interface IEngine9 : IEngine7
    {
        ICommandLineManager CommandLineManager { get; }

        void Initialize(List<ICommandLineSwitchDescription> switchDescriptions, List<ICommandLineOptionDescription> optionDescriptions, List<string> subjectDescriptions);
    }
}
