// Stand-in for the host IDE platform: the name of a plug-in (one assembly of the program folder).

namespace _3S.ElreVia.Core.Components
{
    public class PlugInName
    {
        public PlugInName(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            return obj is PlugInName other && string.Equals(Name, other.Name, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name.ToLowerInvariant().GetHashCode();
        }
    }
}
