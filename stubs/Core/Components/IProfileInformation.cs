// Stand-in for the host IDE platform: the profile the program runs with.

namespace _3S.ElreVia.Core.Components
{
    public interface IProfileInformation
    {
        Profile Profile { get; }

        string ProfileName { get; }
    }
}
