// Stand-in for the host IDE platform: a section of an INI file.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.IniFiles
{
    public class IniSection
    {
        public IniSection(string stName)
        {
            Name = stName;
        }

        public string Name { get; }

        public List<IniSectionEntry> Entries { get; } = new List<IniSectionEntry>();

        public IniSectionEntry GetSectionEntry(string stKey)
        {
            return Entries.Find(e => string.Equals(e.Key, stKey, StringComparison.OrdinalIgnoreCase));
        }

        public string GetSectionName() => Name;
    }
}
