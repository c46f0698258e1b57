// Stand-in for the host IDE platform: a key of the option tree that holds named values.
using System;

namespace _3S.ElreVia.Core.Options
{
    public interface IOptionKey
    {
        object this[string stValueName] { get; set; }
        bool HasValue(string stValueName, Type type);
        IOptionKey CreateSubKey(string stSubKeyName);
        IOptionKey OpenSubKey(string stSubKeyName);
        void DeleteValue(string stValueName);

        string[] ValueNames { get; }
    }
}
