// Stand-in for the host IDE platform: the program's command line: --switch, --option=value and subjects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Utilities
{
    public class CommandLine
    {
        private readonly Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> switches = new List<string>();
        private readonly List<string> subjects = new List<string>();

        public CommandLine()
            : this(Environment.GetCommandLineArgs().Skip(1).ToArray())
        {
        }

        public CommandLine(string[] args)
        {
            foreach (string arg in args)
            {
                if (arg.StartsWith("--"))
                {
                    string body = arg.Substring(2);
                    int equals = body.IndexOf('=');
                    if (equals < 0)
                    {
                        switches.Add(body);
                    }
                    else
                    {
                        options[body.Substring(0, equals)] = body.Substring(equals + 1).Trim('"');
                    }
                }
                else
                {
                    subjects.Add(arg);
                }
            }
        }

        public IEnumerable<string> Options => options.Keys;

        public IEnumerable<string> Switches => switches;

        public IEnumerable<string> Subjects => subjects;

        public bool ContainsSwitch(string name)
        {
            return switches.Any(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
        }

        public string GetOptionValue(string name)
        {
            return options.TryGetValue(name, out string value) ? value : null;
        }
    }
}
