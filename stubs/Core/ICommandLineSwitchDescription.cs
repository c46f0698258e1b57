// Stand-in for the host IDE platform: a command-line switch (--name) the engine accepts.

namespace _3S.ElreVia.Core
{
    public interface ICommandLineSwitchDescription : ICommandLineDescription
    {
    }
}
