// Stand-in for the host IDE platform: a plug-in's customisation of a toggle command.
using System;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedToggleCommand : ICustomizedCommand
    {
        Guid OriginalCommandGuid { get; }

        bool GetChecked(IToggleCommand originalCommand);

        bool GetRadioCheck(IToggleCommand originalCommand);

        string[] CreateBatchArguments(bool bInvokedByContextMenu, IToggleCommand originalCommand);
    }
}
