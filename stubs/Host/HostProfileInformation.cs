// Stand-in for the host IDE platform: the active profile of the component manager.
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostProfileInformation : IProfileInformation
    {
        public Profile Profile => new Profile(ProfileName);

        public string ProfileName => ComponentManager.Singleton.ActiveProfileName;
    }
}
