using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    public partial class CAMGraphWindow : UserControl
    {
        //处理表格选择项发生变化的事件
        void OnSelectionChanged(object sender, EventArgs e)
        {
            // Skipped while Deletebtn_Click refreshes the table; that method calls this handler
            // once afterwards.
            if (deleteSegmentFlag)
                return;
            // With nothing selected, any list selection in the editor is dropped and every row
            // button is disabled.
            if (_table.SelectedNodes.Count < 1)
            {
                if (_editor.Selection is ArrayList)
                {
                    _editor.Selection = null;
                    _editor.TableSelection = null;
                }

                _editor.TableSelection = null;
                Insertdownbtn.Enabled = false;
                Insertupbtn.Enabled = false;
                Deletebtn.Enabled = false;
                settingbtn.Enabled = false;
            }

            else
            {
                Deletebtn.Enabled = true; //删除按钮始终使能
                _3S.ElreVia.CAMObject.ICAMObject segobject = _editor.GetCAMObject(true);
                List<Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment> allSegments = new List<Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment>();
                // Returns before UpdateObject; Deletebtn keeps the enabled state set just above.
                if (segobject == null)
                {
                    return;
                }

                (_table.GetModelNode(_table.SelectedNodes[0]) as CAMTableEntryNode).DisableMultiSelectEvent -= CAMGraphWindow_DisableMultiSelectEvent;
                (_table.GetModelNode(_table.SelectedNodes[0]) as CAMTableEntryNode).DisableMultiSelectEvent += CAMGraphWindow_DisableMultiSelectEvent;
                // The node's DisableMultiSelectEvent handler was removed and added again just
                // above, so it stays attached only once however often the selection changes.
                Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment cs = (_table.GetModelNode(_table.SelectedNodes[0]) as CAMTableEntryNode).ItemData as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment;
                if (cs != null)
                {
                    _editor.TableSelection = _table.FocusedNode;
                    int row = segobject.GetIndexOfSegment(cs);
                    // A segment not found in the object gives -1; the buttons then keep their last
                    // state.
                    if (row < 0) return;

                    if (row == 0)                            //如果被选择的是第一行
                    {
                        _3S.ElreVia.CAMObject.ICAMSegment nextrowSegment = segobject.GetSegment(row + 1);
                        // Inserting below needs room: the next end point must lie at least 2 *
                        // _cEpsilon beyond this one. Without a next segment it stays enabled.
                        Insertdownbtn.Enabled = !((null != nextrowSegment && nextrowSegment.EndPoint.X - cs.EndPoint.X < 2 * _cEpsilon));  //两条轨迹线段的距离插值
                        // On the first row the room above is this segment's own length.
                        Insertupbtn.Enabled = !(cs.EndPoint.X - cs.StartPoint.X < 2 * _cEpsilon);
                        // Only floating trapezoid segments have a settings dialog, matching
                        // SettingBtn_Click.
                        settingbtn.Enabled = (segobject.GetSegment(row).SegmentType.Contains("Floating Trapezoid"));
                    }
                    else if (row == (segobject.NumberOfSegments - 1))        //如果被选择的是最后一行
                    {
                        _3S.ElreVia.CAMObject.ICAMSegment lastrowSegment = segobject.GetSegment(row - 1);
                        // Below the last segment there is always room.
                        Insertdownbtn.Enabled = true;
                        // Room above is the distance from the previous segment's end point.
                        Insertupbtn.Enabled = !((null != lastrowSegment && cs.EndPoint.X - segobject.GetSegment(row - 1).EndPoint.X < 2 * _cEpsilon));
                        settingbtn.Enabled = (segobject.GetSegment(row).SegmentType.Contains("Floating Trapezoid"));
                    }
                    else                                     //如果被选择的是中间的轨迹
                    {
                        // Middle rows check both neighbours by the same 2 * _cEpsilon rule.
                        Insertdownbtn.Enabled = !(segobject.GetSegment(row + 1).EndPoint.X - cs.EndPoint.X < 2 * _cEpsilon);
                        Insertupbtn.Enabled = !(cs.EndPoint.X - segobject.GetSegment(row - 1).EndPoint.X < 2 * _cEpsilon);
                        settingbtn.Enabled = (segobject.GetSegment(row).SegmentType.Contains("Floating Trapezoid"));
                    }
                }
                else
                {
                    // The selected row holds no segment. Only inserting below can apply, judged by
                    // the length of the first segment; a null first segment allows it.
                    _3S.ElreVia.CAMObject.ICAMSegment cs1 = segobject.GetSegment(0);
                    Insertdownbtn.Enabled = Insertdownbtn.Enabled = (cs1 == null || !(cs1.EndPoint.X - cs1.StartPoint.X < 2 * _cEpsilon));
                    Insertupbtn.Enabled = false;
                    Deletebtn.Enabled = false;
                    settingbtn.Enabled = false;
                }

                //选中多个直接设置所有按钮为不可用
                if (_table.SelectedNodes != null && _table.SelectedNodes.Count > 1)
                {
                    // Several rows selected: insert and settings are off; delete keeps its state.
                    Insertdownbtn.Enabled = false;
                    Insertupbtn.Enabled = false;
                    settingbtn.Enabled = false;
                }

                //不能删除完所有的线段
                if (_table.SelectedNodes != null && _table.SelectedNodes.Count == segobject.NumberOfSegments)
                    Deletebtn.Enabled = false;

                //如果是中断AXIS不能增删改线段
                Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject inobject = segobject as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject;
                // Delete keeps its state here; only insert and settings are turned off.
                if (inobject != null && inobject.HasSegRotary())
                {
                    Insertdownbtn.Enabled = false;
                    Insertupbtn.Enabled = false;
                    settingbtn.Enabled = false;
                }


                // i steps through SelectedNodes as matching rows are met, so every selected
                // segment is matched only if the selection is in table order. i stops at the last
                // index.
                int i = 0;
                _editor.Selection = null; //selectionType为circlecsv 后面的选中才会生效
                foreach (_3S.ElreVia.Controls.Controls.TreeTableViewNode node in _table.Nodes)
                {
                    if (_table.GetModelNode(node) is CAMTableEntryNode)
                    {
                        CAMTableEntryNode tnode = _table.GetModelNode(node) as CAMTableEntryNode;
                        Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment nodeSegment = tnode.ItemData as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment;
                        if (nodeSegment != null)
                        {
                            // Unfinished segments are collected from the whole table, selected or
                            // not.
                            if (!nodeSegment.IsCompeleted)
                            {
                                allSegments.Add(nodeSegment);
                            }
                            if (((_table.GetModelNode(_table.SelectedNodes[i]) as CAMTableEntryNode).ItemData
                                is Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment)
                                 && (nodeSegment).Equals(
                                (_table.GetModelNode(_table.SelectedNodes[i]) as CAMTableEntryNode).ItemData)
                                
                                )
                            {
                                // Only completed segments go into the graph selection. An
                                // ArrayList selection is changed through ModifySelection;
                                // otherwise it is replaced.
                                if (nodeSegment.IsCompeleted)
                                {
                                    if (_editor.Selection is ArrayList)
                                        _editor.ModifySelection(nodeSegment, false);
                                    else
                                        _editor.Selection = nodeSegment;
                                }
                                i = (i >= _table.SelectedNodes.Count - 1) ? _table.SelectedNodes.Count - 1 : i + 1;
                            }
                        }
                    }
                }

                // Any unfinished segment in the table locks all buttons. Delete comes back only
                // when a single unfinished segment is the selection.
                if (allSegments.Count > 0)
                {
                    Insertdownbtn.Enabled = false;
                    Insertupbtn.Enabled = false;
                    settingbtn.Enabled = false;
                    Deletebtn.Enabled = false;

                    Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment aa = (_table.GetModelNode(_table.SelectedNodes[0]) as CAMTableEntryNode).ItemData as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment;
                    if ((aa != null) && (!aa.IsCompeleted))
                    {
                        if ((_table.SelectedNodes == null) || (_table.SelectedNodes.Count <= 1))
                        {
                            Deletebtn.Enabled = true;
                        }
                    }
                }
            }

            // Runs for every path that gets here, the empty selection included.
            UpdateObject(true,true,true,true);

        }


        /// <summary>
        /// Attached to the selected table node in OnSelectionChanged.
        /// </summary>
        private void CAMGraphWindow_DisableMultiSelectEvent()
        {

            //模拟鼠标单击 以使DataGridView的滚动条正常响应操作
            mouse_event(0x2, 0, 0, 0, 0);
            mouse_event(0x4, 0, 0, 0, 0);


        }

        //句柄卸载事件处理
        void OnHandelDestroyed(object sender, EventArgs e)
        {
            // The timer stops before SaveOptions stores the layout.
            timer.Stop();

            SaveOptions();
        }

        //鼠标双击分割条事件
        private void SplitContainer5_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Resets the split to 60 % of the usable width: width 1004 with splitter width 4 gives
            // 600.
            splitContainer5.SplitterDistance = (int)((splitContainer5.Width - splitContainer5.SplitterWidth) * 0.6);
        }

 

        //在选择项之前增加一条同样的轨迹
        private void Insertupbtn_Click(object sender, EventArgs e)
        {
            if (_table.SelectedNodes == null)
            {
                return;
            }

            int row = _table.GetRowOfNode(_table.SelectedNodes[0]);
            _3S.ElreVia.CAMObject.ICAMObject segobject = _editor.GetCAMObject(true);
            // Row 0 inserts nothing, but the tab windows are refreshed anyway.
            if (row > 0)
            {
                if (segobject != null)
                {
                    // Undo is saved before the change. Row r shows segment r - 1, as
                    // Deletebtn_Click reads it, so row - 2 is the segment before the selected one.
                    _editor.SaveCAMForUndo(segobject);
                    (segobject as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject).InsertSegment(segobject.GetSegment(row - 2) as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment);
                }
            }

            _editor.UpdateTabWindows();
        }

        //在选择项之后增加一条同样的轨迹
        private void Insertdownbtn_Click(object sender, EventArgs e)
        {
            // Without a selection nothing is inserted or refreshed.
            if (_table.SelectedNodes.Count <= 0)
                return;
            int row = _table.GetRowOfNode(_table.SelectedNodes[0]);
            _3S.ElreVia.CAMObject.ICAMObject segobject = _editor.GetCAMObject(true);
            if (segobject != null)
            {

                // Undo is saved before the change; row - 1 is the selected segment itself.
                _editor.SaveCAMForUndo(segobject);
                (segobject as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMObject).InsertSegment(segobject.GetSegment(row - 1) as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment);
            }
            _editor.UpdateTabWindows();
        }

        //删除选择的所有轨迹
        private void Deletebtn_Click(object sender, EventArgs e)
        {
            if (_table.SelectedNodes.Count <= 0)
                return;

            _3S.ElreVia.CAMObject.ICAMObject segobject = _editor.GetCAMObject(true);
            // Undo is saved before any deletion, even if DeleteObject then fails.
            _editor.SaveCAMForUndo(segobject);
            try
            {
                List<_3S.ElreVia.CAMObject.ICAMSegment> list = new List<_3S.ElreVia.CAMObject.ICAMSegment>();
                // Collects the segments from the last selected node to the first; all are deleted
                // in one call.
                for (int num = _table.SelectedNodes.Count - 1; num >= 0; num--)
                {
                    int row = _table.GetRowOfNode(_table.SelectedNodes[num]);
                    list.Add(segobject.GetSegment(row - 1));
                }
                segobject.DeleteObject(list);
            }
            catch (Exception ex)
            {
                // A failure is shown as a message; the selection reset and refresh below still
                // run.
                _3S.ElreVia.Controls.MessageBoxes.DisplayMessage.Error(ex.Message);
            }

            _editor.Selection = null;

            // Set around the refresh so the selection events it causes are ignored; the handler
            // then runs once on the final table.
            deleteSegmentFlag = true;
            _editor.UpdateTabWindows();
            deleteSegmentFlag = false;
            OnSelectionChanged(null, null);
        }


        //从设置文件中获取各种值
        private void GetHistoryValue()
        {
            // Each pane is held at 25 pixels or more. For panes 3 and 4 the stored option itself
            // is corrected before use.
            splitContainer1.SplitterDistance = OptionsHelper.PositionHeight;
            if (splitContainer1.SplitterDistance < 25)
            {
                splitContainer1.SplitterDistance = 25;
            }

            splitContainer2.SplitterDistance = OptionsHelper.VelocityHeight;
            if (splitContainer2.SplitterDistance < 25)
            {
                splitContainer2.SplitterDistance = 25;
            }

            if (OptionsHelper.AccelerationHeight < 25)
            {
                OptionsHelper.AccelerationHeight = 25;
            }
            splitContainer3.SplitterDistance = OptionsHelper.AccelerationHeight;
            if (OptionsHelper.JerkHeight < 25)
            {
                OptionsHelper.JerkHeight = 25;
            }
            splitContainer4.SplitterDistance = OptionsHelper.JerkHeight;

            // SpliterDistance is a fraction of the width: 0.6 with width 1000 gives 600.
            splitContainer5.SplitterDistance =(int)(OptionsHelper.SpliterDistance * splitContainer5.Width*1);


        }

        //保存制定控件的高度属性
        void SetHistoryValue()
        {
            // GetSaftyHeight scales from these remembered heights.
            split1distance = splitContainer1.SplitterDistance;
            split2distance = splitContainer2.SplitterDistance;
            split3distance = splitContainer3.SplitterDistance;
            split4distance = splitContainer4.SplitterDistance;
            panelHeight = split1distance + split2distance + split3distance + split4distance;
        }

        //设置显示横坐标的lable位置相对于控件
        private void SetAxisLabelLocation()
        {
            // Each axis label sits 15 pixels above the bottom of its graph.
            xPositionLabel.Top = _pbPosition.Height - 15;
            xVelocityLabel.Top = _pbVelocity.Height - 15;
            xAccelerationLabel.Top = _pbAcceleration.Height - 15;
            xJerkLabel.Top = _pbJerk.Height - 15;
        }

        //设置默认的控件高度
        void SetFittingValue()
        {
            // Same 25 pixel minimum as when loading the stored values.
            int defaultHeight = 0;
            defaultHeight = (GetSplit1Distance() < 25) ? 25 : GetSplit1Distance();
            splitContainer1.SplitterDistance = defaultHeight;
            splitContainer1.ResumeLayout();
            defaultHeight = (GetSplit2Distance() < 25) ? 25 : GetSplit2Distance();
            splitContainer2.SplitterDistance = defaultHeight;
            splitContainer2.ResumeLayout();
            defaultHeight = (GetSplit3Distance() < 25) ? 25 : GetSplit3Distance();
            splitContainer3.SplitterDistance = defaultHeight;
            splitContainer3.ResumeLayout();
            defaultHeight = (GetSplit4Distance() < 25) ? 25 : GetSplit4Distance();
            splitContainer4.SplitterDistance = defaultHeight;
            splitContainer4.ResumeLayout();
        }

        //拉长所有控件的高度
        int GetSaftyHeight()
        {
            // Scales the panes so the smallest reaches 25 pixels: smallest 10 and total 200 give
            // ratio 2.5 and height 500.
            int newPanelHeight = -1;
            int val = -1;
            double ratio = 0;
            if (split1distance <= split2distance) val = split1distance;
            else val = split2distance;
            if (split3distance <= val) val = split3distance;
            if (split4distance <= val) val = split4distance;
            //历史最大拉长比例
            ratio = (double)25 / (double)val;
            newPanelHeight = (int)(ratio * (split1distance + split2distance + split3distance + split4distance));
            return newPanelHeight;
        }

        private void OTreeTableViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            if (_table.SelectedNodes.Count == 0)
                return;

            if (null == contextMenu) return;
            contextMenu.Show(_table, e.Location);
            // Menu items are matched to the buttons by caption text, so their enabled state
            // follows the buttons.
            foreach (ToolStripItem ts in contextMenu.Items)
            {
                if (ts.Text.Equals(Properties.Resources.CAMTableInsertUpbtnName))
                {
                    ts.Enabled = Insertupbtn.Enabled;
                }
                if (ts.Text.Equals(Properties.Resources.CAMTableInsertDownbtnName))
                {
                    ts.Enabled = Insertdownbtn.Enabled;
                }
                if (ts.Text.Equals(Properties.Resources.CAMTableDeletebtnName))
                {
                    ts.Enabled = Deletebtn.Enabled;
                }

            }

        }

        private void OnContextMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Routes to the button handlers by caption text; a menu item whose text differs from
            // the resource does nothing.
            if (item.Text.Equals(Properties.Resources.CAMTableInsertUpbtnName))
            {
                Insertupbtn_Click(null, null);
            }
            if (item.Text.Equals(Properties.Resources.CAMTableInsertDownbtnName))
            {
                Insertdownbtn_Click(null, null);
            }
            if (item.Text.Equals(Properties.Resources.CAMTableDeletebtnName))
            {
                Deletebtn_Click(null, null);
            }
        }


        //向对应的pictureBox控件写值
        private void Position_Paint(object sender, PaintEventArgs e)
        {
            // Draws the axis caption vertically at 15,10 on the graph.
            e.Graphics.DrawString(Properties.Resources.Graph_SlavePos, new System.Drawing.Font("Arial", 8),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black), 15, 10, new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical));
        }

        //向对应的pictureBox控件写值
        private void Velocity_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(Properties.Resources.Graph_SlaveVel, new System.Drawing.Font("Arial", 8),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black), 15, 10, new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical));

        }

        //向对应的pictureBox控件写值
        private void Acceleration_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(Properties.Resources.Graph_SlaveAcc, new System.Drawing.Font("Arial", 8),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black), 15, 10, new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical));

        }

        //向对应的pictureBox控件写值
        private void Jerk_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(Properties.Resources.Graph_SlaveJerk, new System.Drawing.Font("Arial", 8),
            new System.Drawing.SolidBrush(System.Drawing.Color.Black), 15, 10, new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.DirectionVertical));

        }

        private void SettingBtn_Click(object sender, EventArgs e)
        {
            // Only completed floating trapezoid segments open the dialog. The data is saved before
            // it and reverted after it closes, whatever the dialog did.
            Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment cs = (_table.GetModelNode(_table.SelectedNodes[0]) as CAMTableEntryNode).ItemData as Lorvolin.GMCProgrammer.GM.GMCAMObject.IGMCAMSegment;
            if (cs != null && cs.IsCompeleted)
            {
                if (cs.SegmentType.Contains("Floating Trapezoid"))
                {
                    _3S.ElreVia.CAMObject.ICAMObject inobject = _editor.GetCAMObject(true);
                    _editor.SaveCAMDataDataForRevert(inobject);
                    TrapezoidDialog td = new TrapezoidDialog(_table.GetModelNode(_table.SelectedNodes[0]), inobject, _editor);
                    td.ShowDialog();
                    _editor.RevertCAMDataData();
                }
            }
        }

        private void CAMGraphWindow_SizeChanged(object sender, EventArgs e)
        {
            // Counts resizes and stamps the time only while fitting is on; the counter wraps from
            // 65535 back to 0 to stay within a ushort.
            if (fittingSizeCkb.Checked)
            {
                //when size change each time , determine windowMoveFlag is big or small,this flag will be used
                windowMoveFlag = (ushort)((windowMoveFlag >= 65535) ? 0 : windowMoveFlag + 1);
                time = DateTime.Now;
            }

        }

        private void FittingSizeCkb_Click(object sender, EventArgs e)
        {
            if (fittingSizeCkb.Checked)
            {
                // true forces a relayout even when the size is unchanged.
                ChangeSize(true);
            }
        }

        //适应窗口大小
        void ChangeSize(bool skip = false)
        {
            //拉长之前的控件最大高度
            int saftyHeight = GetSaftyHeight();
            // Minimum height is the scaled panes plus the space above them, the four splitters and
            // 50 pixels of margin.
            saftyHeight += graphSettingBtn.Location.Y + graphSettingBtn.Height + 30
                + splitContainer1.SplitterWidth + splitContainer2.SplitterWidth
                + splitContainer3.SplitterWidth + splitContainer4.SplitterWidth + 20;
            // Windows at or below that height, or 190 pixels wide or less, are left as they are.
            if (this.Height <= saftyHeight || this.Width <= 190) { return; }
            // Without skip, nothing happens when the size equals winHeight and winWidth.
            if (!skip && winHeight == this.Height && winWidth == this.Width)
            {
                return;
            }
            // fittingSizeFlag and AutoScroll are on only while DoLayout runs.
            _setFittingFlag = false;
            fittingSizeFlag = true;
            splitContainer5.Width = this.Width - 20;
            this.AutoScroll = true;
            DoLayout(false);
            fittingSizeFlag = false;
            this.AutoScroll = false;
            SetHistoryValue();
        }

        private void Guider_Click(object sender, EventArgs e)
        {
            var guider = _editor.CreatGuider();
            if (guider.Visible)
            {
                guider.Hide();
            }
            else
            {
                guider.Show();
            }
            // Focus goes back to the graph panes after toggling the guider.
            splitContainer1.Focus();
        }

        //查找小数点位置并且取出小数数值
        double Parse(string s)
        {
            _3S.ElreVia.Core.LanguageModel.IConverterFromIEC conv = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            double result = 0;
            try
            {
                // Whole numbers go through long.Parse: "12" gives 12.
                if (s.IndexOf('.') == -1)
                {
                    result = long.Parse(s);
                }
                else
                {
                    object value;
                    _3S.ElreVia.Core.LanguageModel.TypeClass typeClass;
                    int index = s.IndexOf('.');
                    // A trailing point gets a zero, so the converter sees "12.0" for "12.".
                    if (index == s.Length - 1)
                    {
                        string temp = s + "0";
                        conv.GetReal(temp, out value, out typeClass);
                    }
                    else
                    {
                        conv.GetReal(s, out value, out typeClass);
                    }
                    result = (double)value;
                }
            }
            catch
            {
                // Any failure, null input included, gives 0.
                result = 0;
            }
            return result;
        }

        #region Component Designer generated code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion
    }
}
