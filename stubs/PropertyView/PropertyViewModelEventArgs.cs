// Stand-in for the host IDE platform: the properties the user changed and their new values (text, or the index of the chosen entry of a drop-down list).
using System;

namespace _3S.ElreVia.PropertyView
{
    public class PropertyViewModelEventArgs : EventArgs
    {
        public PropertyViewModelEventArgs(IPropertyViewNode[] nodes, object[] values)
        {
            Nodes = nodes;
            Values = values;
        }

        public IPropertyViewNode[] Nodes { get; }

        public object[] Values { get; }
    }
}
