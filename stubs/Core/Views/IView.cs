// Stand-in for the host IDE platform: a view (a panel or a document) of the frame.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IView
    {
        Control Control { get; }

        Control[] Panes { get; }

        string Caption { get; }

        string Description { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        DockingPosition DefaultDockingPosition { get; }

        DockingPosition PossibleDockingPositions { get; }

        bool CanExecuteStandardCommand(Guid commandGuid);

        void ExecuteStandardCommand(Guid commandGuid);
    }
}
