/*
 * Offers the firmware version up as a standard command, both in the menu and as the batch command
 * "gm versionup". Running it opens VersionUpMainDialog modally over the main frame. Before that, a
 * device must be connectable, or the user must select one.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// Connects to the controller, the project's device or else one the user selects, and opens
    /// the version up dialog for it. Nothing opens when no controller is connected.
    /// </summary>
    [TypeGuid("{C9FB245E-D182-44B1-B25E-D40E8805EE44}")]
    public class VersionUpCommand : IStandardCommand
    {
        public Guid Category => GMProgrammerGuidDefine.GMCATEGORY;

        /// <summary>
        /// Description and ToolTipText reuse this name.
        /// </summary>
        public string Name => GMCommon.Properties.Resources.Versionup_CMD;

        public string Description => Name;

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "gm", "versionup" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            // Returns no arguments; ExecuteBatch does not read the ones it is given.
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            // GetSelectOnlineDevice runs only when CanConnectDevice returns false; if it also
            // returns false, nothing opens.
            if (!OnlineCommunications.CanConnectDevice() && !OnlineCommunications.GetSelectOnlineDevice())
            {
                return;
            }

            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it.
            using (VersionUpMainDialog dialog = new VersionUpMainDialog())
            {
                dialog.ShowDialog(SystemInstances.FrameForm);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // Hidden in context menus and shown everywhere else.
            return !bContextMenu;
        }
    }
}
