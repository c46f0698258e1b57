// Stand-in for the host IDE platform: a command of the menus and the batch interface.
using System;
using System.Drawing;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICommand
    {
        Guid Category { get; }

        string Name { get; }

        string Description { get; }

        string ToolTipText { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        bool Enabled { get; }

        string[] BatchCommand { get; }

        void AddedToUI();

        void RemovedFromUI();

        void ExecuteBatch(string[] arguments);

        bool IsVisible(bool bContextMenu);
    }
}
