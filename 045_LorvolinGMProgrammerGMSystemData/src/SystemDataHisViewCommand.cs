/*
 * Provides a menu or toolbar command that opens the system data history dialog. It is enabled only
 * while GMObjectsHelper reports an online device, and it is hidden in context menus. ExecuteBatch
 * first checks that the error file exists. If it does, it then checks that the device can be
 * connected before showing the dialog. If the file exists but no connection can be made, it
 * returns without a message.
 */
using System;
using _3S.ElreVia.Core.Commands;
using static _3S.ElreVia.Core.SystemInstances;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using _3S.ElreVia.Core.Components;

namespace Lorvolin.GMProgrammer.GMSystemData
{
    [TypeGuid("{AA14EF96-BA05-4F31-8BED-29CE3312A9B6}")]
    public class SystemDataHisViewCommand : IStandardCommand, ICommand
    {
        #region 成员
        public Guid Category
        {
            get
            {
                return new Guid("{8ddbe3c7-2966-4ba9-a27b-7db46265241d}");
            }
        }

        public string Name
        {
            get
            {
                return Resources.CommandName_SystemDataHistory;
            }
        }

        public string Description
        {
            get
            {
                return Resources.CommandName_SystemDataHistory;
            }
        }

        public string ToolTipText
        {
            get
            {
                return Resources.CommandName_SystemDataHistory;
            }
        }

        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return null;
            }
        }

        public System.Drawing.Icon LargeIcon
        {
            get
            {
                // Reuses SmallIcon, so both icons are null.
                return SmallIcon;
            }
        }

        public bool Enabled
        {
            get
            {
                // Evaluated on every query, so the enabled state follows the device's current
                // online status.
                return GMObjectsHelper.IsOnlineDevice();
            }
        }

        public string[] BatchCommand
        {
            get
            {
                return new string[0];
            }
        }
        #endregion

        #region 方法
        public void AddedToUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            // The file check runs before any connection attempt, so a missing file is reported
            // without touching the device.
            if(Helper.IsErrorFileExist())
            {
                if (OnlineCommunications.CanConnectDevice())
                {
                    SystemDataHisView objHistory = new SystemDataHisView();
                    // ShowDialog is modal and blocks until the history window closes.
                    objHistory.ShowDialog();
                }
            }
            else
            {
                // The path is appended directly to the resource text with no separator added.
                Engine.MessageService.Error(Resources.FileNotExist + Helper.FilePath);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            // Returns true for menus and toolbars, false for context menus.
            return !bContextMenu;
        }

        public void RemovedFromUI()
        {
        }
        #endregion
    }
}
