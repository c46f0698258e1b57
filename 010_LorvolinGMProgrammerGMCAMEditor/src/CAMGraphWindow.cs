/*
 * A user control that lays out four stacked split-container plots and keeps them sized to the
 * window or to saved heights, alongside a tree-table and its tooltips. Splitter moves write each
 * plot height into OptionsHelper and then call DoLayout, which sums those heights to size panel1,
 * docks the containers and resizes each plot. DoLayout sets _bUpdateLayout for its whole run so
 * that SplitterMoved events it raises return at once. The flags widthMoveflag, heigtMoveflag,
 * fittingSizeFlag, firstOpenedFlag and _setFittingFlag are shared across these methods and decide
 * which DoLayout branches run. A timer tick drives hover tooltips for the table and, in fitting
 * mode, resizing after window moves.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.CAMObject;
using Lorvolin.GMProgrammer.GMPlotLib;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
	public partial class CAMGraphWindow : UserControl
	{
		/// <summary>
		/// Adds one axis to the given PlotLib and sets a WhiteSmoke background. Both the X and Y
		/// frontier arrays hold 0 and 360, so the two axes share the same range.
		/// </summary>
		internal static void CreateStandardCAMPlotLibInstance(PlotLib pl)
		{
			Pen blackPen = new Pen(Color.Black, 1.0f);
			object[] axisOrigin = { 0, 360 };
			object[] frontierValues = { 0, 360 };
			pl.AddAxis().EditProperties(new AxisSystemConfigClass(){
				NForceFrontiers = 4,
				PDirection = new Point(1, -1),
				PPen = blackPen,
				PPosition = new Point(-2, 1),
				XFrontiers = axisOrigin,
				YFrontiers = frontierValues,
				TcConverterX = new PlotLibTypeConverter(),
				TcConverterY = new PlotLibTypeConverter(),
				NPaintArrow = 1,
				NArrowSize = 3,
				FDescriptionXFont = new Font("Arial", 8),
				FDescriptionYFont = new Font("Arial", 8)});
			pl.BackColor = Color.WhiteSmoke;
		}

		/// <summary>
		/// Runs a layout pass and then records the resulting control size in winHeight and
		/// winWidth, the same fields DoLayout's fitting branch fills.
		/// </summary>
		internal void SetFinalHeight(int iHeight)
		{
			DoLayout();
			winHeight = this.Height;
			winWidth = this.Width;
		}
		/// <summary>
		/// Returning the current display location makes WinForms keep the present scroll offset
		/// when a child gets focus, so the view does not jump toward the focused control.
		/// </summary>
		protected override Point ScrollToControl(Control activeControl)
		{
			return this.DisplayRectangle.Location;
		}

		/// <summary>
		/// A stored distance is used only when the CAM object exists, has a Distance and is not
		/// auto-set; then the slave min and max are parsed with it. Otherwise distance falls back
		/// to 20 and the slave limits keep their previous values.
		/// </summary>
		private void InitDistance()
		{
			IGMCAMObject camObject = _editor.GetCAMObject(false) as IGMCAMObject;
			if (camObject != null && camObject.Distance != null && !camObject.IsAutoSet)
			{
				distance = (float)Parse(camObject.Distance);
                editorSlaveMax = (float)Parse(camObject.EditorSlaveMaxSetting);
                editorSlaveMin = (float)Parse(camObject.EditorSlaveMinSetting);
			}
			else
			{
				distance = 20.0f;
			}
		}

		/// <summary>
		/// Timer handler: the mouse counts as resting when its screen position equals the one seen
		/// on the last tick. Once it has rested long enough, OnMouseHover runs on every tick and
		/// _bHovered becomes true, so the tooltip in OnMouseHover shows only on the first of those
		/// ticks.
		/// </summary>
		private void OnTick(object sender, EventArgs e)
		{
			if(!this.Visible || _table.IsDisposed)
				return;

			if (_currentHoverPosition.X == MousePosition.X && _currentHoverPosition.Y == MousePosition.Y)
			{
				// マウスが0.25秒以上動いていなければツールチップ表示
				if (DateTime.Now.Ticks - _hoverStartTicks < 2500000) return;
				OnMouseHover();
				_bHovered = true;
			}
			else
			{
				//マウスが移動しツールチップ表示中 Then ツールチップを消す
				_currentHoverPosition = new Point(MousePosition.X, MousePosition.Y);
				toolTip1.Hide(this);
				_hoverStartTicks = DateTime.Now.Ticks;
				_bHovered = false;

			}

			//fittingSizeCkbがチェックされている場合,スプリットコンテナタブの大きさ変更に合わせてサイズを変更する
			if(fittingSizeCkb.Checked)
			{
				// Resizes only when windowMoveFlag differs from the value seen at the last resize
				// and at least interval has passed since time. Copying the flag afterwards limits
				// this to one ChangeSize per change.
				if(originalWindowMoveFlag != windowMoveFlag &&
					DateTime.Now - time >= interval)
				{
					ChangeSize();
					originalWindowMoveFlag = windowMoveFlag;
				
				}

			}
		}
		private void OnMouseHover()
		{
			if(!this.Visible || _table.IsDisposed)
				return;

			try
			{
				// target is the row under the cursor; nodeBuff is the row one row-height above it,
				// or 20 pixels above when there is no target.
				Point mousePos = _table.PointToClient(MousePosition);
				int column;
				//マウスの位置のノードを取得
				TreeTableViewNode target = _table.GetNodeAt(mousePos.X,mousePos.Y,out column);
				TreeTableViewNode nodeBuff = _table.GetNodeAt(mousePos.X,target == null ? mousePos.Y - 20 : mousePos.Y - target.Bounds.Height);
				//nodeBuff == null、ノードの取得に失敗したら、ツールチップを表示させないのと、
				//proportionを更新させないことで、値が取得できない下部分のコントロールに表示されているであろう値に
				//合わせた値で値が取得されることの防止策
				if(!_bHovered && nodeBuff == null && target != null)
				{
					// The column name is shown only for a cursor that is over a row with no row
					// above it, and only before the first hover of this rest. Any exception in
					// this path is swallowed, so it never reaches the timer.
					toolTip1.Show(_table.Model.GetColumnName(column),_table,new Point(-1920,-1080));
					toolTip1.Show(_table.Model.GetColumnName(column),_table,mousePos);
				}

			}
			catch {}

		}
		/// <summary>
		/// Walks the whole control tree recursively, so every descendant, not only direct children,
		/// reports LostFocus. Each call adds another subscription to every control it reaches.
		/// </summary>
		private void EventLostfocusinit(Control control)
		{
			//表などのセルにフォーカスがある形で、グラフの移動を行うと、表のセルは編集中状態のまま残っている
			//ので修正値が更新されず、修正値点とグラフの位置に差が生じる。
			//そのため、各コントロールのフォーカス喪失を監視する。
			foreach(Control backcontrol in control.Controls)
			{
				backcontrol.LostFocus += OntableLostFocus;
				EventLostfocusinit(backcontrol);
			}
		}
		private void OntableLostFocus(object sender, EventArgs e)
		{

			//スプリッタ上にマウスがある時に表にフォーカスを与える;
			
			if(sender is Control)
			{
				Point splittmp1 = this.splitContainer1.PointToClient(MousePosition);
				Point splittmp2 = this.splitContainer2.PointToClient(MousePosition);
				Point splittmp3 = this.splitContainer3.PointToClient(MousePosition);
				Point splittmp4 = this.splitContainer4.PointToClient(MousePosition);
				// For each container, the cursor counts as on the splitter when X lies in 0..Width
				// and Y lies in the splitter band. For example, with SplitterDistance 100 and
				// SplitterWidth 4, Y values 100 through 104 match. The table gets focus if the
				// cursor is on any of the four bands.
				if(!(splittmp1.X < 0 || splittmp1.X > this.splitContainer1.Width || (splittmp1.Y < this.splitContainer1.SplitterDistance || splittmp1.Y > this.splitContainer1.SplitterDistance + this.splitContainer1.SplitterWidth)) ||
					!(splittmp2.X < 0 || splittmp2.X > this.splitContainer2.Width || (splittmp2.Y < this.splitContainer2.SplitterDistance || splittmp2.Y > this.splitContainer2.SplitterDistance + this.splitContainer2.SplitterWidth)) ||
					!(splittmp3.X < 0 || splittmp3.X > this.splitContainer3.Width || (splittmp3.Y < this.splitContainer3.SplitterDistance || splittmp3.Y > this.splitContainer3.SplitterDistance + this.splitContainer3.SplitterWidth)) ||
					!(splittmp4.X < 0 || splittmp4.X > this.splitContainer4.Width || (splittmp4.Y < this.splitContainer4.SplitterDistance || splittmp4.Y > this.splitContainer4.SplitterDistance + this.splitContainer4.SplitterWidth)) )
				{
					_table.Focus();
				}
			}

	}

		/// <summary>
		/// Ends editing of the focused table cell when the table loses active-control status, so a
		/// cell is not left in edit mode.
		/// </summary>
		private void OnTableLeave(object sender, EventArgs e)
		{
			int column;
			TreeTableViewNode node = _table.GetFocusedNode(out column);
		
			if(node != null)
				node.EndEdit(column, true);
		}

		private void CAMGraphWindow_Enter(object sender, EventArgs e)
		{
			SaveOptions();
		}
		/// <summary>
		/// dubleクリックしたスプリットコンテナーのサイズを設定する;
		/// </summary>
		private void SplitContainer1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The minimum height is GetSaftyHeight plus the bottom of graphSettingBtn, 30, the
			// four splitter widths and 20. Nothing changes if the control is no taller than that
			// or is 190 pixels wide or less.
			int saftysize = GetSaftyHeight();
			saftysize += (this.graphSettingBtn.Location.Y + this.graphSettingBtn.Height + 30 +
			              this.splitContainer1.SplitterWidth + this.splitContainer2.SplitterWidth + this.splitContainer3.SplitterWidth + this.splitContainer4.SplitterWidth + 20);
			
			 if(this.Height <= saftysize ||  !(this.Width > 190))
			 {
			 }else
			 if(this.splitContainer1.SplitterDistance != (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5 + 4)
			 {
				 // The target is one fifth of splitContainer5's height after four splitter widths.
				 // For example, height 520 and splitter width 5 give (520 - 20) / 5 = 100.
				 this.splitContainer1.SplitterDistance = (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5;
			 }
		}
		/// <summary>
		/// dubleクリックしたスプリットコンテナーのサイズを設定する;
		/// </summary>
		private void SplitContainer2_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Same size check and target as container 1, applied to splitContainer2; the target
			// also uses splitContainer1's splitter width.
			int saftysize = GetSaftyHeight();
			saftysize += (this.graphSettingBtn.Location.Y + this.graphSettingBtn.Height + 30 +
			              this.splitContainer1.SplitterWidth + this.splitContainer2.SplitterWidth + this.splitContainer3.SplitterWidth + this.splitContainer4.SplitterWidth + 20);
			
			 if(this.Height <= saftysize ||  !(this.Width > 190))
			 {
			 }			
			 else if(this.splitContainer2.SplitterDistance != (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5 + 4)
			 {
				 this.splitContainer2.SplitterDistance = (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5;
			 }
		}
		/// <summary>
		/// dubleクリックしたスプリットコンテナーのサイズを設定する;
		/// </summary>
		private void SplitContainer3_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Same rule as container 1, applied to splitContainer3.
			int saftysize = GetSaftyHeight();
			saftysize += (this.graphSettingBtn.Location.Y + this.graphSettingBtn.Height + 30 +
			              this.splitContainer1.SplitterWidth + this.splitContainer2.SplitterWidth + this.splitContainer3.SplitterWidth + this.splitContainer4.SplitterWidth + 20);
			
			 if(this.Height <= saftysize ||  !(this.Width > 190))
			 {
			 }else
			{
				if(this.splitContainer3.SplitterDistance != (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5 + 4)
				{
					this.splitContainer3.SplitterDistance = (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5;
				}
			}
		}
		/// <summary>
		/// dubleクリックしたスプリットコンテナーのサイズを設定する;
		/// </summary>
		private void SplitContainer4_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Same rule as container 1, applied to splitContainer4.
			int saftysize = GetSaftyHeight();
			saftysize += (this.graphSettingBtn.Location.Y + this.graphSettingBtn.Height + 30 +
			              this.splitContainer1.SplitterWidth + this.splitContainer2.SplitterWidth + this.splitContainer3.SplitterWidth + this.splitContainer4.SplitterWidth + 20);
			
			 if(this.Height <= saftysize ||  !(this.Width > 190))
			 {
			 }			 
			 else if(this.splitContainer4.SplitterDistance != (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5 + 4)
			 {
				 this.splitContainer4.SplitterDistance = (splitContainer5.Height - (this.splitContainer1.SplitterWidth * 4)) / 5;
			 }
		}
		/// <summary>
		/// 図1の高さを変更
		/// </summary>
		private void Container1_SplitterMoved(object sender, EventArgs e)
		{
			// DoLayout resizes the containers and can raise this event again; the guard stops that
			// re-entry.
			if (_bUpdateLayout) return;

			// The saved height feeds the total that DoLayout adds up to size panel1.
			OptionsHelper.PositionHeight = splitContainer1.SplitterDistance;
            // With widthMoveflag set, DoLayout skips resetting splitContainer5's width and
            // reloading the history values, so the user's drag is kept.
            widthMoveflag = true;

            split1distance = splitContainer1.SplitterDistance;

			// Keeps the axis label 20 pixels above the moved splitter.
			xPositionLabel.Top = split1distance - 20;
			DoLayout();
            widthMoveflag = false;
		}
		/// <summary>
		/// 図2の高さを変更
		/// </summary>
		private void Container2_SplitterMoved(object sender, EventArgs e)
		{
			if (_bUpdateLayout) return;

			// Same sequence as container 1, for the velocity height.
			OptionsHelper.VelocityHeight = splitContainer2.SplitterDistance;
            split2distance = splitContainer2.SplitterDistance;

			xVelocityLabel.Top = split2distance - 20;
            widthMoveflag = true;
            DoLayout();
            widthMoveflag = false;
		}
		/// <summary>
		/// 図3の高さを変更
		/// </summary>
		private void Container3_SplitterMoved(object sender, EventArgs e)
		{
			if (_bUpdateLayout) return;

			// Same sequence as container 1, for the acceleration height.
			OptionsHelper.AccelerationHeight = splitContainer3.SplitterDistance;
            split3distance = splitContainer3.SplitterDistance;

			xAccelerationLabel.Top = split3distance - 20;
            widthMoveflag = true;
            DoLayout();
            widthMoveflag = false;
		}
		/// <summary>
		/// 図4の高さを変更
		/// </summary>
		private void Container4_SplitterMoved(object sender, EventArgs e)
		{
			if (_bUpdateLayout) return;

			// Same sequence as container 1, for the jerk height.
			OptionsHelper.JerkHeight = splitContainer4.SplitterDistance;
            split4distance = splitContainer4.SplitterDistance;

			xJerkLabel.Top = split4distance - 20;
            widthMoveflag = true;
            DoLayout();
            widthMoveflag = false;
		}

		/// <summary>
		/// スプリットコンテナタブのlayoutを変更
		/// </summary>
		private void DoLayout(bool horizonFlag = false)
		{
			// Set before any size change so that SplitterMoved handlers fired during layout return
			// immediately; it is cleared before the repaint.
			_bUpdateLayout = true;
			
			//ウィンドウ生成時もしくは、拡大縮小ボタンのチェックボックスチェック時
			if((OptionsHelper.AccelerationHeight == -1 || OptionsHelper.VelocityHeight == -1 || OptionsHelper.JerkHeight == -1))
			{
				 //スプリットコンテナタブの幅をグラフ設定オブジェクトの幅に設定;
				 if(!heigtMoveflag && !widthMoveflag &&!fittingSizeFlag)
				 {
					 this.splitContainer5.Width = this.Width - 20;
					 ChangeSize();//ウィンドウサイズにあったスプリットコンテナータブの長さを求める

				 }
				//ウィンドウ生成時もしくは、拡大縮小ボタンのチェックボックスチェック時
				//スプリットコンテナタブを3:2に;
				if(!heigtMoveflag && !widthMoveflag &&!fittingSizeFlag && firstOpenedFlag)
				{
					// Only on the first open, the left panel takes 60 percent of the usable width.
					// For example, width 1005 with splitter 5 gives 600.
					this.splitContainer5.SplitterDistance = (int)((splitContainer5.Width - this.splitContainer5.SplitterWidth) * 0.6);
					firstOpenedFlag = false;
				}
			}
			
			if(!fittingSizeFlag)
			{
				//ウィンドウサイズ>メインスプリットコンテナタブの高さの場合は補正
				int containerHeight = OptionsHelper.PositionHeight + this.splitContainer1.SplitterWidth
				            + OptionsHelper.VelocityHeight + this.splitContainer2.SplitterWidth
				            + OptionsHelper.AccelerationHeight + this.splitContainer3.SplitterWidth
				            + OptionsHelper.JerkHeight + this.splitContainer4.SplitterWidth;
				// When the four saved heights plus splitters exceed the visible panel, panel1
				// grows to that total plus splitContainer4's lower panel, so the plots scroll
				// instead of shrinking.
				if(containerHeight > this.splitContainer5.Panel1.Height)
				{
					this.panel1.Height = containerHeight + this.splitContainer4.Panel2.Height;
				}
				else
				{
					this.panel1.Height = this.splitContainer5.Panel1.Height;
				}
			}


			//graphのレイアウトを再設定
			if(fittingSizeFlag)
			{
				// In fitting mode panel1 follows the control height instead of the saved heights.
				// SetFittingValue runs only while _setFittingFlag is false, and the flag is then
				// set.
				this.panel1.Height = this.Height - this.fittingSizeCkb.Location.Y - this.fittingSizeCkb.Height + 30;
				if(!_setFittingFlag)
				{
					this.SetFittingValue();
					winHeight = this.Height;
					winWidth = this.Width;
					_setFittingFlag = true;
				}
			}
			else
			{
				if(!heigtMoveflag)
				{
					SetHistoryValue();
				}

			}
			
			// Once all three heights have real values, the container width is reset and the
			// history values reloaded, unless a drag or fitting mode is active.
			if(OptionsHelper.AccelerationHeight != -1 && OptionsHelper.VelocityHeight != -1 && OptionsHelper.JerkHeight != -1)
			{

				 if(!heigtMoveflag && !widthMoveflag &&!fittingSizeFlag)
				 {
				 	this.splitContainer5.Width = this.Width - 20;
				 	GetHistoryValue();
				 }
			}

			

			// Leaves 17 pixels, plus 4 more when the vertical scrollbar shows. For example, a
			// Panel1 width of 600 gives 579 with the scrollbar and 583 without it.
			if (splitContainer5.VerticalScroll.Visible && splitContainer5.Panel1.Width > 17)
			{
				panel1.Width = splitContainer5.Panel1.Width - 17 - 4;
			}
			else
			{
				panel1.Width = splitContainer5.Panel1.Width - 17;
			}

			//splitContainerの幅調整
			splitContainer1.Width = panel1.Width;
			splitContainer2.Width = panel1.Width;
			splitContainer3.Width = panel1.Width;
			splitContainer4.Width = panel1.Width;
			
			//各SplitterのAutoサイズ調整;
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer2.Dock = DockStyle.Fill;
			splitContainer3.Dock = DockStyle.Fill;
			splitContainer4.Dock = DockStyle.Fill;
			
			//guiderbuttonの調整;
			if(splitContainer1.Location.X + splitContainer1.Width - this.guiderbutton.Width < this.fittingSizeCkb.Location.X + this.fittingSizeCkb.Width + 15)
			{
				this.guiderbutton.Location = new System.Drawing.Point(this.fittingSizeCkb.Location.X + this.fittingSizeCkb.Width + 5,this.guiderbutton.Location.Y);
			}
			else
			{
				this.guiderbutton.Location = new System.Drawing.Point(splitContainer1.Location.X + splitContainer1.Width - this.guiderbutton.Width / 2, this.guiderbutton.Location.Y);
			}
			
			//内部プロットのサイズ調整を行う。
			Resize_Position(null, null);
			Resize_Velocity(null, null);
			Resize_Acceleration(null, null);
			Resize_Jerk(null, null);
			SetAxisLabelLocation();

			_bUpdateLayout = false;
			// Repaints this control and all its children after the guard is cleared.
			Invalidate(true);
		}

		private void CAMGraphWindow_Resize(object sender, EventArgs e)
		{
			// Scrolling is re-enabled on each resize, but the layout is redone here only in
			// fitting mode.
			this.AutoScroll = true;
			if(!fittingSizeFlag)
				return;
			DoLayout();
		}

		//指定されている選択点または線分がないかをチェックして、ないならば、Selectionを削除してfalseを、残っていたらtrueを返す。
		private bool CheckSelection()
		{
			// Returns false and clears the editor selection when the selected point, or any
			// selected segment, is no longer found in the CAM object.
			ICAMObject2 icam = _editor.GetCAMObject(false) as ICAMObject2;
			if(_editor.Selection is ICAMPoint)
			{
				for(int indexPoint = 0; indexPoint < icam.NumberOfPoints; indexPoint++)
				{
					if(icam.GetPoint(indexPoint).Equals(_editor.Selection))
						break;
					// A point selection is dropped only after the last index fails to match. With
					// zero points the loop does not run and the method returns true.
					if(indexPoint == icam.NumberOfPoints - 1)
					{
						_editor.Selection = null;
						return false;
					}
				}
			}
			else 
			{
				ArrayList selection = _editor.Selection as ArrayList;
				if(selection != null)
				{
					// Every element of a list selection must match some segment; the first one
					// that does not clears the whole selection.
					foreach(object o in selection)
					{
						for(int indexPoint = 0; indexPoint < icam.NumberOfSegments; indexPoint++)
						{
							if(icam.GetSegment(indexPoint).Equals(o))
								break;
							if(indexPoint == icam.NumberOfSegments - 1)
							{
								_editor.Selection = null;
								return false;
							}
						}
					}
				}
			}
			// Reached when every selected item was found, and also for a null selection or one
			// that is neither a point nor an ArrayList.
			return true;

		}
	}
}
