namespace Lorvolin.GMProgrammer.GMSystemData
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using _3S.ElreVia.Core;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    /// <summary>
    /// システムデータ履歴
    /// </summary>
    public partial class SystemDataHisView : Form
    {
        /// <summary>
        /// SystemDataInfo取得
        /// </summary>
        /// <param name="commandInfo">取得情報</param>
        internal bool SetData(CommandInfo commandInfo)
        {
            // A failed command leaves the grid as it was and still returns true; false comes only
            // from a null analysis result.
            if (commandInfo.Success)
            {
                List<SystemDataInfo> analyseResult = OnlineCommunications.AnalyseSystemDataCode(commandInfo);
                if (analyseResult == null)
                {
                    return false;
                }

                // The grid's Tag holds the whole result list, and ExportToCsv checks it to decide
                // whether any data rows are written.
                this.SystemDataGridView.Tag = analyseResult;

                this.SystemDataGridView.Rows.Clear();
                this.Explain.Text = string.Empty;
                // rIndex is the row's position in analyseResult. It goes into column 0's cell Tag,
                // and TimeSortCompare sorts column 0 by that index, not by the timestamp text.
                int rIndex = 0;
                foreach (SystemDataInfo info in analyseResult)
                {
                    // タイムスタンプ
                    string datetime;
                    // This must match UTCCheckBoxCheckedChanged and ExportToCsv: local time
                    // normally, UTC when the box is checked.
                    datetime = info.PlcDateTime.ToString(Resources.DateFormat);

                    if (this.UTCCheckBox.Checked)
                    {
                        datetime = info.PlcDateTime.ToUniversalTime().ToString(Resources.DateFormat);
                    }

                    // イベント
                    this.SystemDataGridView.Rows.Add(datetime, info.ErrorName);

                    // ソート用タグでインデックスを付与
                    this.SystemDataGridView.Rows[rIndex].Cells[0].Tag = rIndex;

                    // 行情報の付与
                    this.SystemDataGridView.Rows[rIndex++].Tag = info;
                }

                // 一度でソート
                this.SystemDataGridView.Sort(this.SystemDataGridView.Columns[0], System.ComponentModel.ListSortDirection.Descending);

                // 一行選択
                if (this.SystemDataGridView.Rows.Count > 0)
                {
                    // Deselecting first means setting Selected raises SelectionChanged even if row
                    // 0 was already selected. That handler refills Explain, which was cleared
                    // above.
                    this.SystemDataGridView.Rows[0].Selected = false;
                    this.SystemDataGridView.Rows[0].Selected = true;
                }
            }

            return true;
        }

        /// <summary>
        /// ウィンドウ選択状態に基づいてのキー入力
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="keyData">キー</param>
        /// <returns>キーハンドルの有無</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Esc
            if ((msg.Msg == 0x100) || (msg.Msg == 0x104)) // WM_KEYDOWN, WM_SYSKEYDOWN
            {
                // This runs only on key-down messages, so Escape closes the form once per press.
                if (keyData == Keys.Escape)
                {
                    this.Close();
                }
            }

            // This always returns false, so every key, including Escape, is still passed on for
            // normal processing.
            return false;
        }

        private void HistoryClearButtonClick(object sender, EventArgs e)
        {
            // 警告メッセージ
            var result = SystemInstances.Engine.MessageService.Prompt(Resources.historyClearComfirm, PromptChoice.OKCancel, PromptResult.OK);
            // On cancel nothing is sent and the buttons stay enabled.
            if (result != PromptResult.OK)
            {
                return;
            }

            // The buttons stay disabled while the clear command and the reload run, so a second
            // clear or export cannot start in between.
            this.EnableSetting(false);

            // 履歴クリアコマンド
            CommandInfo cmdInfo = new CommandInfo();
            cmdInfo.VendorId = OnlineCommunications.VENDORID;
            cmdInfo.ServiceGroup = OnlineCommunications.SERVICEGROUP;
            cmdInfo.ServiceGroupReply = OnlineCommunications.SERVICEGROUPREPLY;
            cmdInfo.CommandCode = OnlineCommunications.COMMANDHISTORYCLEAR;
            cmdInfo.TagId = OnlineCommunications.TAGHISTORYCLEAR;

            cmdInfo = OnlineCommunications.SendCommand(cmdInfo);
            if (!cmdInfo.Success)
            {
                // The resource text and the device error text are joined with no separator.
                SystemInstances.Engine.MessageService.Error(string.Format("{0}{1}", Resources.HistoryClearFailed, cmdInfo.ErrMessage));
            }
            else
            {
                // On success the history is read again, so the grid shows the cleared state.
                this.UpdateButtonClick(null, null);
            }

            this.EnableSetting(true);
        }

        private void EnableSetting(bool isEnable)
        {
            this.updateButton.Enabled = isEnable;
            this.historyClearButton.Enabled = isEnable;
            this.UTCCheckBox.Enabled = isEnable;
            this.ExportButton.Enabled = isEnable;
        }

        private void UpdateButtonClick(object sender, EventArgs e)
        {
            // 履歴取得コマンド
            CommandInfo cmdInfo = new CommandInfo();
            cmdInfo.VendorId = OnlineCommunications.VENDORID;
            cmdInfo.ServiceGroup = OnlineCommunications.SERVICEGROUP;
            cmdInfo.ServiceGroupReply = OnlineCommunications.SERVICEGROUPREPLY;
            cmdInfo.CommandCode = OnlineCommunications.COMMANDHISTORY;
            cmdInfo.TagId = OnlineCommunications.TAGHISTORY;

            cmdInfo = OnlineCommunications.SendCommand(cmdInfo);

            // The result of SetData is ignored, so an unreadable reply leaves the previous rows in
            // place.
            this.SetData(cmdInfo);
        }

        private void EventDataGridViewSelectionChanged(object sender, EventArgs e)
        {
            DataGridView dgView = sender as DataGridView;

            if (dgView != null)
            {
                // Rows without a SystemDataInfo tag leave Explain unchanged.
                if ((dgView.SelectedRows.Count > 0)
                    && (dgView.SelectedRows[0].Tag != null))
                {
                    SystemDataInfo info = dgView.SelectedRows[0].Tag as SystemDataInfo;
                    if (info != null)
                    {
                        this.Explain.Text =
                            string.Format(
                            "{0}: {1} \r\n\r\n{2}: {3}",
                            Resources.InfoHead_ErrorNum, info.ErrorNum,
                            Resources.InfoHead_explain, info.Explain);
                    }
                }
            }
        }

        private void UTCCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // Each cell is rebuilt from the row's SystemDataInfo, not from its current text, so
            // toggling repeatedly never converts a time twice.
            for (int i = 0; i < this.SystemDataGridView.RowCount; i++)
            {
                SystemDataInfo info = this.SystemDataGridView.Rows[i].Tag as SystemDataInfo;

                if (this.UTCCheckBox.Checked)
                {
                    this.SystemDataGridView.Rows[i].Cells[0].Value =
                        info.PlcDateTime.ToUniversalTime().ToString(Resources.DateFormat);
                }
                else
                {
                    this.SystemDataGridView.Rows[i].Cells[0].Value =
                        info.PlcDateTime.ToString(Resources.DateFormat);
                }
            }
        }

        /// <summary>
        /// 出力ボタン
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void ExportButtonClick(object sender, EventArgs e)
        {
            this.ExportToCsv();
        }

        /// <summary>
        /// CSVで出力
        /// </summary>
        private void ExportToCsv()
        {
            SaveFileDialog sf = new SaveFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Filter = "csv|*.csv",
                DefaultExt = "csv",
                FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv"
            };

            if (sf.ShowDialog() == DialogResult.OK)
            {
                DataGridView dgView = this.SystemDataGridView;

                List<string> csv = new List<string>();
                // These nine header names must stay in the same order as the nine row fields
                // written below.
                csv.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}",
                        Resources.InfoHead_timeStamp,
                        Resources.InfoHead_event,
                        Resources.InfoHead_explain,
                        Resources.InfoHead_ErrorNum,
                        Resources.InfoHead_ErrorCode,
                        Resources.InfoHead_Characteristic1,
                        Resources.InfoHead_Characteristic2,
                        Resources.InfoHead_Characteristic3,
                        Resources.InfoHead_Characteristic4));

                List<SystemDataInfo> analyseResult = this.SystemDataGridView.Tag as List<SystemDataInfo>;

                // With no result list, or an empty one, the file holds only the header line.
                if (analyseResult != null && analyseResult.Count > 0)
                {
                    // This walks the grid rows, not the list, so the file follows the sort order
                    // currently shown.
                    foreach (DataGridViewRow row in dgView.Rows)
                    {
                        SystemDataInfo info = (SystemDataInfo)row.Tag;

                        string datetime = info.PlcDateTime.ToString(Resources.DateFormat);

                        if (this.UTCCheckBox.Checked)
                        {
                            datetime = info.PlcDateTime.ToUniversalTime().ToString(Resources.DateFormat);
                        }

                        csv.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8}",
                            datetime,
                            info.ErrorName,
                            info.Explain,
                            info.ErrorNum,
                            info.ErrorCode,
                            info.ExValue1,
                            info.ExValue2,
                            info.ExValue3,
                            info.ExValue4));
                    }
                }

                // Encoding.UTF8 writes a byte order mark at the start of the file.
                System.IO.File.WriteAllLines(sf.FileName, csv.ToArray(), System.Text.Encoding.UTF8);
            }
        }

        private void SystemDataHisView_Load(object sender, EventArgs e)
        {
            // Opening the form fetches the history at once.
            this.UpdateButtonClick(sender, e);
        }

        private void SystemDataHisView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the form, including through Escape, calls EndAsync.
            OnlineCommunications.EndAsync();
        }

        private void TimeSortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            int     columnIndex = e.Column.Index;
            int     index1 = e.RowIndex1;
            int     index2 = e.RowIndex2;
            DataGridView dgView = this.SystemDataGridView;

            // Column 0 compares the position tags set in SetData, so timestamps sort in their
            // received order whatever the date format or UTC setting.
            if (columnIndex == 0)
            {
                int val1 = Convert.ToInt16(SystemDataGridView.Rows[e.RowIndex1].Cells[columnIndex].Tag);
                int val2 = Convert.ToInt16(SystemDataGridView.Rows[e.RowIndex2].Cells[columnIndex].Tag);
                if (val1 > val2)
                {
                    e.SortResult = 1;
                }
                else if (val1 == val2)
                {
                    e.SortResult = 0;
                }
                else
                {
                    e.SortResult = -1;
                }

                e.Handled = true;
            }
            else
            {
                // Other columns compare their text. Equal texts fall back to the position tag in
                // column 0, so their order among themselves is fixed.
                SortOrder sortOrder = this.SystemDataGridView.Columns[columnIndex].HeaderCell.SortGlyphDirection;

                if (sortOrder == SortOrder.Ascending)
                {
                    if (string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString()) != 0)
                    {
                        e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                    }
                    else
                    {
                        if (Convert.ToInt32(dgView.Rows[index1].Cells[0].Tag)
                            > Convert.ToInt32(dgView.Rows[index2].Cells[0].Tag))
                        {
                            e.SortResult = 1;
                        }
                        else
                        {
                            e.SortResult = -1;
                        }
                    }
                }
                else
                {
                    if (string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString()) != 0)
                    {
                        e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                    }
                    else
                    {
                        if (Convert.ToInt32(dgView.Rows[index1].Cells[0].Tag)
                            > Convert.ToInt32(dgView.Rows[index2].Cells[0].Tag))
                        {
                            e.SortResult = 1;
                        }
                        else
                        {
                            e.SortResult = -1;
                        }
                    }
                }

                e.Handled = true;
            }
        }
    }
}
