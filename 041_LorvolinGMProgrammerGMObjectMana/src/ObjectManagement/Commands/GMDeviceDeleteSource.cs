/*
 * Provides an online command that, after a yes/no confirmation, deletes one fixed archive file on
 * the connected controller. It is offered only in the navigator's context menu on a single
 * selected device node. DeleteDownloadSourceFile finds the top-level device of the active
 * application through GetDeviceObject and GetOnlineDevice, then opens a shared connection. It
 * starts an asynchronous delete of the path and closes the connection again.
 * CallbackDeleteRuntimeSync ends the delete through the DirServiceStateInformation passed as
 * state.
 */
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using Lorvolin.GMProgrammer.GMCommon;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using _3S.ElreVia.Core.Online;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMProgrammer.GMObjectManagement.ObjectManagement.Commands
{
    /// <summary>
    /// ソースコード削除を行うためのコマンドクラス
    /// </summary>
    [TypeGuid("{703CAC67-DFBB-4345-A3F5-4305A1F68775}")]
    public class GMDeviceDeleteSource : IStandardCommand
    {
        /// <summary>
        /// ソースコード削除のカテゴリ
        /// </summary>
        public Guid Category => GMProgrammerGuidDefine.CATEGORYONLINE;

        /// <summary>
        /// コマンド名
        /// </summary>
        public string Name => Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COMMAND_NAME_DELETE_SOURCE_CODE;

        /// <summary>
        /// コマンド説明
        /// </summary>
        public string Description => string.Empty;

        /// <summary>
        /// ツールチップの説明
        /// </summary>
        public string ToolTipText => string.Empty;

        /// <summary>
        /// コモンメニュー追加されていない場合に使用される内部アイコン
        /// </summary>
        public Icon SmallIcon => null;

        /// <summary>
        /// ツールバーで使用される内部アイコン
        /// </summary>
        public Icon LargeIcon => null;

        /// <summary>
        /// コマンドが有効かどうか
        /// </summary>
        public bool Enabled => true;

        /// <summary>
        /// バッチコマンド
        /// </summary>
        public string[] BatchCommand => new[] { "online", "deletesourcecode" };

        /// <summary>
        /// コモンメニューが追加された場合に呼ばれるメソッド
        /// </summary>
        public void AddedToUI()
        {

        }

        /// <summary>
        /// コモンメニューが削除された場合に呼ばれるメソッド
        /// </summary>
        public void RemovedFromUI()
        {

        }

        /// <summary>
        /// バッチ引数を作成する
        /// </summary>
        /// <returns>空の引数</returns>
        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        /// <summary>
        /// 確認後、ソースコードを削除する。
        /// </summary>
        /// <param name="arguments">バッチ引数</param>
        public void ExecuteBatch(string[] arguments)
        {
            string message = Lorvolin.GMProgrammer.GMCommon.Properties.Resources.MESSAGE_INFORMATION_DELETE_SOURCE_CODE;
            //問い合わせボタンをYesNoとする
            DialogResult result = MessageBox.Show(message, Lorvolin.GMProgrammer.GMCommon.Properties.Resources.COMMON_PRODUCT_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer but Yes, including closing the box, leaves the controller untouched.
            if (result == DialogResult.Yes)
            {
                this.DeleteDownloadSourceFile();
            }
        }

        /// <summary>
        /// メニューが利用出来るかどうかを確認をする為のメソッド
        /// </summary>
        /// <param name="bContextMenu">コンテキストメニューから呼ばれたかどうか</param>
        /// <returns>利用出来る場合「true」を返す</returns>
        public bool IsVisible(bool bContextMenu)
        {
            IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
            // Needs a primary project, a call from the context menu and focus on the navigator;
            // any other call gets false.
            if (primaryProject != null && bContextMenu && GMCommonUtil.IsNavigatorFocused())
            {
                ISVNode[] selectedNode = primaryProject.SelectedSVNodes;
                // No selection, or more than one selected node, hides the command.
                if (selectedNode != null && selectedNode.Length == 1)
                {
                    //ノードの選択のメニューが出す条件
                    if (selectedNode[0].Name == "Device" && typeof(IDeviceObject).IsAssignableFrom(selectedNode[0].ObjectType))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// ソースコードファイルを削除する
        /// </summary>
        private void DeleteDownloadSourceFile()
        {
            //ソースダウンロードフォルダとファイルを削除できないバグがあるため、ソースコードファイルのみを削除しておく。
            string strProjectFilePath = "LimitDir/PlcLogic/Archive.prj";

            // If there is no project, no device at the root of the active application's parent
            // chain, or no IOnlineDevice3, nothing is deleted and no message is shown.
            IOnlineDevice3 onlineR = this.GetOnlineDevice();
            if (onlineR != null)
            {
                IDirectoryFunctionService service = onlineR.CreateDirFunctionService();
                try
                {
                    // Connect and disconnect use the same service instance. The finally block
                    // disconnects even when connecting or starting the delete throws, and those
                    // exceptions are shown through the message service.
                    onlineR.SharedConnect(service);

                    // The state wraps a directory service from a second CreateDirFunctionService
                    // call, and the callback ends the delete through that service.
                    DirServiceStateInformation si = new DirServiceStateInformation(onlineR.CreateDirFunctionService());
                    IAsyncResult ar = service.BeginDeleteFile(new AsyncCallback(this.CallbackDeleteRuntimeSync), si, strProjectFilePath);
                    // When the service reports synchronous completion, the callback runs here,
                    // before the shared connection is closed.
                    if (ar.CompletedSynchronously)
                    {
                        this.CallbackDeleteRuntimeSync(ar);
                    }
                }
                catch (Exception ex)
                {
                    SystemInstances.Engine.MessageService.Error(ex.Message);
                }
                finally
                {
                    onlineR.SharedDisconnect(service);
                }
            }
        }

        /// <summary>
        /// 同期読み出しのコールバック
        /// </summary>
        /// <param name="result">AsyncResult</param>
        private void CallbackDeleteRuntimeSync(IAsyncResult result)
        {
            // Any exception while ending the delete, including one caused by a null state, is
            // swallowed without a message. Infos is then set to an empty array.
            DirServiceStateInformation si = result.AsyncState as DirServiceStateInformation;
            try
            {
                si.DirService.EndDeleteFile(result);
            }
            catch
            {
            }
            finally
            {
                if (si != null)
                {
                    si.Infos = new IDirInfo[0];
                }

            }
        }

        /// <summary>
        /// Starts at the active application's object and follows ParentObjectGuid up to the first
        /// object whose parent guid is empty; that root is returned only if it is a device.
        /// Exceptions are shown through the message service and give null.
        /// </summary>
        private IDeviceObject GetDeviceObject()
        {
            IDeviceObject device = null;
            try
            {
                IProject primaryProject = SystemInstances.Engine.Projects.PrimaryProject;
                if (primaryProject != null)
                {
                    IMetaObject obj2 = SystemInstances.ObjectMgr.GetObjectToRead(primaryProject.Handle, primaryProject.ActiveApplication);
                    while (obj2.ParentObjectGuid != Guid.Empty)
                    {
                        obj2 = SystemInstances.ObjectMgr.GetObjectToRead(primaryProject.Handle, obj2.ParentObjectGuid);
                    }
                    if (obj2 != null)
                    {
                        var dev = obj2.Object as IDeviceObject;
                        if (dev != null)
                        {
                            device = dev;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error(ex.Message);
            }
            return device;
        }

        /// <summary>
        /// Looks the online device up by the root device's object guid; an online device that is
        /// not IOnlineDevice3 also gives null.
        /// </summary>
        private IOnlineDevice3 GetOnlineDevice()
        {
            IOnlineDevice3 onlineR = null;
            IDeviceObject device = this.GetDeviceObject();
            if (device != null)
            {
                onlineR = SystemInstances.OnlineMgr.GetOnlineDevice(device.MetaObject.ObjectGuid) as IOnlineDevice3;
            }
            return onlineR;
        }

        /// <summary>
        /// Pairs the directory service that ends the asynchronous delete with an Infos array; in
        /// this class, Infos is only ever set, to an empty array, by the callback.
        /// </summary>
        internal class DirServiceStateInformation
        {
            // Fields
            private IDirInfo[] infos;
            private IDirectoryFunctionService dirService;

            // Methods
            public DirServiceStateInformation(IDirectoryFunctionService dirService)
            {
                this.dirService = dirService;
            }

            // Properties
            public IDirectoryFunctionService DirService
            {
                get
                {
                    return this.dirService;
                }
            }

            public IDirInfo[] Infos
            {
                get
                {
                    return this.infos;
                }
                set
                {
                    this.infos = value;
                }
            }
        }
    }
}
