/*
 * Builds and updates a fixed two-column, ten-row error table in a DataGridView passed to Init. Row
 * 0 holds the axis error, row 1 the drive error, row 2 the RTEX error and row 3 the function-block
 * error summary, and rows 4–9 are detail rows for up to six function-block errors. Init must run
 * before any Refresh call, because every row getter indexes dgvError directly. RefreshDwError,
 * RefreshDriverError and RefreshFBError place CellValue objects with an error or no-error icon in
 * column 1. Clicking the summary label toggles isShowAllFbe between showing only the first error
 * in the summary row and expanding one detail row per stored error.
 */
using System;
using System.Collections;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning.Column;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning.Watch.Vo;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using RtexResources = Lorvolin.GMProgrammer.GMRTEX.Properties.Resources;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.View
{
    public class DataGridErrorView
    {
        private DataGridView dgvError;
        /// <summary>
        /// The last list given to RefreshFBError, kept so the click handler can expand or collapse
        /// without new data; it starts empty and holds FbeFBError entries.
        /// </summary>
        private ArrayList fbeErrorList = new ArrayList();
        private bool hasInited = false;
        /// <summary>
        /// False means collapsed (the summary row shows the first error and the detail rows are
        /// hidden); true means expanded (the detail rows are visible and the summary value cell is
        /// blank).
        /// </summary>
        private bool isShowAllFbe = false;

        public DataGridErrorView()
        {
        }

        public void Init(DataGridView datadgvError)
        {
            // A repeat call with the same grid does nothing; a different grid gets its own
            // columns, rows and click handler.
            if (hasInited && this.dgvError == datadgvError)
            {
                return;
            }
            hasInited = true;
            this.dgvError = datadgvError;
            
            DataGridViewIconTextColumn iconTextColumn1 = new DataGridViewIconTextColumn();
            this.dgvError.Columns.Add(iconTextColumn1);
            // The width is set after Add; the second column uses Fill, so it takes whatever width
            // remains.
            iconTextColumn1.Width = 110;
            iconTextColumn1.SortMode = DataGridViewColumnSortMode.NotSortable;
            iconTextColumn1.HeaderText = Resources.ErrKind;
            DataGridViewIconTextColumn iconTextColumn2 = new DataGridViewIconTextColumn();
            this.dgvError.Columns.Add(iconTextColumn2);
            iconTextColumn2.Width = 402;
            iconTextColumn2.SortMode = DataGridViewColumnSortMode.NotSortable;
            iconTextColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            iconTextColumn2.HeaderText = Resources.ErrContext;

            // These four always-visible rows become indices 0–3, which the Get*Row helpers rely
            // on.
            for (int index = 0; index < 4; ++index)
            {
                this.dgvError.Rows.Add();
            }
            // Six hidden rows become indices 4–9, the function-block detail rows; they are shown
            // only when the summary is expanded.
            for (int index = 0; index < 6; ++index)
            {
                this.dgvError.Rows.Add();
                this.dgvError.Rows[this.dgvError.RowCount - 1].Visible = false;
            }
            DataGridViewRow berrorRow = this.GetBErrorRow();
            if (berrorRow.Cells[0] is DataGridViewIconTextCell cell1)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = Resources.AxisErr;
                cell1.Value = cellValue;
            }
            DataGridViewRow driverErrorRow = this.GetDriverErrorRow();
            if (driverErrorRow.Cells[0] is DataGridViewIconTextCell cell2)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = Resources.DriveErr;
                cell2.Value = cellValue;
            }
            DataGridViewRow rtexErrorRow = this.GetRtexErrorRow();
            if (rtexErrorRow.Cells[0] is DataGridViewIconTextCell cell3)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = Resources.RTEXErr;
                cell3.Value = cellValue;
            }
            if (rtexErrorRow.Cells[1] is DataGridViewIconTextCell cell4)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = string.Empty;
                cell4.Value = cellValue;
            }
            DataGridViewRow fbErrorSumRow = this.GetFBErrorSumRow();
            if (fbErrorSumRow.Cells[0] is DataGridViewIconTextCell cell5)
            {
                CellValue cellValue = new CellValue();
                // On the first Init isShowAllFbe is still false, so the summary starts with the
                // collapsed label.
                if (isShowAllFbe)
                {
                    cellValue.TextValue = Resources.FBSubErr;
                }
                else
                {
                    cellValue.TextValue = Resources.FBPlusErr;
                }
                cell5.Value = cellValue;
            }
            DataGridViewRow[] fbErrorDetailRows = this.GetFBErrorDetailRows();
            for (int index = 0; index < fbErrorDetailRows.Length; ++index)
            {
                DataGridViewRow row = fbErrorDetailRows[index];
                if (row.Cells[0] is DataGridViewIconTextCell cell6)
                {
                    CellValue cellValue = new CellValue();
                    // Each detail label is indented with spaces and shows its position, for
                    // example "        [2]" for the third detail row.
                    cellValue.TextValue = "        [" + index.ToString() + "]";
                    cell6.Value = cellValue;
                }
            }
            dgvError.CellClick += DgvErrorCellClick;
        }

        /// <summary>
        /// Fills the axis-error value cell: for example, ID 17 with text "x" shows "17 : x" with
        /// the error icon, while ID 0 shows the localized SMC_NO_ERROR text with the no-error icon,
        /// whatever bError holds.
        /// </summary>
        public void RefreshDwError(uint dwErrorID, string bError)
        {
            string str1 = dwErrorID.ToString();
            if (!string.IsNullOrEmpty(bError))
            {
                str1 = str1 + " : " + bError;
            }
            DataGridViewRow berrorRow = this.GetBErrorRow();
            if (berrorRow.Cells[1] is DataGridViewIconTextCell cell)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = str1;
                if (dwErrorID == 0U)
                {
                    cellValue.Icon = RtexResources.CMS_ERR_NOERR;
                    cellValue.TextValue = Resources.ResourceManager.GetString("SMC_NO_ERROR", Resources.Culture);
                }
                else
                {
                    cellValue.Icon = RtexResources.CMS_ERR_ERR;
                }
                cell.Value = cellValue;
            }
        }

        /// <summary>
        /// Same layout as RefreshDwError for the drive row, but here "no error" is the exact string
        /// "0"; driveErrId must not be null, since Equals is called on it.
        /// </summary>
        public void RefreshDriverError(string driveErrId, string driveErrStr)
        {
            string str = driveErrId;
            if (!string.IsNullOrEmpty(driveErrStr))
            {
                str = str + " : " + driveErrStr;
            }
            DataGridViewRow driverErrorRow = this.GetDriverErrorRow();
            if (driverErrorRow.Cells[1] is DataGridViewIconTextCell cell)
            {
                CellValue cellValue = new CellValue();
                cellValue.TextValue = str;
                if (driveErrId.Equals("0"))
                {
                    cellValue.Icon = RtexResources.CMS_ERR_NOERR;
                    cellValue.TextValue = Resources.ResourceManager.GetString("SMC_NO_ERROR", Resources.Culture);
                }
                else
                {
                    cellValue.Icon = RtexResources.CMS_ERR_ERR;
                }
                cell.Value = cellValue;
            }
        }

        /// <summary>
        /// The list must be non-null and hold only FbeFBError entries with non-null WIDs; it
        /// replaces the stored list used by the click handler.
        /// </summary>
        public void RefreshFBError(ArrayList fbeErrorList1)
        {
            fbeErrorList = fbeErrorList1; 
            DataGridViewRow fbErrorSumRow = this.GetFBErrorSumRow();
            if (fbErrorSumRow.Cells[1] is DataGridViewIconTextCell cell)
            {
                CellValue cellValue = new CellValue();
                // When expanded, or when the list is empty, the summary value cell gets a blank
                // CellValue; otherwise it mirrors the first error.
                if ((fbeErrorList.Count > 0) && (!isShowAllFbe))
                {
                    FbeFBError fbeFb = (FbeFBError)fbeErrorList[0];
                    if (fbeFb.WID.Equals("SMC_ERROR.SMC_NO_ERROR"))
                    {
                        cellValue.Icon = RtexResources.CMS_ERR_NOERR;
                    }
                    else
                    {
                        cellValue.Icon = RtexResources.CMS_ERR_ERR;
                    }
                    cellValue.TextValue = GetFBErrorDetailComment(fbeFb.WID);
                }
                cell.Value = cellValue;
            }
            DataGridViewRow[] fbErrorDetailRows = this.GetFBErrorDetailRows();
            // At most six entries are written, one per detail row; any further entries are not
            // displayed.
            for (int index = 0; index < fbeErrorList.Count && index < 6; ++index)
            {
                if (fbErrorDetailRows[index].Cells[1] is DataGridViewIconTextCell cell1)
                {
                    CellValue cellValue = new CellValue();
                    FbeFBError fbeFb = (FbeFBError)fbeErrorList[index];
                    if (fbeFb.WID.Equals("SMC_ERROR.SMC_NO_ERROR"))
                    {
                        cellValue.Icon = RtexResources.CMS_ERR_NOERR;
                    }
                    else
                    {
                        cellValue.Icon = RtexResources.CMS_ERR_ERR;
                    }
                    cellValue.TextValue = GetFBErrorDetailComment(fbeFb.WID);
                    cell1.Value = cellValue;
                }
                // While collapsed, the visibility of the detail rows is left untouched, so they
                // stay hidden until the summary is clicked.
                if (isShowAllFbe)
                {
                    fbErrorDetailRows[index].Visible = true;
                }
            }
            if (isShowAllFbe)
            {
                // When expanded, rows past the new list length are hidden; for example, two errors
                // leave detail rows 4 and 5 visible and hide rows 6–9, whose old values stay in
                // place.
                for (int index = fbeErrorList.Count; index < fbErrorDetailRows.Length; ++index)
                {
                    fbErrorDetailRows[index].Visible = false;
                }
            }
        }

        /// <summary>
        /// Turns an ID such as "SMC_ERROR.SMC_NO_ERROR" into the resource key "SMC_NO_ERROR" and
        /// returns its localized text; a missing or empty resource, or an exception during the
        /// lookup, falls back to the raw ID, and a null or empty ID gives an empty string.
        /// </summary>
        private string GetFBErrorDetailComment(string strID)
        {
            if (string.IsNullOrEmpty(strID))
            {
                return string.Empty;
            }

            try
            {
                var str = Resources.ResourceManager.GetString(strID.Replace("SMC_ERROR.", string.Empty), Resources.Culture);
                if (!string.IsNullOrEmpty(str))
                {
                    return str;
                }

                return strID;
            }
            catch
            {}

            return strID;
        }

        /// <summary>
        /// The row getters use the fixed indices created by Init, so they must stay in step with
        /// the order in which rows are added there.
        /// </summary>
        private DataGridViewRow GetBErrorRow()
        {
            return this.dgvError.Rows[0];
        }

        private DataGridViewRow GetDriverErrorRow()
        {
            return this.dgvError.Rows[1];
        }

        private DataGridViewRow GetRtexErrorRow()
        {
            return this.dgvError.Rows[2];
        }

        private DataGridViewRow GetFBErrorSumRow()
        {
            return this.dgvError.Rows[3];
        }

        private DataGridViewRow[] GetFBErrorDetailRows()
        {
            // Detail rows always map to grid rows 4–9, in order.
            DataGridViewRow[] dataGridViewRowArray = new DataGridViewRow[6];
            for (int index = 0; index < 6; ++index)
            {
                dataGridViewRowArray[index] = this.dgvError.Rows[index + 4];
            }
            return dataGridViewRowArray;
        }

        private void DgvErrorCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (fbeErrorList == null)
            {
                return;
            }

            // Only the summary label cell (row 3, column 0) toggles the view; the row index is
            // hard-coded to match GetFBErrorSumRow.
            if (e.RowIndex == 3 && e.ColumnIndex == 0)
            {
                DataGridViewRow fbErrorSumRow = this.GetFBErrorSumRow();
                if (fbErrorSumRow.Cells[0] is DataGridViewIconTextCell cell)
                {
                    CellValue cellValue = (CellValue) cell.Value;
                    if (isShowAllFbe == false)
                    {
                        DataGridViewRow[] fbErrorDetailRows = this.GetFBErrorDetailRows();
                        // Expanding shows one detail row per stored error, up to six, switches the
                        // label to the collapse text and blanks the summary value cell.
                        for(int index = 0; index < fbErrorDetailRows.Length && index < fbeErrorList.Count; index++)
                        {
                            fbErrorDetailRows[index].Visible = true;
                        }
                        cellValue = new CellValue();
                        cellValue.TextValue = Resources.FBSubErr;
                        cell.Value = cellValue;

                        cell = fbErrorSumRow.Cells[1] as DataGridViewIconTextCell;
                        cellValue = new CellValue();
                        if (cell != null)
                        {
                            cell.Value = cellValue;
                        }

                        isShowAllFbe = true;
                    }
                    else
                    {
                        // Collapsing hides all six detail rows and restores the first-error
                        // summary, using the same icon and text rules as RefreshFBError.
                        DataGridViewRow[] fbErrorDetailRows = this.GetFBErrorDetailRows();
                        for (int index = 0; index < fbErrorDetailRows.Length; ++index)
                        {
                            fbErrorDetailRows[index].Visible = false;
                        }

                        cellValue = new CellValue();
                        cellValue.TextValue = Resources.FBPlusErr;
                        cell.Value = cellValue;

                        cell = fbErrorSumRow.Cells[1] as DataGridViewIconTextCell;

                        cellValue = new CellValue();
                        if (fbeErrorList.Count > 0)
                        {
                            FbeFBError fbeFb = (FbeFBError) fbeErrorList[0];
                            if (fbeFb.WID.Equals("SMC_ERROR.SMC_NO_ERROR"))
                            {
                                cellValue.Icon = RtexResources.CMS_ERR_NOERR;
                            }
                            else
                            {
                                cellValue.Icon = RtexResources.CMS_ERR_ERR;
                            }

                            cellValue.TextValue = GetFBErrorDetailComment(fbeFb.WID);
                        }

                        if (cell != null)
                        {
                            cell.Value = cellValue;
                        }

                        this.isShowAllFbe = false;
                    }
                }
            }
        }
    }
}
