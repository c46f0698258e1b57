// Stand-in for the host IDE platform: the entries of a drop-down property; its standard object is the index of the chosen entry.
using System;
using System.Collections;

namespace _3S.ElreVia.PropertyView
{
    public class EnumPropertyWrapper
    {
        public EnumPropertyWrapper(string[] names)
        {
            Names = names;
        }

        public string[] Names { get; }

        public object StandardObject { get; set; }

        public object ConvertToStandardObject(ArrayList values)
        {
            return values.Count == 0 ? -1 : Array.IndexOf(Names, values[0]);
        }
    }
}
