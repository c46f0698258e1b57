// Stand-in for the host IDE platform: a command customisation that shows and runs a command in place of the original.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedCommand
    {
        Guid GetCategory(ICommand originalCommand);

        string GetName(ICommand originalCommand);

        string GetDescription(ICommand originalCommand);

        string GetToolTipText(ICommand originalCommand);

        Icon GetSmallIcon(ICommand originalCommand);

        Icon GetLargeIcon(ICommand originalCommand);

        bool GetEnabled(ICommand originalCommand);

        string[] GetBatchCommand(ICommand originalCommand);

        bool IsVisible(bool bContextMenu, ICommand originalCommand);

        void AddedToUI(ICommand originalCommand);

        void RemovedFromUI(ICommand originalCommand);

        void ExecuteBatch(string[] arguments, ICommand originalCommand);
    }
}
