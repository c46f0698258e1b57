// Stand-in for the host IDE platform: the File > New command of a visual tool.

namespace _3S.ElreVia.VisualToolsUtilities.Commands
{
    public abstract class FileNewCommand
    {
        public abstract string Name { get; }

        public abstract string Tooltip { get; }

        public abstract void Execute(MainFormBase form, object args);
    }
}
