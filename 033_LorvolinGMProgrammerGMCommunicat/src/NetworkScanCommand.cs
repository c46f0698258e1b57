/*
 * Runs a connection test against the device configured for the primary project. ExecuteBatch first
 * applies the gateway returned by GateWaySetting.GetGateway through
 * GMCommunicationSetting.CommunicationSetting, then reads back the gateway name, device address,
 * device ID and online device that it exposes into this command's fields. When all four are set,
 * it sends an echo request and reports the result: a mismatch dialog, a generic error, or a
 * success message followed by the set-active-path command. The command is enabled only while a
 * primary project exists and is hidden in context menus.
 */
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Online;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMCommunicationSetting
{
    /// <summary>
    /// 接続テスト処理
    /// </summary>
    [TypeGuidAttribute("301DE445-6715-4798-891B-109E8A6220D7")]
    public class NetworkScanCommand : IStandardCommand
    {
        #region properties

        /// <summary>
        /// 接続テストコマンドカテゴリ
        /// </summary>
        public Guid Category
        {
            get { return GMProgrammerGuidDefine.GUIDONLINECOMMANDCATEGORY; }
        }

        /// <summary>
        /// 接続テストコマンド名を取得
        /// </summary>
        public string Name
        {
            // Name, Description and ToolTipText all return the same resource string.
            get { return Resources.NETWORKSCAN_CMD; }
        }
        /// <summary>
        /// 接続テストコマンドの説明を取得
        /// </summary>
        public string Description
        {
            get { return Resources.NETWORKSCAN_CMD; }
        }
        /// <summary>
        /// 接続テストのツールチップを取得
        /// </summary>
        public string ToolTipText
        {
            get { return Resources.NETWORKSCAN_CMD; }
        }
        /// <summary>
        /// 接続テストのアイコンを取得
        /// </summary>
        public System.Drawing.Icon SmallIcon
        {
            // No icon is supplied, and LargeIcon reuses SmallIcon, so both are null.
            get { return null; }
        }
        /// <summary>
        /// 接続テストのアイコンを取得
        /// </summary>
        public System.Drawing.Icon LargeIcon
        {
            get { return this.SmallIcon; }
        }

        public string[] BatchCommand
        {
            // No batch command names are exposed; each read returns a new empty array.
            get { return new string[] { }; }
        }
        /// <summary>
        /// 実行可否を取得
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Without an open primary project there is no device to test, so the command is
                // disabled.
                if (SystemInstances.Engine.Projects.PrimaryProject == null)
                {
                    return false;
                }
                else return true;
            }
        }
        #endregion properties

        #region method

        /// <summary>
        ///コマンドの追加された際に呼ばれる
        /// </summary>
        public void AddedToUI()
        {

        }

        /// <summary>
        /// バッチ引数の生成
        /// </summary>
        /// <returns></returns>
        public string[] CreateBatchArguments()
        {
            // ExecuteBatch ignores its arguments, so an empty array is enough.
            return new string[] { };
        }
        /// <summary>
        /// These fields are overwritten on every ExecuteBatch call and keep the values from the
        /// latest run.
        /// </summary>
        string gatewayName = null;
        IDeviceIdentification deviceID = null;
        IDeviceAddress deviceAddress = null;
        IOnlineDevice3 onlineDevice = null;

        /// <summary>
        /// 接続テストコマンド実行処理
        /// </summary>
        /// <param name="arguments"></param>
        public void ExecuteBatch(string[] arguments)
        {
            //通信設定
            IGateway gateway = GateWaySetting.GetGateway();
            // The four values below are read from GMCommunicationSetting right after this call.
            GMCommunicationSetting.CommunicationSetting(gateway);
            gatewayName = GMCommunicationSetting.GatewayName;
            deviceAddress = GMCommunicationSetting.DeviceAddress;
            deviceID = GMCommunicationSetting.DeviceID;
            onlineDevice = GMCommunicationSetting.OnlineDevice;

            Exception exOut = null;
            _3S.ElreVia.Core.Online.TargetMismatchException2 otherException = null;
            // If any of the four values is null, the method returns without showing any message.
            if (onlineDevice != null && gatewayName != null && deviceAddress != null && deviceID != null)
            {
                // This is a direct cast, so an online device that does not implement
                // IOnlineDevice19 throws InvalidCastException.
                IOnlineDevice19 onlineDevice19 = (IOnlineDevice19)onlineDevice;

                //通信確認
                bool echoService = GMCommunicationSetting.ExecuteSendEchoService(onlineDevice19, out exOut);
                if (false == echoService)
                {
                    // Only a TargetMismatchException2 gets the detailed mismatch dialog. Any other
                    // exception, or a failed echo with no exception, falls through to the generic
                    // error message.
                    if ((exOut != null) && (((otherException = exOut as _3S.ElreVia.Core.Online.TargetMismatchException2) != null)))
                    {
                        //通信先のデバイス異常
                        GMDeviceMismatchMessage deviceMismatchMessage = new GMDeviceMismatchMessage();
                        deviceMismatchMessage.TargetMismatchMessageSetting(otherException);
                        // The dialog is shown modally over the main frame window.
                        deviceMismatchMessage.ShowDialog(SystemInstances.FrameForm);
                    }
                    else
                    {
                        //エラーメッセージ
                        SystemInstances.Engine.MessageService.Error(Resources.CommunicationSetErr);
                    }
                }
                else
                {

                    //成功メッセージ
                    SystemInstances.Engine.MessageService.Information(Resources.CommunicationSetSuccess);
                    //アクティブパスを設定する
                    IStandardCommand standardCommand = (IStandardCommand)SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDSETACTIVEPATHCOMMAND);
                    // The set-active-path command is looked up by its GUID and run with the
                    // arguments it builds itself.
                    standardCommand.ExecuteBatch(standardCommand.CreateBatchArguments());
                }
            }
        }

        /// <summary>
        /// コマンドの有効性の確認
        /// </summary>
        /// <param name="bContextMenu">コンテキストメニューかどうかの確認</param>
        public bool IsVisible(Boolean bContextMenu)
        {
            // The command is visible in normal menus and toolbars but hidden in context menus.
            return (!bContextMenu);
        }



        /// <summary>
        ///コマンドの削除された際に呼ばれる
        /// </summary>
        public void RemovedFromUI() { }

        #endregion method
    }
}
