// Stand-in for the host IDE platform: the option storage of users, projects and the machine.

namespace _3S.ElreVia.Core.Options
{
    public interface IOptionStorage
    {
        IOptionKey GetRootKey(OptionRoot root);

        void Save(OptionRoot root, System.IO.Stream stream);
    }
}
