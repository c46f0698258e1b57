// Stand-in for the host IDE platform: a key and value of an INI file section.

namespace _3S.ElreVia.IniFiles
{
    public class IniSectionEntry
    {
        public IniSectionEntry(string stKey, string stValue)
        {
            Key = stKey;
            Value = stValue;
        }

        public string Key { get; }

        public string Value { get; }

        public string GetValue() => Value;
    }
}
