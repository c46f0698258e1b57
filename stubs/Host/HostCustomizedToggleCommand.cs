// Stand-in for the host IDE platform: a toggle command as its customisation shows and runs it.
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public class HostCustomizedToggleCommand : HostCustomizedCommandBase<ICustomizedToggleCommand, IToggleCommand>, IToggleCommand
    {
        public HostCustomizedToggleCommand(ICustomizedToggleCommand customized, IToggleCommand original) : base(customized, original)
        {
        }

        public bool Checked => customized.GetChecked(original);

        public bool RadioCheck => customized.GetRadioCheck(original);

        public string[] CreateBatchArguments()
        {
            return customized.CreateBatchArguments(false, original);
        }
    }
}
