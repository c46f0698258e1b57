// Stand-in for the host IDE platform: a standard command as its customisation shows and runs it.
using _3S.ElreVia.Core.Commands;

namespace _3S.ElreVia.Host
{
    public class HostCustomizedCommand : HostCustomizedCommandBase<ICustomizedStandardCommand, IStandardCommand>, IStandardCommand2
    {
        public HostCustomizedCommand(ICustomizedStandardCommand customized, IStandardCommand original) : base(customized, original)
        {
        }

        public string[] CreateBatchArguments()
        {
            return CreateBatchArguments(false);
        }

        public string[] CreateBatchArguments(bool bInvokedByContextMenu)
        {
            return customized.CreateBatchArguments(bInvokedByContextMenu, original);
        }
    }
}
