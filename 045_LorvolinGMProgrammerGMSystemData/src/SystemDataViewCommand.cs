/*
 * Provides a standard UI command that opens the system data dialog. The command is enabled only
 * while GMObjectsHelper reports an online device. Running it first checks a file through Helper
 * and then the device connection; if the file check fails, it reports the file path instead.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using static _3S.ElreVia.Core.SystemInstances;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMSystemData
{
    [TypeGuid("{E7E7445F-ED20-4F72-B0BA-8D1163DD03C0}")]
    public class SystemDataViewCommand : IStandardCommand
    {
        public Guid Category => new Guid("{8ddbe3c7-2966-4ba9-a27b-7db46265241d}");

        public string Name => Resources.CommandName_Status;

        public string Description => Resources.CommandName_Status;

        public string ToolTipText => Resources.CommandName_Status;

        public Icon SmallIcon => null;

        public Icon LargeIcon => SmallIcon;

        /// <summary>
        /// This is evaluated on every read, so the command's availability follows the device's
        /// current online state.
        /// </summary>
        public bool Enabled => GMObjectsHelper.IsOnlineDevice();

        public string[] BatchCommand => new string[0];

        public void AddedToUI()
        {
        }
        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            // If the file check fails, the error text has Helper.FilePath appended to it. If the
            // device cannot connect, nothing is shown.
            if (Helper.IsErrorFileExist())
            {
                if (OnlineCommunications.CanConnectDevice())
                {
                    new SystemDataView().ShowDialog();
                }
            }
            else
            {
                Engine.MessageService.Error(Resources.FileNotExist + Helper.FilePath);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // The command is hidden in context menus and shown everywhere else.
            return !bContextMenu;
        }

        public void RemovedFromUI()
        {
        }
    }
}
