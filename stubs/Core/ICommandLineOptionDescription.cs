// Stand-in for the host IDE platform: a command-line option (--name=value) the engine accepts.

namespace _3S.ElreVia.Core
{
    public interface ICommandLineOptionDescription : ICommandLineDescription
    {
        string DefaultValue { get; }

        void Check(string value);
    }
}
