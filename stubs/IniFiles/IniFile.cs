// Stand-in for the host IDE platform: an INI file read into sections.
using System.Collections.Generic;
using System.IO;

namespace _3S.ElreVia.IniFiles
{
    public class IniFile
    {
        public List<IniSection> Sections { get; } = new List<IniSection>();

        public void Load(string stPath)
        {
            Sections.Clear();
            IniSection current = null;
            foreach (string raw in File.ReadAllLines(stPath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new IniSection(line.Substring(1, line.Length - 2));
                    Sections.Add(current);
                }
                else if (current != null)
                {
                    int eq = line.IndexOf('=');
                    current.Entries.Add(eq < 0 ? new IniSectionEntry(line, string.Empty) : new IniSectionEntry(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
                }
            }
        }
    }
}
