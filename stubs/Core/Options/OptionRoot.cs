// Stand-in for the host IDE platform: the root of an option tree.

namespace _3S.ElreVia.Core.Options
{
    public enum OptionRoot
    {
        User,
        Project,
        Machine,
        Empty,
        Object,
        USER = User,
        USER_PROJECT_OPTIONS,
        COMPILE_OPTIONS,
    }
}
