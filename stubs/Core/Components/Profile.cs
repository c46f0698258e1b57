// Stand-in for the host IDE platform: an installed profile of the program.

namespace _3S.ElreVia.Core.Components
{
    public class Profile
    {
        public Profile(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
