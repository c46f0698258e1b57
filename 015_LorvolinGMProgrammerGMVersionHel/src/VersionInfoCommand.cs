using System;
using System.Drawing;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMVersionHelp.AP
{
    [TypeGuid("{FC84880E-F2E2-48B2-8A9A-D6CAB307A738}")]
    public class VersionInfoCommand : IStandardCommand
    {
        public Guid Category => GMProgrammerGuidDefine.CATEGORYHELP;

        public string Name => Resources.VersionInfo_CMD;

        public string Description => Resources.VersionInfo_CMD;

        public string ToolTipText => Name;

        public Icon SmallIcon => Resources.HelpSmall;

        public Icon LargeIcon => SmallIcon;

        public bool Enabled => true;

        public string[] BatchCommand => GMProgrammerDefine.COMMANDABOUTDIALOG;

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            // The command takes no arguments; ExecuteBatch ignores any given.
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            using (var dialog = new VersionInfoDialog())
            {
                // Modal and owned by the main window; the dialog is disposed when it closes.
                dialog.ShowDialog(SystemInstances.FrameForm);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // Shown in menus and context menus alike.
            return true;
        }
    }
}
