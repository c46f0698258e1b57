/*
 * Hosts a cam-table editor in tabs: a graph, a graph table, and optionally a tappet view and a
 * tappet table. Each tab holds a child window that gets a back reference to this editor. The
 * edited object is loaded lazily through the object manager and cached in _metaObject as either a
 * read copy or a modifiable copy; Save and Reload drop that cache. Edits come from the property
 * view's ChangedViewProperties event into OnPropertiesChanged, which changes a clone of the
 * selected point, segment or tappet, pushes a snapshot of the whole cam data onto the undo list,
 * writes the clone back and refreshes every tab window. The tool box and property views are
 * acquired in OnLoad, frame view events are hooked on handle creation, and everything is detached
 * on handle destruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.PropertyView;
using _3S.ElreVia.ToolBox;

namespace _3S.ElreVia.CAMEditor
{
    /// <summary>
    /// Editor control registered under a fixed type identifier; one instance edits one object,
    /// identified by the pair of project handle and object Guid.
    /// </summary>
    [TypeGuid("{CDBA49B3-A64A-44f4-86B5-3F212C82D3CA}")]
    public class CAMEditor : System.Windows.Forms.UserControl, IEditor, IEditorView, IHasToolBoxItems, IPropertyViewModelProvider, IPrintableEx, IHasAssociatedOnlineHelpTopic
    {
		/// <summary>
		/// Variables
		/// </summary>
		/// 
		private static IToolBoxItem[] s_toolBoxItems = null;
		/// <summary>
		/// These tool box items are static and shared by all editor instances; UpdateToolBoxItems
		/// chooses among them according to the selected tab and stores the result in the equally
		/// static s_toolBoxItems.
		/// </summary>
		public static readonly IToolBoxItem s_pointerToolBoxItem = new CAMPointerToolBoxItem();
		public static readonly IToolBoxItem s_pointToolBoxItem = new CAMPointToolBoxItem();
		public static readonly IToolBoxItem s_tappetToolBoxItem = new CAMTappetToolBoxItem();

        /// <summary>
        /// Together with _nProjectHandle this identifies the edited object; a handle of -1 means
        /// SetObject has not run yet, and GetObjectToRead then returns null.
        /// </summary>
        private Guid _objectGuid = Guid.Empty;
		private int _nProjectHandle = -1;
		/// <summary>
		/// Cached object from the object manager; null means the next GetObjectToRead or
		/// GetObjectToModify fetches it again. It may hold either a read copy or a modifiable copy.
		/// </summary>
		private IMetaObject _metaObject = null;
		/// <summary>
		/// The tappet tab and tappet table pages and their windows stay null when the customization
		/// hides them, so every use of them checks for null.
		/// </summary>
		private TabPage _graphTab = null;
		private TabPage _tappetTab = null;
        private TabPage _graphTableTab = null;
        private TabPage _tappetTableTab = null;
        private CAMGraphWindow _graphWindow = null;
		private CAMTappetWindow _tappetWindow = null;
        private CAMGraphTableWindow _graphTableWindow = null;
        private CAMTappetTableWindow _tappetTableWindow = null;

        private Hashtable _htPropertyNodes = new Hashtable();
        /// <summary>
        /// Created at the end of the constructor and used by GetPropertyRootNode to build property
        /// tree items and nodes.
        /// </summary>
        private IPropertyViewNodeItemFactory _propertyFactory = null;

        /// <summary>
        /// Holds the currently selected point, segment or tappet, or null; always written through
        /// the Selection property so that views refresh.
        /// </summary>
        private object _Selection = null;
        /// <summary>
        /// Undo and redo stacks of ICAMDataContent snapshots of the whole cam; the last element is
        /// the top of each stack.
        /// </summary>
        private ArrayList undolist, redolist;

        /// <summary>
        /// Controls
        /// </summary>
        private IToolBoxView _toolBoxView = null;
        /// <summary>
        /// Stays null until OnLoad opens the view and becomes null again in OnHandleDestroyed;
        /// PropertyRootNodes returns no nodes while it is null.
        /// </summary>
        private IPropertyView _propertyView = null;
        private TabControl _tabControl;

		/// <summary>
		/// Builds the tabs in a fixed order, leaving out those hidden by customization, then
		/// selects the graph tab and wires tab changes to tool box updates.
		/// </summary>
		public CAMEditor()
        {
            // Must run first because it creates _tabControl, which every following step adds pages
            // to.
            InitializeComponent();

            undolist = new ArrayList();
            redolist = new ArrayList();

            bool bHideTappets, bHideTappetTable;
            // Hidden tabs are decided before any tab is built, so hidden windows are never
            // created.
            DetermineHiddenTabs(out bHideTappets, out bHideTappetTable);

			// Tab: Graph
			// ==================
            _graphWindow = new CAMGraphWindow(this);
            _graphWindow.Dock = DockStyle.Fill;

            _graphTab = new TabPage(Strings.TabnameCamGraphTab);
            _graphTab.Controls.Add(_graphWindow);
            // With no tabs hidden the indices are graph 0, graph table 1, tappets 2 and tappet
            // table 3; GetOnlineHelpUrl and the tab change handler switch on these indices.
            _tabControl.TabPages.Add(_graphTab);

            // Table: Table
            // ==================
            _graphTableWindow = new CAMGraphTableWindow(this);
            _graphTableWindow.Dock = DockStyle.Fill;

            _graphTableTab = new TabPage(Strings.TabnameCamGraphTableTab);
            _graphTableTab.Controls.Add(_graphTableWindow);
            _tabControl.TabPages.Add(_graphTableTab);

            // Tab: Tappets
            // ==================
            if (!bHideTappets)
            {
                _tappetWindow = new CAMTappetWindow(this);
                _tappetWindow.Dock = DockStyle.Fill;

                _tappetTab = new TabPage(Strings.TabnameCamTappetTab);
                _tappetTab.Controls.Add(_tappetWindow);
                _tabControl.TabPages.Add(_tappetTab);
            }

            // Tab: Tappet Table
            // ==================
            if (!bHideTappetTable)
            {
                _tappetTableWindow = new CAMTappetTableWindow(this);
                _tappetTableWindow.Dock = DockStyle.Fill;

                _tappetTableTab = new TabPage(Strings.TabnameCamTappetTableTab);
                _tappetTableTab.Controls.Add(_tappetTableWindow);
                _tabControl.TabPages.Add(_tappetTableTab);
            }

            // The handler is attached only after this initial selection, so the constructor calls
            // UpdateToolBoxItems itself instead of relying on the event.
            _tabControl.SelectedTab = _graphTab;
            _tabControl.Dock = DockStyle.Fill;
            _tabControl.SelectedIndexChanged += new EventHandler(_tabControl_SelectedIndexChanged);

            // _toolBoxView is still null here, so this only builds the static item array, holding
            // the pointer and point items for the graph tab.
            UpdateToolBoxItems();

			_propertyFactory = APEnvironment.CreatePropertyViewNodeItemFactory();
        }

        /// <summary>
        /// Reads the "HideTabs" value from the "CAMEditor" customization section. Only a value that
        /// is an IEnumerable&lt;string&gt; counts, and unknown names are ignored: for example
        /// {"TappetTable", "Other"} hides only the tappet table, while a value of any other type
        /// hides nothing.
        /// </summary>
        private static void DetermineHiddenTabs(out bool bHideTappets, out bool bHideTappetTable)
        {
            bHideTappets = false;
            bHideTappetTable = false;
            IOEMCustomization oemCustomization = APEnvironment.Engine.OEMCustomization;
            if (oemCustomization.HasValue("CAMEditor", "HideTabs"))
            {
                IEnumerable<string> hiddenTabs = oemCustomization.GetValue("CAMEditor", "HideTabs") as IEnumerable<string>;
                if (hiddenTabs != null)
                {
                    foreach (string sTab in hiddenTabs)
                    {
                        if (sTab == "Tappets")
                            bHideTappets = true;
                        else if (sTab == "TappetTable")
                            bHideTappetTable = true;
                    }
                }
            }
        }

		/// <summary>
		/// Two editors are equal when they edit the same object in the same project, whatever their
		/// UI state is.
		/// </summary>
		public override bool Equals(object obj)
		{
			CAMEditor editor = obj as CAMEditor;
			return (editor != null) && (_nProjectHandle == editor._nProjectHandle) && (_objectGuid == editor._objectGuid);
		}

		/// <summary>
		/// Uses the same two fields as Equals, so equal editors get equal hash codes.
		/// </summary>
		public override int GetHashCode()
		{
			// exclusive disjunction 
			return _nProjectHandle.GetHashCode() ^ _objectGuid.GetHashCode();
		}

        /// <summary>
        /// Clears the selection because an item selected on one tab has no meaning on another, then
        /// rebuilds the tool box items for the new tab. The tappet table columns are adjusted only
        /// when index 3 is selected and that window exists.
        /// </summary>
        private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            Selection = null;
            UpdateToolBoxItems();
            if(_tabControl.SelectedIndex == 3 && _tappetTableWindow != null)
            {
                _tappetTableWindow.AdjustColumns();
            }
        }

		/// <summary>
		/// Switches the tool box back to the pointer tool; any exception, including one from a null
		/// _toolBoxView, is ignored.
		/// </summary>
		public void ResetToolBox()
		{
			try
			{
				_toolBoxView.SelectedItem = s_pointerToolBoxItem;
			}
			catch {}
		}

		/// <summary>
		/// The pointer is always the first item. The graph tab adds the point tool and the tappet
		/// tab adds the tappet tool, so on the tappet tab the array is [pointer, tappet] and on
		/// either table tab it is [pointer] only.
		/// </summary>
		private void UpdateToolBoxItems()
		{
			ArrayList listToolBoxItems = new ArrayList();
			listToolBoxItems.Add(s_pointerToolBoxItem); 

			if(_tabControl.SelectedTab == _graphTab) // or _tabControl.SelectedIndex == 0
			{
				listToolBoxItems.Add(s_pointToolBoxItem);
			}

            if(_tabControl.SelectedTab == _tappetTab && _tappetTab != null) // or _tabControl.SelectedIndex == 2
			{
                listToolBoxItems.Add(s_tappetToolBoxItem);
			}

            // A new array is assigned instead of changing the old one in place; InvalidateItems
            // then makes the tool box ask for ToolBoxItems again.
            s_toolBoxItems = new IToolBoxItem[listToolBoxItems.Count];
			listToolBoxItems.CopyTo(s_toolBoxItems);

			if(_toolBoxView != null)
			{
				_toolBoxView.InvalidateItems(this);
			}
		}

		#region IPrintableEx

        /// <summary>
        /// Casts the read copy to ICAMObject; it throws if no object can be loaded, so callers need
        /// SetObject to have succeeded.
        /// </summary>
        private ICAMObject CAMObject
        {
            get { return (ICAMObject)GetObjectToRead().Object; }
        }

        /// <summary>
        /// The print painter draws the whole cam from this editor, so the position and length
        /// arguments are not used.
        /// </summary>
        public IPrintPainterEx CreatePrintPainter(long nPosition, int nLength)
		{
            return new CAMPrintPainter(this);
		}
		#endregion

		#region IHasAssociatedOnlineHelpTopic

		/// <summary>
		/// No keyword is given; help is found only through GetOnlineHelpUrl.
		/// </summary>
		public string GetOnlineHelpKeyword()
		{
			return null;
		}

		/// <summary>
		/// Maps the selected tab index to a help page inside the compiled help file. Any other
		/// index, such as -1 when no tab is selected, falls back to the editor layout page.
		/// </summary>
		public string GetOnlineHelpUrl()
		{
            switch (_tabControl.SelectedIndex)
            {
                case 0: // CAM Graph
                    return "elrevia_softmotion.chm::/_sm_obj_cam_table_cam.htm";
                case 1: // CAM Table
                    return "elrevia_softmotion.chm::/_sm_obj_cam_table_cam_table.htm";
                case 2: // Tappets
                    return "elrevia_softmotion.chm::/_sm_obj_cam_table_tappets.htm";
                case 3: // Tappet-Table
                    return "elrevia_softmotion.chm::/_sm_obj_cam_table_tappet_table.htm";
                default:
                    return "elrevia_softmotion.chm::/_sm_cam_editor_layout.htm";
            }
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the designer component container when disposing is true, then lets the base
		/// class dispose the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
 
		private System.ComponentModel.Container components = null;

		#endregion

		#region IObjectEditor
		/// <summary>
		/// Holds -1 until SetObject is called.
		/// </summary>
		public int ProjectHandle
		{
			get
			{
				return _nProjectHandle;
			}
		}

		public Guid ObjectGuid
		{
			get
			{
				return _objectGuid;
			}
		}

		/// <summary>
		/// The ids are stored and the cache is cleared before the windows refresh, so each window's
		/// UpdateObject loads the new object. The relationship check runs last and throws
		/// ArgumentException, with the new ids already stored, when opening is not allowed.
		/// </summary>
		public void SetObject(int nProjectHandle, Guid objectGuid)
		{
			_nProjectHandle = nProjectHandle;
			_objectGuid = objectGuid;
			_metaObject = null;
			UpdateRefreshTabWindows(true);

            if(!OpenAllowed()) 
            {
                throw new ArgumentException(Strings.ErrorCheckOpenCamEditor);
            }
		}

        /// <summary>
        /// Returns false when the object cannot be loaded or its parent is missing. A root object
        /// is checked against a null parent, any other object against its loaded parent, and
        /// opening is allowed only when CheckRelationships returns 0.
        /// </summary>
        private bool OpenAllowed()
        {
            IMetaObject mo = GetObjectToRead();
            if(mo == null)
                return false;
            
            if (mo.ParentObjectGuid == Guid.Empty)
                return mo.Object.CheckRelationships(null, new IObject[0]) == 0;
            else
            {
                IMetaObject metaObjectParent = APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, mo.ParentObjectGuid);
                if (metaObjectParent == null)
                    return false;
                return mo.Object.CheckRelationships(metaObjectParent.Object, new IObject[0]) == 0;
            }
        }

		/// <summary>
		/// When an object is cached, the cache is only dropped and the window updates reload it;
		/// when none is cached, it is loaded at once. Either way the windows show the stored state
		/// afterwards.
		/// </summary>
		public void Reload()
		{
			if(_metaObject != null)
			{
				_metaObject = null;
			}
			else
			{
				GetObjectToRead();
			}

			UpdateTabWindows();
		}

		/// <summary>
		/// Only a modifiable copy is written back, with bCommit passed through. The cache is then
		/// cleared so later reads fetch the saved object; a read copy stays cached.
		/// </summary>
		public void Save(bool bCommit)
		{
			if(_metaObject != null && _metaObject.IsToModify)
			{
				APEnvironment.ObjectMgr.SetObject(_metaObject, bCommit, this.Editor);
				_metaObject = null;
			}
		}

		/// <summary>
		/// Returns whatever is cached, which may be the modifiable copy from GetObjectToModify, so
		/// reads see edits that are not yet saved.
		/// </summary>
		public IMetaObject GetObjectToRead()
		{
			if (_metaObject == null && _nProjectHandle != -1)
			{
				_metaObject = APEnvironment.ObjectMgr.GetObjectToRead(_nProjectHandle, _objectGuid);
			}

			return _metaObject;
		}

		/// <summary>
		/// Reuses the cache only when the object manager confirms it is modifiable; otherwise it
		/// replaces the cache with a modifiable copy. Any exception gives null and leaves the cache
		/// unchanged.
		/// </summary>
		public IMetaObject GetObjectToModify()
		{
			try
			{
				if (_metaObject != null && APEnvironment.ObjectMgr.IsObjectToModify(_metaObject))
				{
					return _metaObject;
				}

				_metaObject = APEnvironment.ObjectMgr.GetObjectToModify(_nProjectHandle, _objectGuid);
				return _metaObject;
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region IEditor
		public IEditor Editor
		{ 
			get 
			{ 
				return this; 
			}
		}

		/// <summary>
		/// The cam editor has no text positions, so marking, position selection and comparing are
		/// empty operations, and GetSelection reports position -1 with length 0.
		/// </summary>
		public void Mark(long nPosition, int nLength, object tag)
		{
			// nothing
		}

		public void UnmarkAll(object tag)
		{
			// nothing
		}

		public void Select(long nPosition, int nLength)
		{
			// nothing
		}

		public void GetSelection(out long nPosition, out int nLength)
		{
			nPosition = -1;
			nLength = 0;
		}

		public int ComparePositions(long nPosition1, long nPosition2)
		{
			return 0;
		}

		/// <summary>
		/// Only delete, undo and redo are supported. Each one is enabled by the matching private
		/// property, and every other command reports false.
		/// </summary>
		public bool CanExecuteStandardCommand(Guid commandGuid)
		{
			if (commandGuid == Common.GUID_EDITDELETE)
				return CanDelete;
            else if (commandGuid == Common.GUID_EDITUNDO)
                return CanUndo;
            else if (commandGuid == Common.GUID_EDITREDO)
                return CanRedo;


            return false;
        }

		/// <summary>
		/// Undo and redo index the last element without checking, so this relies on the frame
		/// calling CanExecuteStandardCommand first; an empty list would throw
		/// ArgumentOutOfRangeException. Each branch clears the selection and updates the windows
		/// after changing the data.
		/// </summary>
		public void ExecuteStandardCommand(Guid commandGuid)
		{
			if (commandGuid == Common.GUID_EDITDELETE)
			{
				ICAMObject co = GetCAMObject(true);
				if (co != null)
				{
                    // The snapshot is taken before deleting, and SaveCAMForUndo also clears the
                    // redo list because this is a new edit.
                    SaveCAMForUndo(co);
                    co.DeleteObject(Selection);
					Selection = null;
					UpdateTabWindows();
				}
            }

            else if (commandGuid == Common.GUID_EDITUNDO)
            {
                ICAMObject co = GetCAMObject(true);
                if (co != null)
                {
                    // For example, with undo list [A, B] and current content C, undo pushes C onto
                    // the redo list, restores B and leaves [A]. Undo and redo bypass
                    // SaveCAMDataForUndo, so they keep the opposite stack.
                    redolist.Add(co.GetCAMDataContent());
                    co.SetCAMDataContent((ICAMDataContent)undolist[undolist.Count - 1]);
                    undolist.RemoveAt(undolist.Count - 1);
                    Selection = null;
                    UpdateTabWindows();
                }
            }

            else if (commandGuid == Common.GUID_EDITREDO)
            {
                ICAMObject co = GetCAMObject(true);
                if (co != null)
                {
                    // This mirrors undo: the current content goes onto the undo list and the top
                    // redo snapshot is restored.
                    undolist.Add(co.GetCAMDataContent());
                    co.SetCAMDataContent((ICAMDataContent)redolist[redolist.Count - 1]);
                    redolist.RemoveAt(redolist.Count - 1);
                    Selection = null;
                    UpdateTabWindows();
                }
            }
        }
		#endregion

		#region IEditorView
		public Control Control
		{
			get { return this; }
		}

		/// <summary>
		/// Only the graph tab page is reported as a pane.
		/// </summary>
		public System.Windows.Forms.Control[] Panes
		{
			get { return new Control[] { _graphTab }; }
		}

		/// <summary>
		/// The name is looked up from the object stub on every access, so a rename shows up without
		/// any notification to the editor.
		/// </summary>
		public string Caption
		{
			get { return APEnvironment.ObjectMgr.GetMetaObjectStub(_nProjectHandle, _objectGuid).Name; }
		}

		public string Description
		{
			get { return APEnvironment.ObjectMgr.GetFullName(_nProjectHandle, _objectGuid); }
		}

		public System.Drawing.Icon SmallIcon
		{
			// Icons are fetched by embedded resource name from the assembly that holds this type.
			get { return APEnvironment.Engine.ResourceManager.GetIcon(GetType(), @"PELTELOR.ElreVia.CAMEditor.Resources.CAMObjectSmall.ico"); }
		}

		public System.Drawing.Icon LargeIcon
		{
			get { return APEnvironment.Engine.ResourceManager.GetIcon(GetType(), @"PELTELOR.ElreVia.CAMEditor.Resources.CAMObjectLarge.ico"); }
		}

		/// <summary>
		/// The editor can only dock as a document.
		/// </summary>
		public DockingPosition DefaultDockingPosition
		{
			get { return DockingPosition.Document; }
		}

		public DockingPosition PossibleDockingPositions
		{
			get { return DockingPosition.Document; }
		}
		#endregion
		
		#region Control Handling

		/// <summary>
		/// Points and tappets can be deleted, but segments cannot, so Delete stays disabled while a
		/// segment is selected.
		/// </summary>
		private bool CanDelete
		{
			get
			{
				return Selection is ICAMPoint || Selection is ICAMTappet;
			}
		}

        private bool CanUndo
        {
            get
            {
                // Undo is possible whenever at least one snapshot is stacked; the stacks have no
                // size limit.
                return undolist.Count > 0;
            }
        }

        private bool CanRedo
        {
            get
            {
                return redolist.Count > 0;
            }
        }

		/// <summary>
		/// An invalid project handle or object Guid gives null, while other exceptions propagate.
		/// The cast assumes the stored object implements ICAMObject.
		/// </summary>
		internal ICAMObject GetCAMObject(bool bToModify)
		{
			IMetaObject mo = null;
			try
			{
				if (bToModify)
					mo = GetObjectToModify();
				else
					mo = GetObjectToRead();
			}
			catch (InvalidProjectHandleException) { }
			catch (InvalidObjectGuidException) { }

			if (mo == null)
				return null;

			return (ICAMObject)mo.Object;
		}

        /// <summary>
        /// Reloads each window's data without forcing a repaint.
        /// </summary>
        public void UpdateTabWindows()
        {
            UpdateRefreshTabWindows(false);
        }

        /// <summary>
        /// The graph and graph table windows always exist, and the tappet windows only when their
        /// tabs are shown. bRefresh adds an immediate repaint after each window's UpdateObject.
        /// </summary>
        private void UpdateRefreshTabWindows(bool bRefresh)
        {
            _graphWindow.UpdateObject();
            if (bRefresh)
                _graphWindow.Refresh();
            if(_tappetWindow != null)
            {
                _tappetWindow.UpdateObject();
                if (bRefresh)
                    _tappetWindow.Refresh();
            }
            _graphTableWindow.UpdateObject();
            if (bRefresh)
                _graphTableWindow.Refresh();
            if (_tappetTableWindow != null)
            {
                _tappetTableWindow.UpdateObject();
                if (bRefresh)
                    _tappetTableWindow.Refresh();
            }
        }
		#endregion

		#region IPropertyViewModelProvider

		/// <summary>
		/// No comparer and no filter, so the property view uses its default order and shows every
		/// node.
		/// </summary>
		public IPropertyViewComparer PropertyComparer
		{
			get
			{
				return null;
			}
		}

		public IPropertyViewFilter PropertyFilter
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns at most one root node, for the current Selection, and none while the property
		/// view is missing or nothing is selected. An invalid project handle during building gives
		/// an empty array instead of an exception.
		/// </summary>
		public IPropertyViewNode[] PropertyRootNodes
		{
			get
			{
                _htPropertyNodes.Clear();
                
                if(_propertyView == null)
                    return new IPropertyViewNode[0];
                
                try
				{
					ArrayList alItems = new ArrayList();
					
                    if (Selection != null)
					    alItems.Add(GetPropertyRootNode(Selection));

					IPropertyViewNode[] arItems = new IPropertyViewNode[alItems.Count];
					alItems.CopyTo(arItems);
					return arItems;
				}
				catch (InvalidProjectHandleException)
				{
					return new IPropertyViewNode[0];
				}
			}
		}

		/// <summary>
		/// The provider name is an empty string.
		/// </summary>
		public string ProviderName
		{
			get
			{
				return "";
			}
		}

		public event PropertyViewModelEventHandler ChangedProperties;

		/// <summary>
		/// Builds an unnamed root whose children depend on the type of the selected object. The
		/// child names ("X", "Lambda", Strings.SegmentType and so on) and the child order for
		/// tappets are what OnPropertiesChanged matches on, so both places must change together. A
		/// point that is not an ICAMPoint2 gets a root with no children.
		/// </summary>
		private IPropertyViewNode GetPropertyRootNode(object o)
		{
			ICAMObject co = (ICAMObject)GetObjectToRead().Object;

			IPropertyViewItem item = _propertyFactory.CreatePropertyViewItem();
			IPropertyViewNode node = _propertyFactory.CreatePropertyViewNode();
			node.Item = item;

            // Values are shown as decimal IEC LREAL literals; OnPropertiesChanged parses the
            // edited text back with Helpers.IECStringToDouble.
            IConverterToIEC converterToIEC = APEnvironment.LanguageModelMgr.GetConverterToIEC(true, true, DisplayMode.Decimal);

            if (o is ICAMPoint) // Point in CAM Graph
			{
				ICAMPoint cp = (ICAMPoint)o;

                if (cp is ICAMPoint2)
                {
                    ICAMPoint2 cp2 = (ICAMPoint2)cp;

                    IPropertyViewNode subNode = null;
                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "X";
                    item.Description = Strings.X_Description;
                    // X, Y, A and J are hidden when the point says they cannot be edited, whereas
                    // V further down stays visible as read only.
                    item.Access = cp2.IsXEditable?PropertyViewAccess.Editable:PropertyViewAccess.Hidden;
                    item.Type = PropertyViewType.MultipleLineText;
                    item.DataObject = converterToIEC.GetReal(cp.X, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);

                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "Y";
                    item.Description = Strings.Y_Description;
                    item.Access = cp2.IsYEditable ? PropertyViewAccess.Editable : PropertyViewAccess.Hidden;
                    item.Type = PropertyViewType.MultipleLineText;
                    item.DataObject = converterToIEC.GetReal(cp.Y, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);

                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "V";
                    item.Description = Strings.V_Description;
                    // Unlike the other values, a velocity that cannot be edited is shown read only
                    // instead of hidden.
                    item.Access = cp2.IsVEditable ? PropertyViewAccess.Editable : PropertyViewAccess.Readable;
                    item.Type = PropertyViewType.MultipleLineText;
                    item.DataObject = converterToIEC.GetReal(cp.V, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);

                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "A";
                    item.Description = Strings.A_Description;
                    item.Access = cp2.IsAEditable ? PropertyViewAccess.Editable : PropertyViewAccess.Hidden;
                    item.Type = PropertyViewType.MultipleLineText;
                    item.DataObject = converterToIEC.GetReal(cp.A, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);

                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "J";
                    item.Description = Strings.J_Description;
                    item.Access = cp2.IsJEditable ? PropertyViewAccess.Editable : PropertyViewAccess.Hidden;
                    item.Type = PropertyViewType.MultipleLineText;
                    item.DataObject = converterToIEC.GetReal(cp.J, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);
                }
            }
            else if (o is ICAMSegment) // Segment in CAM Graph
			{
				ICAMSegment cs = (ICAMSegment)o;

                item = _propertyFactory.CreatePropertyViewItem();
				item.Name = Strings.SegmentType;
				item.Description = Strings.SegmentType_Description;
				item.Access = PropertyViewAccess.Editable;
				item.Type = PropertyViewType.DropDownList;
				item.DataObject = cs.GetType();
				// The drop down list offers the segment types known to the object's segment
				// manager, and the current type is preselected through StandardObject; the edited
				// value comes back as an int index into SegmentTypes.
				item.ObjectWrapper = new EnumPropertyWrapper(co.CAMSegmentManager.SegmentTypes);
                ArrayList alObjects = new ArrayList(1);
				alObjects.Add(cs.SegmentType);
				item.ObjectWrapper.StandardObject = item.ObjectWrapper.ConvertToStandardObject(alObjects);

				IPropertyViewNode subNode = _propertyFactory.CreatePropertyViewNode();
				subNode.Item = item;
				node.AppendChild(subNode);

                // Lambda and the acceleration parameter appear only for segments that implement
                // the interface for additional parameters.
                ICamSegmentWithAdditionalParameters csAdd = cs as ICamSegmentWithAdditionalParameters;
                if(csAdd != null)
                {
                    item = _propertyFactory.CreatePropertyViewItem();
                    item.Name = "Lambda";
                    item.Description = Strings.Lambda_Description;
                    item.Access = PropertyViewAccess.Editable;
                    item.Type = PropertyViewType.BroweButton;
                    item.DataObject = converterToIEC.GetReal(csAdd.Lambda, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);

                    item = _propertyFactory.CreatePropertyViewItem();
                    // This literal name, and "Lambda" above, are matched as is in
                    // OnPropertiesChanged.
                    item.Name = "Acceleration Parameter";
                    item.Description = Strings.Acceleration_Parameter_Description;
                    item.Access = PropertyViewAccess.Editable;
                    item.Type = PropertyViewType.BroweButton;
                    item.DataObject = converterToIEC.GetReal(csAdd.AccelerationParameter, TypeClass.LReal);
                    subNode = _propertyFactory.CreatePropertyViewNode();
                    subNode.Item = item;
                    node.AppendChild(subNode);
                }
			}
            else if(o is ICAMTappet) // Tappet
            {
                ICAMTappet ct = (ICAMTappet)o;

                IPropertyViewNode subNode = null;
                item = _propertyFactory.CreatePropertyViewItem();
                item.Name = "X";
                item.Description = Strings.X_Description;
                item.Access = PropertyViewAccess.Editable;
                item.Type = PropertyViewType.MultipleLineText;
                item.DataObject = converterToIEC.GetReal(ct.X, TypeClass.LReal);
                subNode = _propertyFactory.CreatePropertyViewNode();
                subNode.Item = item;
                node.AppendChild(subNode);

                // The position in this array must equal the int value of CAMTappetActionType,
                // because the current action is looked up with (int)ActionType and the edited
                // value is cast back to that enum.
                String[] typenames = { Strings.TappetAction_None, Strings.TappetAction_On, Strings.TappetAction_Off, Strings.TappetAction_Inv };
                
                item = _propertyFactory.CreatePropertyViewItem();
                item.Name = Strings.Tappet_PositivePass;
                item.Description = Strings.PositivePass_Description;
                item.Access = PropertyViewAccess.Editable;
                item.Type = PropertyViewType.DropDownList;
                item.DataObject = ct.GetType();
                item.ObjectWrapper = new EnumPropertyWrapper(typenames);
                ArrayList alObjects = new ArrayList(1);
                alObjects.Add(typenames[(int)ct.PositivePass.ActionType]);
                item.ObjectWrapper.StandardObject = item.ObjectWrapper.ConvertToStandardObject(alObjects);
                subNode = _propertyFactory.CreatePropertyViewNode();
                subNode.Item = item;
                node.AppendChild(subNode);

                item = _propertyFactory.CreatePropertyViewItem();
                item.Name = Strings.Tappet_NegativePass;
                item.Description = Strings.NegativePass_Description;
                item.Access = PropertyViewAccess.Editable;
                item.Type = PropertyViewType.DropDownList;
                item.DataObject = ct.GetType();
                item.ObjectWrapper = new EnumPropertyWrapper(typenames);
                alObjects = new ArrayList(1);
                alObjects.Add(typenames[(int)ct.NegativePass.ActionType]);
                item.ObjectWrapper.StandardObject = item.ObjectWrapper.ConvertToStandardObject(alObjects);
                subNode = _propertyFactory.CreatePropertyViewNode();
                subNode.Item = item;
                node.AppendChild(subNode);
            }
            return node;
		}

		/// <summary>
		/// Handles an edit in the property view: it loads a modifiable copy, applies the changed
		/// values to a clone of the selected item, and only when something really changed does it
		/// push an undo snapshot, write the clone back and update the windows. The property view is
		/// refreshed at the end in every case.
		/// </summary>
		private void OnPropertiesChanged(object sender, PropertyViewModelEventArgs e)
		{
			ICAMObject co = GetCAMObject(true);
            // Without a modifiable object no change is made, but the view is rebuilt so that it
            // shows the stored values again.
            if(co == null)
            {
                UpdatePropertyView();
                return;
            }
            // The snapshot is taken before any change and pushed for undo only when a change is
            // applied.
            ICAMDataContent data = co.GetCAMDataContent();

            if(Selection == null)
            {
                UpdatePropertyView();
                return;
            }

            if(Selection is ICAMPoint)
            {
                // The clone keeps the stored point untouched until ModifyPoint. bDirty is set only
                // when a parsed value differs, so entering 10 for an X that is already 10 adds no
                // undo entry. Text that cannot be parsed is ignored, and the field keeps its old
                // value.
                ICAMPoint cp = (ICAMPoint)((ICAMPoint)Selection).Clone();
                bool bDirty = false;
                for(int i=0; i<e.Nodes.Length; i++)
                {
                    IPropertyViewNode node = e.Nodes[i];
                    switch(node.Item.Name)
                    {
                        case "X":
                            double dX;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dX))
                            {
                                bDirty |= !(cp.X.Equals(dX));
                                cp.X = dX;
                            }
                            break;
                        case "Y":
                            double dY;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dY))
                            {
                                bDirty |= !(cp.Y.Equals(dY));
                                cp.Y = dY;
                            }
                            break;
                        case "V":
                            double dV;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dV))
                            {
                                bDirty |= !(cp.V.Equals(dV));
                                cp.V = dV;
                            }
                            break;
                        case "A":
                            double dA;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dA))
                            {
                                bDirty |= !(cp.A.Equals(dA));
                                cp.A = dA;
                            }
                            break;
                        case "J":
                            double dJ;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dJ))
                            {
                                bDirty |= !(cp.J.Equals(dJ));
                                cp.J = dJ;
                            }
                            break;
                    }                    
                }
                if(bDirty)
                {
                    SaveCAMDataForUndo(data);
                    // The index is looked up with the original selected instance. Selection is
                    // then set to the point now held by the object, so later index lookups find
                    // it.
                    int nIndex = co.GetIndexOfPoint((ICAMPoint)Selection);
                    co.ModifyPoint(nIndex, cp);
			        Selection = co.GetPoint(nIndex);
			        UpdateTabWindows();
                }
            }

            // These checks are separate ifs rather than else-if; after the point branch Selection
            // is still a point, so the segment and tappet checks do not match.
            if(Selection is ICAMSegment)
            {
                ICAMSegment cs = (ICAMSegment)((ICAMSegment)Selection).Clone();
                bool bDirty = false;
                // The loop stops at the first node that changes something, so at most one change
                // is applied per event.
                for(int i=0; i<e.Nodes.Length && !bDirty; i++)
                {
                    IPropertyViewNode node = e.Nodes[i];
                    if(node.Item.Name == Strings.SegmentType)
                    {
                        // A different type creates a new segment of that type between the same
                        // start and end points instead of changing the clone.
                        bDirty = bDirty || !(cs.SegmentType.Equals(co.CAMSegmentManager.SegmentTypes[(int)e.Values[i]]));
                        if(bDirty)
                        {
                            cs = co.CAMSegmentManager.CreateSegment((String)co.CAMSegmentManager.SegmentTypes[(int)e.Values[i]], cs.StartPoint, cs.EndPoint);
                        }
                    }
                    else
                    {
                        ICamSegmentWithAdditionalParameters csAdd = cs as ICamSegmentWithAdditionalParameters;
                        double dVal;

                        // The additional parameters apply only to segments that have them and only
                        // when the text parses as a number.
                        if(csAdd != null && Helpers.IECStringToDouble(e.Values[i].ToString(), out dVal))
                        {
                            switch(node.Item.Name)
                            {
                                case "Lambda":
                                    bDirty = bDirty || !(csAdd.Lambda.Equals(dVal));
                                    if(bDirty)
                                        csAdd.SetLambda(dVal);
                                    break;
                                case "Acceleration Parameter":
                                    bDirty = bDirty || !(csAdd.AccelerationParameter.Equals(dVal));
                                    if(bDirty)
                                        csAdd.SetAccelerationParameter(dVal);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                // A segment that is not compatible with the object's current compile type triggers
                // a prompt whose default is No. Yes switches the compile type to Absolute and
                // applies the edit; No drops the edit without an undo entry.
                if(bDirty && cs != null)
                {
                    ICAMSegment3 cs3 = cs as ICAMSegment3;
                    bool bPorceedModify;
                    if (cs3 != null)
                    {
                        ICAMObject3 co3 = co as ICAMObject3;
                        if (co3 != null && !cs3.IsCompatibleWithCompileType(co3.Properties.CompileType))
                        {
                            bPorceedModify = APEnvironment.MessageService.Prompt(Strings.UpdateCompileType, PromptChoice.YesNo, PromptResult.No, "Strings.UpdateCompileType") == PromptResult.Yes;
                            if (bPorceedModify)
                                co3.Properties.CompileType = CAMCompileType.Absolute;
                        }
                        else
                            bPorceedModify = true;
                    }
                    else
                        bPorceedModify = true;

                    if (bPorceedModify)
                    {
                        SaveCAMDataForUndo(data);
                        int nIndex = co.GetIndexOfSegment((ICAMSegment)Selection);
                        co.ModifySegment(nIndex, cs);
                        Selection = co.GetSegment(nIndex);
                        UpdateTabWindows();
                    }
                }
            }

            // Tappet values are matched by node index, 0 for X, 1 for the positive pass and 2 for
            // the negative pass, which is the order GetPropertyRootNode appends them in.
            if(Selection is ICAMTappet)
            {
                ICAMTappet ct = (ICAMTappet)((ICAMTappet)Selection).Clone();
                bool bDirty = false;
                for (int i = 0; i < e.Nodes.Length && !bDirty; i++)
                {
                    switch (e.Nodes[i].Index)
                    {
                        case 0:
                            double dVal;
                            if (Helpers.IECStringToDouble(e.Values[i].ToString(), out dVal))
                            {
                                bDirty = bDirty || !(ct.X.Equals(dVal));
                                ct.X = dVal;
                            }
                            break;
                        case 1:
                            // The dropdown values arrive as objects and are cast straight to
                            // CAMTappetActionType.
                            bDirty = bDirty || !(ct.PositivePass.ActionType == (CAMTappetActionType)e.Values[i]);
                            ct.PositivePass.ActionType = (CAMTappetActionType)e.Values[i];
                            break;
                        case 2:
                            bDirty = bDirty || !(ct.NegativePass.ActionType == (CAMTappetActionType)e.Values[i]);
                            ct.NegativePass.ActionType = (CAMTappetActionType)e.Values[i];
                            break;
                        default:
                            break;
                    }
                }
                if(bDirty && (ct != null))
                {
                    // Only objects with tappet tracks can be changed. The first track that
                    // contains the selected tappet gets the clone, and the clone itself becomes
                    // the selection.
                    ICAMObject2 co2 = co as ICAMObject2;
                    if (co2 != null)
                    {
                        SaveCAMDataForUndo(data);
                        for (int i = 0; i < co2.NumberOfTappetTracks; ++i)
                        {
                            ICAMTappetTrack track = co2.GetTappetTrack(i);
                            if (track.GetIndexOfTappet(Selection as ICAMTappet) != -1)
                            {
                                track.ModifyTappet(Selection as ICAMTappet, ct);
                                Selection = ct;
                                break;
                            }
                        }
                    }

                    // The windows are updated whenever the edit was dirty, even when the object
                    // has no tappet tracks.
                    UpdateTabWindows();
                }
            }

            // Rebuilding the view also resets fields whose input was rejected or not parsed to the
            // stored values.
            UpdatePropertyView();
		}

        /// <summary>
        /// Assumes _propertyView is set; its callers run only while the property view's event is
        /// attached or after they have checked it.
        /// </summary>
        private void UpdatePropertyView()
        {
            _propertyView.UpdateModel();
        }

		#endregion

        /// <summary>
        /// Designer setup: creates the tab control and applies the layout resources; the tab pages
        /// are added later by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CAMEditor));
            this._tabControl = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // _tabControl
            // 
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            // 
            // CAMEditor
            // 
            this.Controls.Add(this._tabControl);
            this.Name = "CamEditor";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The setter always stores the value, but windows and the property view refresh only while
        /// this editor is the frame's active view.
        /// </summary>
        public object Selection
        {
            get
            {
                return _Selection;
            }
            set
            {
                _Selection = value;
                if(APEnvironment.Engine.Frame.ActiveView == this)
                {
                    UpdateTabWindows();
                    if(_propertyView != null)
                        _propertyView.UpdateModel();
                }
            }
        }
        #region IHasToolBoxItems
		/// <summary>
		/// Returns the static array last built by UpdateToolBoxItems, which may come from another
		/// editor instance.
		/// </summary>
		public IToolBoxItem[] ToolBoxItems
		{
			get { return s_toolBoxItems; }
		}

		/// <summary>
		/// Returns the tool box selection only when it belongs to the current item set; for
		/// example, a selected tappet tool while the graph tab is shown gives null.
		/// </summary>
		public IToolBoxItem SelectedToolBoxItem
		{
			get
			{
				if(_toolBoxView != null)
				{
					IToolBoxItem selectedItem = _toolBoxView.SelectedItem;

					if(Array.IndexOf(s_toolBoxItems, selectedItem) >= 0)
					{
						return selectedItem;
					}
				}

				return null;
			}
        }
        #endregion

		/// <summary>
		/// Null arguments throw. The first tool box view opened is adopted and subscribed to. Any
		/// other opened view, including a second tool box view, makes the graph window adjust to
		/// the editor's current height.
		/// </summary>
		private void OnFrameViewOpened(object sender, ViewEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			if (e.View == null)
			{
				throw new ArgumentException("e.View is null.");
			}

			if(e.View is IToolBoxView && _toolBoxView == null)
			{
				_toolBoxView = (IToolBoxView)e.View;
				_toolBoxView.SelectedItemChanged += new EventHandler(_toolBoxView_SelectedItemChanged);
            }
            else
                _graphWindow.SetFinalHeight(Height);
		}

		/// <summary>
		/// Picking any tool other than the pointer, or a tool not valid for the current tab, clears
		/// the selection.
		/// </summary>
		private void _toolBoxView_SelectedItemChanged(object sender, EventArgs e)
		{
			if(SelectedToolBoxItem != s_pointerToolBoxItem)
			{
				Selection = null; 
			}
		}

		/// <summary>
		/// When the adopted tool box view closes, its event is unsubscribed and the reference is
		/// dropped, so later code sees no tool box.
		/// </summary>
		private void OnFrameViewClosed(object sender, ViewEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			if (e.View == null)
			{
				throw new ArgumentException("e.View is null.");
			}

			if(e.View == _toolBoxView)
			{
				_toolBoxView.SelectedItemChanged -= new EventHandler(_toolBoxView_SelectedItemChanged);
				_toolBoxView = null;
			}
		}

		#region UserControl

		/// <summary>
		/// The frame events are hooked on each handle creation and unhooked in OnHandleDestroyed,
		/// so a recreated handle does not leave double subscriptions.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
            APEnvironment.Engine.Frame.ViewOpened += new ViewEventHandler(OnFrameViewOpened);
            APEnvironment.Engine.Frame.ViewClosed += new ViewEventHandler(OnFrameViewClosed);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			
            if(_propertyView != null)
			{
				((IPropertyViewEx2)_propertyView).ChangedViewProperties -= new PropertyViewModelEventHandler(OnPropertiesChanged);
				// _propertyView is cleared before UpdateModel, so the view's following query of
				// PropertyRootNodes gets an empty array and no longer shows this editor's nodes.
				IPropertyView pv = _propertyView;
				_propertyView = null;
				pv.UpdateModel();
			}

			if(_toolBoxView != null)
			{
				_toolBoxView.SelectedItemChanged -= new EventHandler(_toolBoxView_SelectedItemChanged);
				_toolBoxView = null;
			}

            // These lines pair with the subscriptions made in OnHandleCreated.
            APEnvironment.Engine.Frame.ViewOpened -= new ViewEventHandler(OnFrameViewOpened);
            APEnvironment.Engine.Frame.ViewClosed -= new ViewEventHandler(OnFrameViewClosed);
		}

		/// <summary>
		/// The tool box view is opened again on every load, and the old handler is removed first so
		/// it is not attached twice. The property view is opened and subscribed only when none is
		/// held yet.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Get views
			if(_toolBoxView != null)
			{
				_toolBoxView.SelectedItemChanged -= new EventHandler(_toolBoxView_SelectedItemChanged);
			}
			_toolBoxView = APEnvironment.Engine.Frame.OpenView(Common.GUID_TOOLBOXVIEWFACTORY, null) as IToolBoxView;

			if(_toolBoxView != null)
			{
				_toolBoxView.SelectedItemChanged += new EventHandler(_toolBoxView_SelectedItemChanged);
			}

			if(_propertyView == null)
			{
				_propertyView = (IPropertyView)APEnvironment.Engine.Frame.OpenView(Common.GUID_PROPERTYVIEWFACTORY, null);
				((IPropertyViewEx2)_propertyView).ChangedViewProperties += new PropertyViewModelEventHandler(OnPropertiesChanged);
			}
        }

        #endregion

        /// <summary>
        /// Snapshots the current cam data for undo; a null object is ignored.
        /// </summary>
        public void SaveCAMForUndo(ICAMObject co)
        {
            if(co != null)
            {
                ICAMDataContent data = co.GetCAMDataContent();
                SaveCAMDataForUndo(data);
            }
        }


        /// <summary>
        /// Any new edit clears the redo list, because redo snapshots stop being valid once the data
        /// moves off the undo path.
        /// </summary>
        public void SaveCAMDataForUndo(ICAMDataContent cdc)
        {
            undolist.Add(cdc);
            redolist.Clear();
        }

        /// <summary>
        /// Returns absolute coordinates for CAM's point with given index within graph of given type
        /// </summary>
        /// <param name="camPointIndex">index of CAM's point</param>
        /// <param name="graphType">graph type (0 = position, 1 = velocity, 2 = acceleration, 3 = jerk)</param>
        /// <returns></returns>
        public Point GetCoordinatesOfCamPoint(int camPointIndex, int graphType)
        {
            // Reads through the read copy. The horizontal coordinate is the point's X, and the
            // vertical value is chosen by graph type: Y for position, V for velocity, A for
            // acceleration, J for jerk.
            ICAMPoint point = CAMObject.GetPoint(camPointIndex);
            double dXValue;

            switch ((GraphType)graphType)
            {
                case GraphType.Position:
                    dXValue = point.Y; break;
                case GraphType.Velocity:
                    dXValue = point.V; break;
                case GraphType.Acceleration:
                    dXValue = point.A; break;
                case GraphType.Jerk:
                    dXValue = point.J; break;
                default:
                    // A graph type value outside the four known ones gives Point.Empty instead of
                    // a coordinate.
                    return Point.Empty;
            }

            return _graphWindow.CamCoordinatesToAbsoluteCoordinates(new PointF((float)point.X, (float)dXValue), (GraphType)graphType);
        }

        /// <summary>
        /// Returns absolute coordinates for middle of CAM's segment with given index within graph of given type
        /// </summary>
        /// <param name="segmentIndex">index of CAM's segment</param>
        /// <param name="graphType">graph type (0 = position, 1 = velocity, 2 = acceleration, 3 = jerk)</param>
        /// <returns></returns>
        public Point GetCoordinatesOfCamSegment(int segmentIndex, int graphType)
        {
            ICAMSegment segment = CAMObject.GetSegment(segmentIndex);
            // The midpoint is taken in X; for example, a segment from X 10 to X 30 gives 20, and
            // the segment's Y, V, A or J at 20 is used as the vertical value.
            double dXMiddle = segment.StartPoint.X + ((segment.EndPoint.X - segment.StartPoint.X) / 2);
            double dXValue;

            switch ((GraphType)graphType)
            {
                case GraphType.Position:
                    dXValue = segment.GetY(dXMiddle); break;
                case GraphType.Velocity:
                    dXValue = segment.GetV(dXMiddle); break;
                case GraphType.Acceleration:
                    dXValue = segment.GetA(dXMiddle); break;
                case GraphType.Jerk:
                    dXValue = segment.GetJ(dXMiddle); break;
                default:
                    return Point.Empty;
            }

            return _graphWindow.CamCoordinatesToAbsoluteCoordinates(new PointF((float)dXMiddle, (float)dXValue), (GraphType)graphType);
        }

        /// <summary>
        /// Only checks that graphType is one of the four known graph types, then converts the given
        /// cam coordinates unchanged; any other value gives Point.Empty.
        /// </summary>
        public Point GetCoordinatesForPointInGraph(float x, float y, int graphType)
        {
            switch ((GraphType)graphType)
            {
                case GraphType.Position:
                case GraphType.Velocity:
                case GraphType.Acceleration:
                case GraphType.Jerk:
                    break;
                default:
                    return Point.Empty;
            }

            return _graphWindow.CamCoordinatesToAbsoluteCoordinates(new PointF(x, y), (GraphType)graphType);
        }
	}
}
