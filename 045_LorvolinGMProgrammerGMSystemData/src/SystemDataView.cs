/*
 * Shows a device's clock and error status in a dialog that polls the device while open, and lets
 * the user reset or clear errors. The constructor starts a loop that, on each pass, waits half a
 * second, sends a monitor command and reads the device time on a pool thread. It then resumes on
 * the UI thread and renders the reply through SetData. SetData parses the reply, shows one grid
 * row plus an explanation, and keeps the parsed result in the grid's Tag so the UTC checkbox can
 * redraw the time later. Closing sets the shared flag to Stop and ends communication, which ends
 * the loop after its current pass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMSystemData
{
    /// <summary>
	/// SystemDataView 
	/// </summary>
    public class SystemDataView : Form
    {
        /// <summary>
        /// Run state of the polling loop; Start keeps it going, Stop makes it exit at the next loop
        /// check.
        /// </summary>
        private enum AsyncState
        {
            Stop =0,
            Start
        }

        /// <summary>
        /// Begins as Start so the loop runs as soon as the constructor launches it; only the
        /// closing handler sets Stop.
        /// </summary>
        private AsyncState asyncProcFlg = AsyncState.Start;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SystemDataView()
        {
            InitializeComponent();

            // The task is discarded, so the loop runs on its own; its catch block reports
            // exceptions, which the discarded task would otherwise hide.
            _ = StartGetDeviceErr();
        }

        /// <summary>
        /// 表示用データを設定
        /// </summary>
        /// <param name="commandInfo">表示用のデータソース</param>
        internal bool SetData(CommandInfo commandInfo)
        {
            // The polling loop checks Success before calling this, so from there the failure
            // branch below is not reached.
            if (commandInfo.Success)
            {
                 var xx = commandInfo.PlcDateTime;
                if (UTCCheckBox.Checked)
                {
                    // The converted time is written back into commandInfo, so the same value
                    // reaches AnalyseCode below.
                    commandInfo.PlcDateTime = commandInfo.PlcDateTime.ToUniversalTime();
                }
                //Core①：デバイス内部時刻をdate型で記憶、ダイアログ表示直前にDate型のデータから時刻表示用テキストに変換
                   PLCTime.Text = commandInfo.PlcDateTime.ToString(GMCommon.Properties.Resources.DateFormat);

                //日付情報やエラー状態を解析
                StatusInfo info = OnlineCommunications.AnalyseCode(commandInfo);
                // Returning here leaves the grid and Explain showing the previous reply while
                // PLCTime already shows the new time; the loop ignores the return value.
                if (info == null)
                {//対応していないデータの可能性がある
                    return false;
                }
                // Clearing first keeps the grid at exactly one row per reply instead of appending
                // on every poll.
                EventDataGridView.Rows.Clear();
                //表にひとつだけ登録(一本線用)
                EventDataGridView.Rows.Add(new object[] { info.ErrorName, info.Operation});
                //説明
                Explain.Text = GMCommon.Properties.Resources.InfoHead_ErrorNum + "：" + info.ErrorNum + "\r\n\r\n" +
                                GMCommon.Properties.Resources.InfoHead_explain + "：" + info.Explain;

                // Stored so UTCCheckBoxCheckedChanged can redraw the time without waiting for the
                // next poll.
                EventDataGridView.Tag = info;
            }
            else
            {
                SystemInstances.Engine.MessageService.Error(commandInfo.ErrMessage);
                this.Close();
            }
            return true;
        }


        /// <summary>
        /// Polls until the flag is Stop, a reply fails, or an exception occurs. One CommandInfo is
        /// reused across passes, each replaced by the reply it produces.
        /// </summary>
        private async Task StartGetDeviceErr()
        {
            CommandInfo commandInfo = new CommandInfo
            {
                VendorId = OnlineCommunications.VENDORID,
                ServiceGroup = OnlineCommunications.SERVICEGROUP,
                ServiceGroupReply = OnlineCommunications.SERVICEGROUPREPLY,
                CommandCode = OnlineCommunications.COMMANDMONITOR
            };

            // Each pass gets its own CancellationTokenSource with a 10-second timeout, disposed at
            // the end of that pass.
            while (asyncProcFlg == AsyncState.Start)
            {
                // CancellationTokenSourceの生成        
                using (var cancelTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
                {
                    // キャンセルトークンを入手
                    var token = cancelTokenSource.Token;
                    try
                    {        
                        // Task.Run checks the token only before the delegate starts; the delegate
                        // itself never reads it.
                        CommandInfo deviceTask = await Task.Run(() =>
                        {
                            Thread.Sleep(500);  //待ちを入れないと送りっぱなし？になる？

                            // Reset each pass because commandInfo becomes the previous reply at
                            // the next line and is sent again next time.
                            commandInfo.Bytes = null;
                            commandInfo = OnlineCommunications.SendCommand(commandInfo);
                            // The device time is read by a separate call and attached to the reply
                            // so SetData can show it.
                            DateTime plcDateTime = OnlineCommunications.GetDeviceDatetimeCommand();

                            commandInfo.PlcDateTime = plcDateTime;

                            return commandInfo;
                        }, token).ConfigureAwait(true);

                        // A failed reply ends communication and closes the dialog; Close also
                        // raises FormClosing, which sets Stop.
                        if (!deviceTask.Success)
                        {
                            OnlineCommunications.EndAsync();
                            this.Close();
                            break;
                        }
                        SetData(deviceTask);
                    }
                    catch (Exception ex)
                    {
                        // Any exception, including a cancellation from the token, reports its
                        // message and ends polling, but leaves the dialog open.
                        SystemInstances.Engine.MessageService.Error($"{ex.Message}");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ダイアログ閉じる
        /// </summary>
        private void CloseButtonClick(object sender, EventArgs e)
        {
            this.Close();
        }



        /// <summary>
        /// リセット実行ボタン
        /// </summary>
        private void RtexResetButtonClick(object sender, EventArgs e)
        {
            // Yes is the default choice; any other answer aborts before anything is sent.
            if (SystemInstances.Engine.MessageService.Prompt(GMCommon.Properties.Resources.ErrResetComfirm,
                _3S.ElreVia.Core.PromptChoice.YesNo, PromptResult.Yes)
                != PromptResult.Yes)
            {
                return;
            }
            // Controls stay disabled while the command is sent synchronously on the UI thread, and
            // are re-enabled after either outcome.
            EnableSetting(false);
            CommandInfo commandInfo = new CommandInfo
            {
                VendorId = OnlineCommunications.VENDORID,
                ServiceGroup = OnlineCommunications.ERRSERVICEGROUP,
                ServiceGroupReply = OnlineCommunications.ERRSERVICEGROUPREPLY,
                CommandCode = OnlineCommunications.COMMANDRTEXRESET,
                TagId = OnlineCommunications.TAGRTEXRESET,
                Bytes = BitConverter.GetBytes(1)
            };
            commandInfo = OnlineCommunications.SendCommand(commandInfo);
            if (commandInfo.Success)
            {
                SystemInstances.Engine.MessageService.Information(
                    GMCommon.Properties.Resources.RTEXResetRun);
            }
            else
            {
                SystemInstances.Engine.MessageService.Error(
                    string.Format("{0}{1}",GMCommon.Properties.Resources.RTEXResetFailed, 
                    commandInfo.ErrMessage));
            }
            EnableSetting(true);
        }



        /// <summary>
        /// Toggles all four interactive controls at once, including the Close button.
        /// </summary>
        private void EnableSetting(bool isEnable)
        {
            rtexResetButton.Enabled = isEnable;
            errClearButton.Enabled = isEnable;
            CloseButton.Enabled = isEnable;
            UTCCheckBox.Enabled = isEnable;
        }

        /// <summary>
        /// リセットボタン
        /// </summary>
        private void ErrClearButtonClick(object sender, EventArgs e)
        {
            // Same flow as the reset handler, with the clear command, tag and payload value 2.
            if (SystemInstances.Engine.MessageService.Prompt(GMCommon.Properties.Resources.ErrClearComfirm,
                _3S.ElreVia.Core.PromptChoice.YesNo, PromptResult.Yes)
                != PromptResult.Yes)
            {
                return;
            }

            EnableSetting(false);
            CommandInfo commandInfo = new CommandInfo
            {
                VendorId = OnlineCommunications.VENDORID,
                ServiceGroup = OnlineCommunications.ERRSERVICEGROUP,
                ServiceGroupReply = OnlineCommunications.ERRSERVICEGROUPREPLY,
                CommandCode = OnlineCommunications.COMMANDERRCLEAR,
                TagId = OnlineCommunications.TAGERRCLEAR,
                Bytes = BitConverter.GetBytes(2)
            };
            commandInfo = OnlineCommunications.SendCommand(commandInfo);
            if (commandInfo.Success)
            {
                SystemInstances.Engine.MessageService.Information(
                    GMCommon.Properties.Resources.ErrClearRun);
            }
            else
            {
                SystemInstances.Engine.MessageService.Error(
                    string.Format("{0}{1}",GMCommon.Properties.Resources.ErrClearFiled,
                    commandInfo.ErrMessage));
            }
            EnableSetting(true);
        }

        /// <summary>
        /// ダイアログクローズ
        /// </summary>
        private void SystemDataViewFormClosing(object sender, FormClosingEventArgs e)
        {
            // The loop reads this only at the top of each pass, so a pass already waiting on the
            // device still finishes.
            asyncProcFlg = AsyncState.Stop;
            OnlineCommunications.EndAsync();                //双方向通信を終了

        }

        /// <summary>
        /// UTCを表示するチェック状態変更
        /// </summary>
        private void UTCCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Tag stays null until SetData stores a parsed result, so before the first good reply
            // this handler does nothing.
            StatusInfo info = EventDataGridView.Tag as StatusInfo;
            if (info == null)
            {
                return;
            }

            if (UTCCheckBox.Checked)
            {
                // ToUniversalTime treats a value whose Kind is Unspecified as local time, and
                // returns a value already marked Utc unchanged.
                PLCTime.Text = info.PlcDateTime.ToUniversalTime().ToString(GMCommon.Properties.Resources.DateFormat);
            }
            else
            {
                PLCTime.Text = info.PlcDateTime.ToString(GMCommon.Properties.Resources.DateFormat);
            }
        }

        /// <summary>
        /// Releases the designer component container, when one exists, before the base form
        /// disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemDataView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.errClearButton = new System.Windows.Forms.Button();
            this.rtexResetButton = new System.Windows.Forms.Button();
            this.UTCCheckBox = new System.Windows.Forms.CheckBox();
            this.PLCTime = new System.Windows.Forms.Label();
            this.PLCDateTimeLb = new System.Windows.Forms.Label();
            this.EventDataGridView = new System.Windows.Forms.DataGridView();
            this.Explain = new System.Windows.Forms.TextBox();
            this.Event = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EventDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.EventDataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.Explain, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.CloseButton);
            this.panel1.Controls.Add(this.errClearButton);
            this.panel1.Controls.Add(this.rtexResetButton);
            this.panel1.Controls.Add(this.UTCCheckBox);
            this.panel1.Controls.Add(this.PLCTime);
            this.panel1.Controls.Add(this.PLCDateTimeLb);
            this.panel1.Name = "panel1";
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // errClearButton
            // 
            resources.ApplyResources(this.errClearButton, "errClearButton");
            this.errClearButton.Name = "errClearButton";
            this.errClearButton.UseVisualStyleBackColor = true;
            this.errClearButton.Click += new System.EventHandler(this.ErrClearButtonClick);
            // 
            // rtexResetButton
            // 
            resources.ApplyResources(this.rtexResetButton, "rtexResetButton");
            this.rtexResetButton.Name = "rtexResetButton";
            this.rtexResetButton.UseVisualStyleBackColor = true;
            this.rtexResetButton.Click += new System.EventHandler(this.RtexResetButtonClick);
            // 
            // UTCCheckBox
            // 
            resources.ApplyResources(this.UTCCheckBox, "UTCCheckBox");
            this.UTCCheckBox.Name = "UTCCheckBox";
            this.UTCCheckBox.UseVisualStyleBackColor = true;
            this.UTCCheckBox.CheckedChanged += new System.EventHandler(this.UTCCheckBoxCheckedChanged);
            // 
            // PLCTime
            // 
            resources.ApplyResources(this.PLCTime, "PLCTime");
            this.PLCTime.Name = "PLCTime";
            // 
            // PLCDateTimeLb
            // 
            resources.ApplyResources(this.PLCDateTimeLb, "PLCDateTimeLb");
            this.PLCDateTimeLb.Name = "PLCDateTimeLb";
            // 
            // EventDataGridView
            // 
            resources.ApplyResources(this.EventDataGridView, "EventDataGridView");
            this.EventDataGridView.AllowUserToAddRows = false;
            this.EventDataGridView.AllowUserToResizeRows = false;
            this.EventDataGridView.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.EventDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.EventDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Event,
            this.StatusColumn});
            this.EventDataGridView.Name = "EventDataGridView";
            this.EventDataGridView.ReadOnly = true;
            this.EventDataGridView.RowHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.EventDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.EventDataGridView.RowTemplate.Height = 23;
            this.EventDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // Explain
            // 
            resources.ApplyResources(this.Explain, "Explain");
            this.Explain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Explain.Name = "Explain";
            this.Explain.ReadOnly = true;
            // 
            // Event
            // 
            this.Event.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.Event, "Event");
            this.Event.Name = "Event";
            this.Event.ReadOnly = true;
            this.Event.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StatusColumn
            // 
            resources.ApplyResources(this.StatusColumn, "StatusColumn");
            this.StatusColumn.Name = "StatusColumn";
            this.StatusColumn.ReadOnly = true;
            this.StatusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SystemDataView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemDataView";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SystemDataViewFormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EventDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button errClearButton;
        private System.Windows.Forms.Button rtexResetButton;
        private System.Windows.Forms.CheckBox UTCCheckBox;
        private System.Windows.Forms.Label PLCTime;
        private System.Windows.Forms.Label PLCDateTimeLb;
        private System.Windows.Forms.DataGridView EventDataGridView;
        private System.Windows.Forms.TextBox Explain;
        private System.Windows.Forms.DataGridViewTextBoxColumn Event;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusColumn;
    }
}
