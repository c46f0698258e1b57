// Stand-in for the host IDE platform: a switch or option that the engine's command-line parser accepts.

namespace _3S.ElreVia.Core
{
    public interface ICommandLineDescription
    {
        bool Unique { get; }

        string CmdName { get; }

        string CmdDescription { get; }

        bool Mandatory { get; }

        string AliasFor { get; }
    }
}
