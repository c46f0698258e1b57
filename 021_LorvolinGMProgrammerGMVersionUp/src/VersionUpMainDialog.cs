/*
 * Lets the user choose a folder of firmware files and runs a firmware update on connected devices.
 * The grid lists each device with its current version and a drop-down of versions that the
 * updateVersion catalogue offers for its product number. Reload rebuilds the grid and the devices
 * list, and the combo-box handlers keep the OK button enabled only while at least one row has a
 * real version selected. OKClick copies the grid choices into devices and, after confirmation and
 * mode checks, starts a background task that downloads the files, starts the update and polls for
 * status, while a modal splash blocks the UI thread. When the splash closes, the UI thread reads
 * the shared deviceUpdateStatus and deviceInfos, shows the results, sends a reboot and closes the
 * form.
 */
namespace Lorvolin.GMProgrammer.GMVersionUp
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using _3S.ElreVia.Core.Components;
    using Lorvolin.GMProgrammer.GMCommon;
    using Lorvolin.GMProgrammer.GMCommon.Control;
    using _3S.ElreVia.Core;

    public class VersionUpMainDialog : Form
    {
        /// <summary>
        /// Connected devices, replaced on every Reload; OKClick writes each row's chosen version
        /// into it, and the download, start and reboot commands all take this list.
        /// </summary>
        private List<DeviceInfo> devices = new List<DeviceInfo>();
        /// <summary>
        /// Catalogue rebuilt through FlashDir from a folder's file names;
        /// UpdateVersionAndProductNo, keyed by product number, supplies each row's version list,
        /// and FilePath keeps the file list it was built from so OKClick can detect changes to the
        /// folder.
        /// </summary>
        private UpdateVersion updateVersion = new UpdateVersion();
        private string path = string.Empty;
        /// <summary>
        /// Drives the polling loop in GetUpdateStatusTask, which repeats while this is DeviceOnly
        /// and stops once it is set to Stop.
        /// </summary>
        private AsyncState asyncProcFlg = AsyncState.Stop;
        /// <summary>
        /// Rows whose default selection is the no-change entry; it is reset by Reload, and when it
        /// equals the row count the OK button is disabled.
        /// </summary>
        private int noChangeNum = 0;
        /// <summary>
        /// Devices whose chosen version differs from the no-change text; the background task fills
        /// it, and the UI thread then sets their Result values and passes them to the completion
        /// dialog.
        /// </summary>
        private List<DeviceInfo> deviceInfos;
        /// <summary>
        /// Null until the update start command succeeds, then an empty list; polling replaces it
        /// with the final status list or with a new empty list on error code 1, and the UI thread
        /// branches on null, empty or non-empty.
        /// </summary>
        private List<UpdateStatus> deviceUpdateStatus;
        /// <summary>
        /// One splash instance reused across runs; it is shown modally on the UI thread and closed
        /// from background code through BeginInvoke.
        /// </summary>
        private VersionUpExcuteSplash splash = new VersionUpExcuteSplash();
        /// <summary>
        /// False until the first row has been added; ComboBoxSelectedIndexChanged writes a
        /// selection back into the grid only when this is true.
        /// </summary>
        private bool canEndEdit = false;
        /// <summary>
        /// Index of the VersionAfter combo column, the fourth column added in InitializeComponent;
        /// OKClick and the selection handler also use the literal 3 for that column.
        /// </summary>
        private int versionAfterColumnIndex = 3;
        private System.ComponentModel.IContainer components;
        private DataGridView VersionUpdataGridView;
        private Button OK_Button;
        private Button Cancel_Button;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private BindingSource afterVersionBindingSource;
        private Label VersionUp_label1;
        private Button Browse;
        private Label VersionFilePath;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn Number;
        private DataGridViewTextBoxColumn VersionBefore;
        private DataGridViewComboBoxColumn VersionAfter;
        private Button Reset_Button;

        /// <summary>
        /// Only the path label is set here; the grid is filled later by the Load handler, and the
        /// label width follows the same form-width-minus-200 rule as FormResize.
        /// </summary>
        public VersionUpMainDialog()
        {
            this.InitializeComponent();
            this.VersionFilePath.Text = GMOptionsHelper.VersionUpPath;
            this.VersionFilePath.Size = new Size(this.Width - 200, 17);
        }

        /// <summary>
        /// 按下回车执行确定
        /// </summary>
        /// <param name="msg">信息</param>
        /// <param name="keyData">按键</param>
        /// <returns>按下回车执行确定处理</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return is always consumed and never reaches the grid or a default button, even when
            // OK is disabled and nothing runs.
            if (keyData == Keys.Return)
            {
                if (this.OK_Button.Enabled)
                {
                    this.OKClick(this.OK_Button, new EventArgs());
                }

                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// 取消按钮处理
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">取消操作</param>
        private void CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// OK按钮处理
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">OK操作</param>
        private void OKClick(object sender, EventArgs e)
        {
            bool isUpdate = false;
            // The folder is read again and compared with the list the catalogue was built from,
            // first by count and then position by position, so a file set in a different order
            // also counts as changed; any difference rebuilds the catalogue and grid and ends
            // without updating.
            string[] files = Directory.GetFiles(GMOptionsHelper.VersionUpPath);
            if (files.Length != this.updateVersion.FilePath.Length)
            {
                SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_FileChange);
                this.updateVersion.FlashDir(files);
                this.updateVersion.FilePath = files;
                this.Reload();
            }
            else
            {
                for (int count = 0; count < files.Length; count++)
                {
                    if (files[count] != this.updateVersion.FilePath[count])
                    {
                        SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_FileChange);
                        this.updateVersion.FlashDir(files);
                        this.updateVersion.FilePath = files;
                        this.Reload();
                        return;
                    }
                }

                // Each row's displayed text in column 3 (a version string or the no-change text)
                // becomes UpdateVersion of the device whose UnitName matches column 0; the
                // formatted value is used because the cell's Value holds the file Path.
                foreach (DataGridViewRow row in this.VersionUpdataGridView.Rows)
                {
                    this.devices.Find(x => x.UnitName.Equals(row.Cells[0].Value.ToString())).UpdateVersion = row.Cells[3].FormattedValue.ToString();
                }

                // Only the first device's choice decides isUpdate, which is passed to the
                // confirmation dialog.
                if (devices[0].UpdateVersion != GMCommon.Properties.Resources.VersionUp_NoChange)
                {
                    isUpdate = true;
                }
                else
                {
                    isUpdate = false;
                }

                // Cleared before each run so entries from an earlier run do not carry over; the
                // background task appends to it.
                this.deviceInfos = new List<DeviceInfo>();
                var confirmDialog = new VersionUpCheckMessage(isUpdate);
                if (confirmDialog.ShowDialog(SystemInstances.FrameForm) == DialogResult.OK)
                {
                    // The update goes ahead only when this command's Result is false; the mode
                    // change is then always sent, and the run continues if the first command
                    // reported TAGUPDATE or the mode change succeeded.
                    var isTagUpdateCommand = OnlineCommunications.GetGMRunOrStopCommand();
                    if (!isTagUpdateCommand.Result)
                    {
                        var modeChangeCommand = OnlineCommunications.UpdateModeChangeCommand();
                        if (isTagUpdateCommand.ResultUint == OnlineCommunications.TAGUPDATE || modeChangeCommand.Result)
                        {
                            // Background work: the download runs first, and a failed download has
                            // already closed the splash itself; after a successful start command
                            // it collects the changed devices, switches the splash label through
                            // BeginInvoke because the splash belongs to the UI thread, then starts
                            // polling, which continues after this lambda returns and closes the
                            // splash when it ends.
                            Task task = new Task(() =>
                            {
                                MethodInvoker closeSplash = new MethodInvoker(this.Closesplash);
                                MethodInvoker setSplash = new MethodInvoker(this.SetLable);
                                if (this.FarmwareFileDownload(closeSplash))
                                {
                                    if (OnlineCommunications.UpdateStartCommand(this.devices))
                                    {
                                        // An empty non-null list marks that the update was
                                        // started; if polling later returns an empty status list,
                                        // it stays empty and the UI thread shows the
                                        // TerminateProcess error.
                                        this.deviceUpdateStatus = new List<UpdateStatus>();
                                        foreach (var item in this.devices)
                                        {
                                            // 変更なしのデバイスはリストに入れないでおく
                                            if (item.UpdateVersion != GMCommon.Properties.Resources.VersionUp_NoChange)
                                            {
                                                this.deviceInfos.Add(item);
                                            }
                                        }

                                        this.BeginInvoke(setSplash);

                                        Task deviceOnlyTask = this.GetUpdateStatusTask(closeSplash);
                                    }
                                    else
                                    {
                                        this.BeginInvoke(closeSplash);
                                        SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_VerUpFalied);
                                    }
                                }
                            });
                            task.Start();
                            // Runs only when the lambda throws, for example on a file open or
                            // catalogue lookup failure; it reports the base exception and closes
                            // the splash so that Showsplash returns.
                            task.ContinueWith(
                                t =>
                                {
                                    SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_DownloadFailed + Environment.NewLine + t.Exception.GetBaseException().Message);
                                    this.BeginInvoke(new MethodInvoker(this.Closesplash));
                                },
                                TaskContinuationOptions.OnlyOnFaulted);

                            // Blocks here until a background path calls Closesplash, so the code
                            // below reads deviceUpdateStatus and deviceInfos only after polling
                            // has finished or the work has failed.
                            this.Showsplash();

                            // メインスレッド処理
                            // ここからNXG側のバージョンアップ処理
                            if (this.deviceUpdateStatus != null && this.deviceUpdateStatus.Count != 0)
                            {
                                // 完了ステータス
                                if (this.deviceUpdateStatus.Last().DeviceStatus.Item2 == "02")
                                {
                                    for (int i = 0; i < this.deviceInfos.Count; i++)
                                    {
                                        this.deviceInfos[i].Result = GMProgrammerDefine.VERSIONUPSUCCESS;
                                    }
                                }
                                else if (this.deviceUpdateStatus.Last().DeviceStatus.Item2 == "03")
                                {
                                    // Item1 is used as a 1-based index into devices, and that
                                    // device is located in deviceInfos by UnitName; earlier
                                    // entries succeed, it fails, and later ones keep their Result.
                                    // Example: devices A,B,C with B unchanged gives deviceInfos
                                    // A,C; Item1 3 points to C at index 1, so A succeeds and C
                                    // fails. If no entry matches, FindIndex gives -1 and no entry
                                    // changes.
                                    var deviceIndex = this.deviceInfos.FindIndex(s => s.UnitName == this.devices[this.deviceUpdateStatus.Last().DeviceStatus.Item1 - 1].UnitName);

                                    for (int i = 0; i < this.deviceInfos.Count; i++)
                                    {
                                        if (i < deviceIndex)
                                        {
                                            this.deviceInfos[i].Result = GMProgrammerDefine.VERSIONUPSUCCESS;
                                        }
                                        else if (i == deviceIndex)
                                        {
                                            this.deviceInfos[i].Result = GMProgrammerDefine.VERSIONUPFAIL;
                                        }
                                    }
                                }

                                var fineishDialog = new VersionUpCompleteDialog();
                                fineishDialog.SetStatus(this.deviceInfos);
                                fineishDialog.ShowDialog(this);
                            }
                            else if (this.deviceUpdateStatus != null && this.deviceUpdateStatus.Count == 0)
                            {
                                this.TerminateProcess();
                            }

                            // Reboot is sent for the whole devices list in every outcome above,
                            // including a run where the update never started; EndAsync is called
                            // again by VersionUpMainDialogClosed when Close runs.
                            var rebootCommand = OnlineCommunications.RebootCommand(this.devices);
                            if (!rebootCommand.Result)
                            {
                                SystemInstances.Engine.MessageService.Error(rebootCommand.Message);
                            }

                            OnlineCommunications.EndAsync();
                            this.Close();
                        }
                        else
                        {
                            SystemInstances.Engine.MessageService.Error(modeChangeCommand.Message);
                        }
                    }
                    else
                    {
                        SystemInstances.Engine.MessageService.Error(isTagUpdateCommand.Message);
                    }
                }
            }
        }

        /// <summary>
        /// The label is reset to its initial state because the splash instance is reused;
        /// SetLable(true) is applied later from the background task once the update has started.
        /// </summary>
        private void Showsplash()
        {
            this.splash.SetLable(false);
            this.splash.ShowDialog();
        }

        /// <summary>
        /// Must run on the UI thread, so background code calls it through BeginInvoke; closing the
        /// splash ends its modal ShowDialog in Showsplash.
        /// </summary>
        private void Closesplash()
        {
            this.splash.Close();
        }

        private void SetLable()
        {
            this.splash.SetLable(true);
        }

        /// <summary>
        /// 對象設備固件文件下載
        /// </summary>
        /// <param name="closeSplash">Splash閉じる Method</param>
        /// <returns>是否下载成功</returns>
        private bool FarmwareFileDownload(MethodInvoker closeSplash)
        {
            // For each device with a chosen version, the file path is found in the catalogue by
            // product number and version string, and each path is downloaded once. Example: two
            // devices of the same product both set to the same version send the file only for the
            // first device; the second opens a stream, finds the path already recorded and closes
            // it. When every row is set to no change, it returns true without downloading
            // anything.
            List<string> downloadedFile = new List<string>();
            string filePath;
            foreach (DeviceInfo deviceInfo in this.devices)
            {
                if (deviceInfo.UpdateVersion != GMCommon.Properties.Resources.VersionUp_NoChange)
                {
                    filePath = this.updateVersion.UpdateVersionAndProductNo[deviceInfo.ProductNo].Find(x =>
                                     x.Version.Equals(deviceInfo.UpdateVersion)).Path;

                    // The stream is opened before the duplicate check, so the duplicate branch has
                    // to close it; an exception from opening the file or from the lookup above
                    // leaves the method and faults the task.
                    FileStream fs = new FileStream(filePath, FileMode.Open);

                    // Because of the && order, TriggerFileDownload is called only for a path not
                    // yet recorded.
                    if (!downloadedFile.Contains(filePath) && OnlineCommunications.TriggerFileDownload(fs, GMProgrammerDefine.VERSIONUPPATH))
                    {
                        downloadedFile.Add(filePath);
                    }
                    else if (downloadedFile.Contains(filePath))
                    {
                        if (fs != null)
                        {
                            fs.Close();
                        }
                    }
                    else
                    {
                        // The first failed download stops the loop, so later devices are not
                        // attempted; the splash is closed here because the caller does nothing
                        // more on false.
                        SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_DownloadFailed);
                        this.BeginInvoke(closeSplash);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 対象設備のファームウェア更び新ステータス取得
        /// </summary>
        /// <param name="closeSplash">Splash閉じる Method</param>
        /// <returns>task</returns>
        private async Task GetUpdateStatusTask(MethodInvoker closeSplash)
        {
            // Runs its continuations on pool threads, since it is started from the background
            // task, so every splash call goes through BeginInvoke. Each pass fetches a new status
            // list; the loop ends on an empty list, on a last status of "02" or "03" (list
            // published), or on a last error code of 1 (empty list published).
            this.asyncProcFlg = AsyncState.DeviceOnly;
            List<UpdateStatus> deviceUpStatus = new List<UpdateStatus>();
            while (this.asyncProcFlg == AsyncState.DeviceOnly)
            {
                using (CancellationTokenSource updateTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(500)))
                {
                    CancellationToken token = updateTokenSource.Token;

                    List<UpdateStatus> deviceAndStatus = await Task.Run(
                                                      () =>
                                                      {
                                                          // This delay sets the poll interval and blocks a
                                                          // pool thread, not the UI.
                                                          Task.Delay(500).Wait();
                                                          // The previous pass's list is passed in, and the
                                                          // returned list replaces it.
                                                          var updateStatus = OnlineCommunications.GetUpdateStatusCommand(deviceUpStatus);
                                                          return updateStatus;
                                                      },
                                                      token);
                    deviceUpStatus = deviceAndStatus;

                    // An empty result leaves deviceUpdateStatus as the caller set it (an empty
                    // list), so the UI thread shows the error message after the splash closes.
                    if (deviceUpStatus.Count == 0)
                    {
                        this.BeginInvoke(closeSplash);
                        return;
                    }

                    if (deviceUpStatus.Last().DeviceStatus.Item2 == "02" || deviceUpStatus.Last().DeviceStatus.Item2 == "03")
                    {
                        this.deviceUpdateStatus = deviceUpStatus;
                        this.asyncProcFlg = AsyncState.Stop;
                    }
                    else
                    {
                        // Only error code 1 ends polling for a non-final status; any other code
                        // keeps the loop going.
                        if (deviceUpStatus.Last().ErrorCode == 1)
                        {
                            this.asyncProcFlg = AsyncState.Stop;
                            this.deviceUpdateStatus = new List<UpdateStatus>();
                        }
                    }
                }
            }

            // Closing the splash here releases the UI thread, which then reads the
            // deviceUpdateStatus written above.
            this.BeginInvoke(closeSplash);
        }

        /// <summary>
        /// バージョンアップ失敗ダイアログ
        /// </summary>
        private void TerminateProcess()
        {
            // Only reports the error; OKClick still continues to the reboot and close after it
            // returns.
            SystemInstances.Engine.MessageService.Error(GMCommon.Properties.Resources.VersionUp_ErrorMessage);
            return;
        }

        /// <summary>
        /// 再読込
        /// </summary>
        private void Reload()
        {
            // OK is enabled first and then disabled when the catalogue is empty or when every row
            // defaults to no change. Example: three devices, two of them with no newer version,
            // give noChangeNum 2 against 3 rows, so OK stays enabled.
            this.OK_Button.Enabled = true;
            this.noChangeNum = 0;
            this.VersionUpdataGridView.Rows.Clear();
            // The devices list is replaced, so UpdateVersion values from an earlier OKClick are
            // dropped.
            this.devices = OnlineCommunications.GetConnectedDeviceinfo();
            if (this.updateVersion.UpdateVersionAndProductNo.Count != 0)
            {
                foreach (DeviceInfo deviceInfo in this.devices)
                {
                    List<VersionItem> canUpdateVersion = new List<VersionItem>();
                    // A device whose product number is not in the catalogue gets an empty list,
                    // and its row offers only the no-change entry.
                    if (this.updateVersion.UpdateVersionAndProductNo.ContainsKey(deviceInfo.ProductNo))
                    {
                        canUpdateVersion.AddRange(this.updateVersion.UpdateVersionAndProductNo[deviceInfo.ProductNo]);
                    }

                    this.AddDataGridViewRow(deviceInfo, canUpdateVersion);
                }
            }
            else
            {
                this.OK_Button.Enabled = false;
                foreach (DeviceInfo deviceInfo in this.devices)
                {
                    List<VersionItem> canUpdateVersion = new List<VersionItem>();

                    this.AddDataGridViewRow(deviceInfo, canUpdateVersion);
                }
            }

            if (this.noChangeNum == this.VersionUpdataGridView.Rows.Count)
            {
                this.OK_Button.Enabled = false;
            }

            this.Update();
        }

        /// <summary>
        /// 新DataGridViewRow行添加
        /// </summary>
        private void AddDataGridViewRow(DeviceInfo deviceInfo, List<VersionItem> canUpdateVersion)
        {
            // Cells follow the column order UnitName, Number, VersionBefore, VersionAfter. Combo
            // items show Version and use Path as their value, and the no-change entry has an empty
            // Path, which is why OKClick reads the formatted text.
            DataGridViewRow dgRow = new DataGridViewRow();
            dgRow.Cells.Add(new DataGridViewTextBoxCell() { Value = deviceInfo.UnitName });
            dgRow.Cells.Add(new DataGridViewTextBoxCell() { Value = deviceInfo.ProductNo });
            dgRow.Cells.Add(new DataGridViewTextBoxCell() { Value = deviceInfo.ProductVersion });
            if (canUpdateVersion.Count == 0)
            {
                this.noChangeNum++;
                DataGridViewComboBoxCell dataGridViewComboBoxCell = new DataGridViewComboBoxCell()
                {
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                    DataSource = new List<VersionItem>()
                    {
                        new VersionItem() { Version = GMCommon.Properties.Resources.VersionUp_NoChange, Path = string.Empty },
                    },
                    DisplayStyleForCurrentCellOnly = true
                };
                dataGridViewComboBoxCell.DisplayMember = "Version";
                dataGridViewComboBoxCell.ValueMember = "Path";
                dataGridViewComboBoxCell.Value = string.Empty;
                dgRow.Cells.Add(dataGridViewComboBoxCell);
            }
            else
            {
                // Inserting into canUpdateVersion leaves the catalogue untouched because Reload
                // passes a copy built with AddRange.
                canUpdateVersion.Insert(0, new VersionItem() { Version = GMCommon.Properties.Resources.VersionUp_NoChange, Path = string.Empty });
                DataGridViewComboBoxCell dataGridViewComboBoxCell = new DataGridViewComboBoxCell()
                {
                    DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                    DataSource = canUpdateVersion,
                    DisplayStyleForCurrentCellOnly = true
                };
                dataGridViewComboBoxCell.DisplayMember = "Version";
                dataGridViewComboBoxCell.ValueMember = "Path";
                // The default is the last catalogue entry; if it parses as not newer than the
                // device version, the no-change entry is selected instead and the row is counted.
                // Example: catalogue versions 1.0.0 and 1.2.0 against a device at 1.1.0 select
                // 1.2.0, while a device at 1.2.0 gets no change. Version.Parse throws on a string
                // it cannot parse.
                dataGridViewComboBoxCell.Value = canUpdateVersion[canUpdateVersion.Count - 1].Path;
                int versionCompare = Version.Parse(canUpdateVersion[canUpdateVersion.Count - 1].Version).CompareTo(Version.Parse(deviceInfo.ProductVersion));
                if (versionCompare < 0 || versionCompare == 0)
                {
                    dataGridViewComboBoxCell.Value = canUpdateVersion[0].Path;
                    noChangeNum++;
                }

                dgRow.Cells.Add(dataGridViewComboBoxCell);
            }

            this.VersionUpdataGridView.Rows.AddRange(new DataGridViewRow[] { dgRow });
            this.canEndEdit = true;
        }

        /// <summary>
        /// 画面初期図示
        /// </summary>
        /// <param name="sender">画面</param>
        /// <param name="e">画面初期図示</param>
        private void VersionUpMainDialogLoad(object sender, EventArgs e)
        {
            // The grid is first filled from whatever the catalogue holds at load time; the
            // constructor only set the path label.
            this.Reload();
        }

        /// <summary>
        /// 参照
        /// </summary>
        /// <param name="sender">参照</param>
        /// <param name="e">参照</param>
        private void BrowseClick(object sender, EventArgs e)
        {
            // Cancelling leaves everything unchanged; on OK the folder is saved to the options,
            // and both the catalogue and FilePath are rebuilt from its files so the check in
            // OKClick compares against this folder.
            FolderSelectDialog fileDlg = new FolderSelectDialog()
            {
                Title = GMCommon.Properties.Resources.VersionUp_SelectPath,
                InitialDirectory = this.VersionFilePath.Text,
            };
            if (fileDlg.ShowDialog(this.Handle))
            {
                this.VersionFilePath.Text = fileDlg.FileName;
                GMOptionsHelper.VersionUpPath = fileDlg.FileName;
                string[] filesNames = Directory.GetFiles(fileDlg.FileName);
                this.updateVersion.FlashDir(filesNames);
                this.updateVersion.FilePath = filesNames;
                this.Reload();
            }
        }

        /// <summary>
        /// 変更されたリサイズのイベント
        /// </summary>
        /// <param name="sender">変更されるフォームリサイズのイベント</param>
        /// <param name="e">変更されるフォームリサイズのイベント</param>
        private void FormResize(object sender, EventArgs e)
        {
            this.VersionFilePath.Size = new Size(this.Width - 200, 17);
        }

        /// <summary>
        /// 編集場所表示イベント
        /// </summary>
        /// <param name="sender">編集場所表示イベント</param>
        /// <param name="e">編集場所表示後のイベント</param>
        private void VersionUpdataGridViewEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridView dataGrid = sender as DataGridView;
            // The grid reuses its editing ComboBox across cells, so SelectedIndexChanged is
            // removed before it is added, keeping a single subscription.
            if (dataGrid != null && dataGrid.CurrentCell.GetType().Name == "DataGridViewComboBoxCell" && dataGrid.CurrentCell.RowIndex != -1)
            {
                // 編集する選択肢を選ぶ
                ComboBox combo = e.Control as ComboBox;
                if (combo != null)
                {
                    combo.LostFocus += new EventHandler(this.ComboBoxLeave);
                    combo.SelectedIndexChanged -= new EventHandler(this.ComboBoxSelectedIndexChanged);
                    combo.SelectedIndexChanged += new EventHandler(this.ComboBoxSelectedIndexChanged);
                }
            }
        }

        /// <summary>
        /// CelectedIndexChangedイベント
        /// </summary>
        /// <param name="sender">改行後のイベント</param>
        /// <param name="e">CelectedIndexChanged後のイベント</param>
        private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Counts rows showing no change, skipping the edited row and adding one if the new
            // selection is no change, then disables OK only when the total equals the row count.
            // Example: three rows, two others at no change, new choice 1.2.0 gives 2 against 3, so
            // OK is enabled. If the sender is not the grid's editing control, row 0 is treated as
            // the edited row.
            DataGridViewComboBoxEditingControl currentCombo = sender as DataGridViewComboBoxEditingControl;
            int changedRow = 0;
            if (currentCombo != null)
            {
                changedRow = currentCombo.EditingControlRowIndex;
            }

            ComboBox combo = sender as ComboBox;
            int noChangeDeviceInfo = 0;
            for (int i = 0; i < this.VersionUpdataGridView.Rows.Count; i++)
            {
                DataGridViewRow row = this.VersionUpdataGridView.Rows[i];
                if (i != changedRow)
                {
                    if (row.Cells[3].FormattedValue.ToString() == GMCommon.Properties.Resources.VersionUp_NoChange)
                    {
                        // 現在の変更のCellは入っていない
                        noChangeDeviceInfo++;
                    }
                }
            }

            // 変更の結果を入ること
            if (combo != null && combo.SelectedItem != null && ((VersionItem)combo.SelectedItem).Version == GMCommon.Properties.Resources.VersionUp_NoChange)
            {
                noChangeDeviceInfo++;
            }

            // IndexChanged的内容只在选中的时候才作用
            if (this.canEndEdit && currentCombo != null)
            {
                // The selected Path is written into the cell at once so its formatted value shows
                // the new choice before editing ends; moving focus to the grid takes focus from
                // the combo, which raises LostFocus and so ComboBoxLeave.
                this.VersionUpdataGridView[
                            this.versionAfterColumnIndex, currentCombo.EditingControlRowIndex].Value = currentCombo.SelectedValue;

                this.VersionUpdataGridView.Focus();
            }

            if (noChangeDeviceInfo == this.VersionUpdataGridView.Rows.Count)
            {
                this.OK_Button.Enabled = false;
            }
            else
            {
                this.OK_Button.Enabled = true;
            }
        }

        /// <summary>
        /// 閉じられた場所の実現
        /// </summary>
        /// <param name="sender">閉じる画面</param>
        /// <param name="e">閉じる操作の実現</param>
        private void VersionUpMainDialogClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including Cancel and the close at the end of OKClick.
            OnlineCommunications.EndAsync();
        }

        /// <summary>
        /// ボックス失われる
        /// </summary>
        /// <param name="sender">ボックス</param>
        /// <param name="e">失われるイベント</param>
        private void ComboBoxLeave(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl combo = sender as DataGridViewComboBoxEditingControl;
            if (combo != null && combo.EditingControlDataGridView != null)
            {
                // Commits the edit, then unsubscribes so later index changes on the reused control
                // do not run the handler until EditingControlShowing adds it again.
                combo.EditingControlDataGridView.EndEdit();
                combo.SelectedIndexChanged -= new EventHandler(this.ComboBoxSelectedIndexChanged);
            }
        }

        /// <summary>
        /// デフォルトボタンバージョンアップ
        /// </summary>
        /// <param name="sender">デフォルトボタン</param>
        /// <param name="e">デフォルトボタンの処理</param>
        private void ResetButtonClick(object sender, EventArgs e)
        {
            // The default folder is Verup beside the root folder, with every occurrence of \GMP
            // removed; for example Root\GMP gives Root\Verup. When it is missing, the thrown
            // exception is caught at once and only its message is shown, and errors from reading
            // the folder or from Reload are reported the same way.
            var assPath = ComponentManager.Singleton.RootFolder.Replace("\\GMP", string.Empty);
            string initPath = Path.Combine(assPath, "Verup");
            try
            {
                if (Directory.Exists(initPath))
                {
                    GMOptionsHelper.VersionUpPath = initPath;
                    string[] files = Directory.GetFiles(GMOptionsHelper.VersionUpPath);
                    this.VersionFilePath.Text = GMOptionsHelper.VersionUpPath;
                    this.updateVersion.FlashDir(files);
                    this.updateVersion.FilePath = files;
                    this.Reload();
                }
                else
                {
                    throw new Exception(GMCommon.Properties.Resources.FileNotExist + initPath);
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error(ex.Message);
            }
        }

        /// <summary>
        /// VersionUpdataGridViewクリック
        /// </summary>
        /// <param name="sender">VersionUpdataGridView</param>
        /// <param name="e">VersionUpdataGridViewクリック</param>
        private void VersionUpdataGridViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks and read-only cells are ignored; a click on the VersionAfter column
            // starts editing and opens the drop-down at once, so one click is enough to choose a
            // version.
            if (e.RowIndex == -1)
            {
                return;
            }

            DataGridViewCell cell = this.VersionUpdataGridView[e.ColumnIndex, e.RowIndex];
            if (cell.ReadOnly)
            {
                return;
            }

            if (this.VersionUpdataGridView.Columns[e.ColumnIndex].Name == this.VersionAfter.Name)
            {
                this.VersionUpdataGridView.BeginEdit(true);
                DataGridViewComboBoxEditingControl combo = this.VersionUpdataGridView.EditingControl as DataGridViewComboBoxEditingControl;
                if (combo != null)
                {
                    combo.DroppedDown = true;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionUpMainDialog));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.VersionUpdataGridView = new DataGridView();
            this.UnitName = new DataGridViewTextBoxColumn();
            this.Number = new DataGridViewTextBoxColumn();
            this.VersionBefore = new DataGridViewTextBoxColumn();
            this.VersionAfter = new DataGridViewComboBoxColumn();
            this.afterVersionBindingSource = new BindingSource(this.components);
            this.OK_Button = new Button();
            this.Cancel_Button = new Button();
            this.VersionUp_label1 = new Label();
            this.Browse = new Button();
            this.VersionFilePath = new Label();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.Reset_Button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.VersionUpdataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.afterVersionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // VersionUpdataGridView
            // 
            resources.ApplyResources(this.VersionUpdataGridView, "VersionUpdataGridView");
            this.VersionUpdataGridView.AllowUserToAddRows = false;
            this.VersionUpdataGridView.AllowUserToDeleteRows = false;
            this.VersionUpdataGridView.AllowUserToResizeRows = false;
            this.VersionUpdataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.VersionUpdataGridView.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.VersionUpdataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.VersionUpdataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.UnitName,
            this.Number,
            this.VersionBefore,
            this.VersionAfter});
            this.VersionUpdataGridView.Name = "VersionUpdataGridView";
            this.VersionUpdataGridView.RowHeadersVisible = false;
            this.VersionUpdataGridView.RowTemplate.Height = 23;
            this.VersionUpdataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.VersionUpdataGridView.CellClick += new DataGridViewCellEventHandler(this.VersionUpdataGridViewCellClick);
            this.VersionUpdataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.VersionUpdataGridViewEditingControlShowing);
            // 
            // UnitName
            // 
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.UnitName.DefaultCellStyle = dataGridViewCellStyle1;
            this.UnitName.FillWeight = 15F;
            resources.ApplyResources(this.UnitName, "UnitName");
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            this.UnitName.Resizable = DataGridViewTriState.True;
            // 
            // Number
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.Number.DefaultCellStyle = dataGridViewCellStyle2;
            this.Number.FillWeight = 15F;
            resources.ApplyResources(this.Number, "Number");
            this.Number.Name = "Number";
            this.Number.ReadOnly = true;
            // 
            // VersionBefore
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.VersionBefore.DefaultCellStyle = dataGridViewCellStyle3;
            this.VersionBefore.FillWeight = 15F;
            resources.ApplyResources(this.VersionBefore, "VersionBefore");
            this.VersionBefore.Name = "VersionBefore";
            this.VersionBefore.ReadOnly = true;
            // 
            // VersionAfter
            // 
            this.VersionAfter.AutoComplete = false;
            this.VersionAfter.DataSource = this.afterVersionBindingSource;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            this.VersionAfter.DefaultCellStyle = dataGridViewCellStyle4;
            this.VersionAfter.FillWeight = 15F;
            this.VersionAfter.FlatStyle = FlatStyle.Popup;
            resources.ApplyResources(this.VersionAfter, "VersionAfter");
            this.VersionAfter.Name = "VersionAfter";
            this.VersionAfter.Resizable = DataGridViewTriState.True;
            this.VersionAfter.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // OK_Button
            // 
            resources.ApplyResources(this.OK_Button, "OK_Button");
            this.OK_Button.Name = "OK_Button";
            this.OK_Button.UseVisualStyleBackColor = true;
            this.OK_Button.Click += new EventHandler(this.OKClick);
            // 
            // Cancel_Button
            // 
            resources.ApplyResources(this.Cancel_Button, "Cancel_Button");
            this.Cancel_Button.DialogResult = DialogResult.Cancel;
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            this.Cancel_Button.Click += new EventHandler(this.CancelClick);
            // 
            // VersionUp_label1
            // 
            resources.ApplyResources(this.VersionUp_label1, "VersionUp_label1");
            this.VersionUp_label1.Name = "VersionUp_label1";
            // 
            // Browse
            // 
            resources.ApplyResources(this.Browse, "Browse");
            this.Browse.Name = "Browse";
            this.Browse.UseVisualStyleBackColor = true;
            this.Browse.Click += new EventHandler(this.BrowseClick);
            // 
            // VersionFilePath
            // 
            resources.ApplyResources(this.VersionFilePath, "VersionFilePath");
            this.VersionFilePath.AutoEllipsis = true;
            this.VersionFilePath.Name = "VersionFilePath";
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn1.FillWeight = 140F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn2.FillWeight = 130F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn3.FillWeight = 70F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Resizable = DataGridViewTriState.True;
            // 
            // Reset_Button
            // 
            resources.ApplyResources(this.Reset_Button, "Reset_Button");
            this.Reset_Button.Name = "Reset_Button";
            this.Reset_Button.UseVisualStyleBackColor = true;
            this.Reset_Button.Click += new System.EventHandler(this.ResetButtonClick);
            // 
            // VersionUpMainDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.Cancel_Button;
            this.Controls.Add(this.Reset_Button);
            this.Controls.Add(this.VersionUpdataGridView);
            this.Controls.Add(this.VersionFilePath);
            this.Controls.Add(this.Browse);
            this.Controls.Add(this.VersionUp_label1);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.OK_Button);
            this.Cursor = Cursors.Default;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionUpMainDialog";
            this.ShowIcon = false;
            this.FormClosed += new FormClosedEventHandler(this.VersionUpMainDialogClosed);
            this.Load += new EventHandler(this.VersionUpMainDialogLoad);
            this.Resize += new EventHandler(this.FormResize);
            ((System.ComponentModel.ISupportInitialize)(this.VersionUpdataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.afterVersionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Values for asyncProcFlg; GetUpdateStatusTask sets DeviceOnly before polling and sets
        /// Stop to end the loop.
        /// </summary>
        private enum AsyncState
        {
            Stop = 0,
            DeviceOnly = 1,
            DeviceAndLocal = 2,
        }
    }
}
