using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ToolBox;
using Lorvolin.GMCProgrammer.GM.GMCAMObject;
using Lorvolin.GMProgrammer.GMCAMEditor.Properties;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// The editor of a GM cam: a tab with the graphs and the segment table, a tab with the tappet
    /// tracks over the tappet table, and a tab per rotary-knife profile while the cam holds a
    /// rotary-knife segment. It keeps the selection the windows share, the undo and redo
    /// snapshots of the cam data and the tool the graphs work with.
    /// </summary>
    public class GMCAMEditor : UserControl, IEditorView, IEditor, IHasToolBoxItems, IPrintableEx
    {
        internal static readonly IToolBoxItem PointerToolBoxItem = new CAMPointerToolBoxItem();
        internal static readonly IToolBoxItem PointToolBoxItem = new CAMPointToolBoxItem();
        private static readonly IToolBoxItem[] s_toolBoxItems = { PointerToolBoxItem, PointToolBoxItem };

        private int _nProjectHandle = -1;
        private Guid _objectGuid = Guid.Empty;
        private IMetaObject _metaObject;
        private object _selection;
        private readonly ArrayList _undoList = new ArrayList();
        private readonly ArrayList _redoList = new ArrayList();
        private ICAMDataContent _revertData;

        private readonly TabControl _tabControl = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage _graphTab = new TabPage(Resources.TabGraph);
        private readonly TabPage _tappetTab = new TabPage(Resources.TabTappets);
        private readonly List<TabPage> _profileTabs = new List<TabPage>();
        private CAMGraphWindow _graphWindow;
        private CAMTappetControl _tappetControl;
        private TreeTableView _tappetTable;
        private CAMTappetTableSelectModel _tappetModel;
        private IToolBoxView _toolBoxView;
        private Form _guider;

        public GMCAMEditor()
        {
            Controls.Add(_tabControl);
        }

        /// <summary>
        /// The selected point, tappet or segments. A segment is kept in a list, so that further
        /// segments can join it (ModifySelection); a point or tappet is kept as it is.
        /// </summary>
        public object Selection
        {
            get { return _selection; }
            set { _selection = value is ICAMSegment ? new ArrayList { value } : value; }
        }

        /// <summary>
        /// The segment table's focused row while a segment row is selected there.
        /// </summary>
        public object TableSelection { get; set; }

        /// <summary>
        /// Adds o to the selected segments; with bToggle an o already selected is taken out, and
        /// the selection is empty once its last segment is.
        /// </summary>
        public void ModifySelection(object o, bool bToggle)
        {
            ArrayList list = _selection as ArrayList;
            if (list == null)
            {
                Selection = o;
                return;
            }
            if (!list.Contains(o))
                list.Add(o);
            else if (bToggle)
            {
                list.Remove(o);
                if (list.Count == 0)
                    _selection = null;
            }
        }

        #region Object access and undo

        /// <summary>
        /// The edited cam, fetched to modify when bToModify is set (and kept so until it is set
        /// back); null when the object cannot be fetched.
        /// </summary>
        internal ICAMObject GetCAMObject(bool bToModify)
        {
            try
            {
                if (_metaObject == null || (bToModify && !_metaObject.IsToModify))
                {
                    _metaObject = bToModify
                        ? APEnvironment.ObjectMgr.GetObjectToModify(_nProjectHandle, _objectGuid)
                        : APEnvironment.ObjectMgr.GetObjectToRead(_nProjectHandle, _objectGuid);
                }
                return _metaObject?.Object as ICAMObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the data of co for undo, and as the state a later RevertCAMDataData goes back to.
        /// Any new edit clears the redo list.
        /// </summary>
        public void SaveCAMForUndo(ICAMObject co)
        {
            if (co == null)
                return;
            _revertData = co.GetCAMDataContent();
            _undoList.Add(_revertData);
            _redoList.Clear();
        }

        /// <summary>
        /// Keeps the data of co as the state RevertCAMDataData goes back to.
        /// </summary>
        public void SaveCAMDataDataForRevert(ICAMObject co)
        {
            _revertData = co?.GetCAMDataContent();
        }

        /// <summary>
        /// Puts the data kept last back into the cam (an undo snapshot kept for it is dropped, as
        /// the cam is at that state again) and shows it.
        /// </summary>
        public void RevertCAMDataData()
        {
            ICAMObject co = GetCAMObject(true);
            if (_revertData == null || co == null)
                return;
            co.SetCAMDataContent(_revertData);
            if (_undoList.Count > 0 && _undoList[_undoList.Count - 1] == _revertData)
                _undoList.RemoveAt(_undoList.Count - 1);
            _revertData = null;
            Selection = null;
            UpdateTabWindows();
            UpdateProfileWindows(true);
        }

        private void Undo(ArrayList from, ArrayList to)
        {
            ICAMObject co = GetCAMObject(true);
            if (co == null || from.Count == 0)
                return;
            to.Add(co.GetCAMDataContent());
            co.SetCAMDataContent((ICAMDataContent)from[from.Count - 1]);
            from.RemoveAt(from.Count - 1);
            _revertData = null;
            Selection = null;
            UpdateTabWindows();
            UpdateProfileWindows(true);
        }

        #endregion

        #region Windows

        /// <summary>
        /// Brings the graphs, the segment table, the tappet tracks and table and the profile tabs
        /// in line with the cam.
        /// </summary>
        public void UpdateTabWindows()
        {
            if (_graphWindow == null)
                return;
            _graphWindow.UpdateObjectTable();
            _graphWindow.UpdateObject(true, true, true, true);
            ICAMObject2 cam = GetCAMObject(false) as ICAMObject2;
            _tappetControl.UpdateObject(cam);
            int nRow = 0;
            _tappetModel.SetCAMTappetSegmentData(nRow++, null, null);
            for (int i = 0; cam != null && i < cam.NumberOfTappetTracks; i++)
            {
                ICAMTappetTrack track = cam.GetTappetTrack(i);
                _tappetModel.SetCAMTappetSegmentData(nRow++, track, null);
                for (int j = 0; j < track.NumberOfTappets; j++)
                    _tappetModel.SetCAMTappetSegmentData(nRow++, track, track.GetTappet(j));
            }
            _tappetModel.RemoveSuperfluentLines(nRow);
            UpdateProfileWindows(false);
        }

        /// <summary>
        /// Shows a tab per rotary-knife profile while the cam holds a rotary-knife segment, and
        /// hides them otherwise; bReload reads the profile values from the cam again.
        /// </summary>
        public void UpdateProfileWindows(bool bReload)
        {
            IGMCAMObject cam = GetCAMObject(false) as IGMCAMObject;
            bool bShow = cam != null && cam.HasSegRotary();
            foreach (TabPage page in _profileTabs)
            {
                if (bShow && !_tabControl.TabPages.Contains(page))
                    _tabControl.TabPages.Add(page);
                else if (!bShow && _tabControl.TabPages.Contains(page))
                    _tabControl.TabPages.Remove(page);
                if (bShow && bReload)
                    ((CAMProfileWindow)page.Controls[0]).UpdataProfile();
            }
        }

        /// <summary>
        /// The guide to the graph tools, made anew when it was closed.
        /// </summary>
        internal Form CreatGuider()
        {
            if (_guider == null || _guider.IsDisposed)
            {
                _guider = new Form
                {
                    Text = Resources.CamEditorFactory_Name,
                    FormBorderStyle = FormBorderStyle.SizableToolWindow,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.CenterParent,
                    ClientSize = new Size(420, 150),
                    Owner = FindForm()
                };
                _guider.Controls.Add(new Label
                {
                    Dock = DockStyle.Fill,
                    Padding = new Padding(8),
                    Text = string.Join(Environment.NewLine + Environment.NewLine, new[]
                    {
                        PointerToolBoxItem.Name + ": " + PointerToolBoxItem.Description,
                        PointToolBoxItem.Name + ": " + PointToolBoxItem.Description,
                        Resources.Point_Description
                    })
                });
            }
            return _guider;
        }

        private void CreateWindows()
        {
            _graphWindow = new CAMGraphWindow(this) { Dock = DockStyle.Fill };
            _graphTab.Controls.Add(_graphWindow);
            _tabControl.TabPages.Add(_graphTab);

            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            _tappetControl = new CAMTappetControl { Editor = this, Dock = DockStyle.Fill, AutoScroll = true };
            _tappetTable = new TreeTableView { Dock = DockStyle.Fill, GridLines = true };
            _tappetModel = new CAMTappetTableSelectModel(_tappetTable, this);
            _tappetTable.Model = _tappetModel;
            split.Panel1.Controls.Add(_tappetControl);
            split.Panel2.Controls.Add(_tappetTable);
            split.SplitterMoved += (s, e) => OptionsHelper.TappetSpliterDistance = split.SplitterDistance;
            _tappetControl.Resize += (s, e) => _tappetControl.UpdateObject(GetCAMObject(false) as ICAMObject2);
            _tappetTab.Controls.Add(split);
            _tabControl.TabPages.Add(_tappetTab);
            split.SplitterDistance = Math.Max(split.Panel1MinSize, Math.Min(OptionsHelper.TappetSpliterDistance, split.Height / 2));

            foreach (string stProfile in ProfileSegmentManager.ProfileTypes.Values)
            {
                var window = new CAMProfileWindow(this, stProfile) { Dock = DockStyle.Fill };
                var page = new TabPage(stProfile);
                window.OnErrorTextShowing += (s, e) => page.Text = (bool)s ? stProfile + " (!)" : stProfile;
                page.Controls.Add(window);
                _profileTabs.Add(page);
            }
            UpdateTabWindows();
        }

        #endregion

        #region IEditorView, IEditor

        public IEditor Editor => this;

        public int ProjectHandle => _nProjectHandle;

        public Guid ObjectGuid => _objectGuid;

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            _nProjectHandle = nProjectHandle;
            _objectGuid = objectGuid;
            _metaObject = null;
            if (_graphWindow == null)
                CreateWindows();
            else
                UpdateTabWindows();
        }

        public void Reload()
        {
            _metaObject = null;
            Selection = null;
            UpdateTabWindows();
            UpdateProfileWindows(true);
        }

        public Control Control => this;

        public Control[] Panes => new Control[] { _graphTab };

        public string Caption => APEnvironment.ObjectMgr.GetMetaObjectStub(_nProjectHandle, _objectGuid).Name;

        public string Description => APEnvironment.ObjectMgr.GetFullName(_nProjectHandle, _objectGuid);

        public Icon SmallIcon => Resources.CAMObjectSmall;

        public Icon LargeIcon => Resources.CAMObjectLarge;

        public DockingPosition DefaultDockingPosition => DockingPosition.Document;

        public DockingPosition PossibleDockingPositions => DockingPosition.Document;

        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            if (commandGuid == Guids.EditUndo)
                return _undoList.Count > 0;
            if (commandGuid == Guids.EditRedo)
                return _redoList.Count > 0;
            return false;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
            if (commandGuid == Guids.EditUndo)
                Undo(_undoList, _redoList);
            else if (commandGuid == Guids.EditRedo)
                Undo(_redoList, _undoList);
        }

        #endregion

        #region Tool box

        public IToolBoxItem[] ToolBoxItems => s_toolBoxItems;

        /// <summary>
        /// The tool chosen in the host's tool box; the pointer while there is none.
        /// </summary>
        public IToolBoxItem SelectedToolBoxItem
        {
            get
            {
                IToolBoxItem item = _toolBoxView?.SelectedItem;
                return Array.IndexOf(s_toolBoxItems, item) >= 0 ? item : PointerToolBoxItem;
            }
        }

        /// <summary>
        /// Goes back to the pointer tool, as after a point was inserted.
        /// </summary>
        public void ResetToolBox()
        {
            if (_toolBoxView != null)
                _toolBoxView.SelectedItem = PointerToolBoxItem;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _toolBoxView = APEnvironment.Engine.Frame.OpenView(Guids.ToolBoxViewFactory, null) as IToolBoxView;
            _toolBoxView?.InvalidateItems(this);
            // The graphs are laid out for the size the editor has once it is shown.
            BeginInvoke(new MethodInvoker(() => _graphWindow?.SetFinalHeight(_graphWindow.Height)));
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (_guider != null && !_guider.IsDisposed)
                _guider.Close();
            base.OnHandleDestroyed(e);
        }

        #endregion

        public IPrintPainterEx CreatePrintPainter(long nPosition, int nLength)
        {
            return new CAMPrintPainter(this);
        }
    }
}
