// Stand-in for the host IDE platform: checks the command line against the engine's and the program's switches and options.
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Host
{
    public class HostCommandLineManager : ICommandLineManager
    {
        private static readonly string[] EngineSwitches = { "noShadowCopy", "autoSaveCrashReport", "textPrompts" };
        private static readonly string[] EngineOptions = { "runscript", "executecommand", "project" };
        private readonly List<ICommandLineDescription> descriptions = new List<ICommandLineDescription>();
        private readonly CommandLine commandLine;

        public HostCommandLineManager(CommandLine commandLine)
        {
            this.commandLine = commandLine;
        }

        public void Register(IEnumerable<ICommandLineDescription> newDescriptions)
        {
            descriptions.AddRange(newDescriptions);
        }

        public List<string> CreateCommandLineInfoCache()
        {
            var errors = new List<string>();
            var switches = EngineSwitches.Concat(descriptions.OfType<ICommandLineSwitchDescription>().Select(d => d.CmdName)).ToList();
            var options = EngineOptions.Concat(descriptions.OfType<ICommandLineOptionDescription>().Select(d => d.CmdName)).ToList();
            foreach (string name in commandLine.Switches.Where(s => !switches.Any(k => string.Equals(k, s, System.StringComparison.OrdinalIgnoreCase))))
            {
                errors.Add("Unknown command-line switch: --" + name);
            }
            foreach (string name in commandLine.Options.Where(o => !options.Any(k => string.Equals(k, o, System.StringComparison.OrdinalIgnoreCase))))
            {
                errors.Add("Unknown command-line option: --" + name);
            }
            foreach (ICommandLineOptionDescription option in descriptions.OfType<ICommandLineOptionDescription>())
            {
                string value = commandLine.GetOptionValue(option.CmdName);
                if (value != null)
                {
                    option.Check(value);
                }
            }
            return errors;
        }

        public string GetOption(string name)
        {
            return commandLine.GetOptionValue(name);
        }
    }
}
