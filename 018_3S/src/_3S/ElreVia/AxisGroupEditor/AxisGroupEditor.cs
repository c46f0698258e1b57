/*
 * Hosts the editor for an axis group object as a scrolling stack of collapsible panes: online
 * values, main kinematics, tool kinematics, the axis mapping of each kinematics, and the planning
 * task. SetObject binds the editor to a project handle and object guid and hooks login and logout;
 * Reload then reads the object, looks up its kinematic function blocks in the language model,
 * rebuilds the panes through Init, sizes them and applies the online state. Reads and edits go
 * through one cached meta object, which Save writes back and then drops. Marking, selection,
 * find/replace and printing decode a long position into a part and hand it to the matching
 * sub-editor, while pre-compile messages for this object are marked as they arrive if the
 * pre-compile check is enabled.
 */
#region Using directives
using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.AxisGroupObject;
using System.Collections.Generic;
using System.Collections;
using _3S.ElreVia.Core.OnlineHelp;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Compiler;
using System.Drawing;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Core;
using System.Linq;
#endregion

namespace _3S.ElreVia.AxisGroupEditor
{
    [AssociatedOnlineHelpTopic("elrevia_softmotion.chm::/_sm_obj_axis_group.htm")]
    public partial class AxisGroupEditor : UserControl, IEditor, IEditorView, IView, IEditorBasedFindReplace, IPrintableEx, IKinematicsConfigurationEditorFrame
    {

        #region Public Properties

        /// <summary>
        /// Editor for the main kinematics parameters, shared by Init, sizing, saving, marking and
        /// selection.
        /// </summary>
        public IKinematicsConfigurationEditor KinConfigMain
        {
            get
            {
                // With no editor set, the getter builds a default KinematicConfigurator, adds its
                // control to the main pane at y = 18 and routes its changes to OnConfigChanged, so
                // this property never returns null.
                if (m_kinConfigMain == null)
                {
                    m_kinConfigMain = new KinematicConfigurator();
                    m_egbMainKinematics.Controls.Add(m_kinConfigMain.Control);
                    m_kinConfigMain.Control.Name = "m_kinConfigMain";
                    m_kinConfigMain.ConfigChanged += OnConfigChanged;
                    m_kinConfigMain.Control.Location = new Point(0, 18);
                    m_kinConfigMain.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
                return m_kinConfigMain;
            }
            set
            {
                // The setter only names, positions and anchors the control and subscribes
                // OnConfigChanged; it does not add the control to the pane, so Init adds it.
                // Setting null makes the next get build a fresh default editor.
                m_kinConfigMain = value;
                if (m_kinConfigMain != null)
                {
                    m_kinConfigMain.Control.Name = "m_kinConfigMain";
                    m_kinConfigMain.ConfigChanged += OnConfigChanged;
                    m_kinConfigMain.Control.Location = new Point(0, 18);
                    m_kinConfigMain.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
            }
        }

        /// <summary>
        /// Editor for the tool kinematics parameters; like KinConfigMain, the getter never returns
        /// null and builds a default KinematicConfigurator inside the tool pane when none is set.
        /// </summary>
        public IKinematicsConfigurationEditor KinConfigTool
        {
            get
            {
                if (m_kinConfigTool == null)
                {
                    m_kinConfigTool = new KinematicConfigurator();
                    m_egbToolKinematics.Controls.Add(m_kinConfigTool.Control);
                    m_kinConfigTool.Control.Name = "m_kinConfigTool";
                    m_kinConfigTool.ConfigChanged += OnConfigChanged;
                    m_kinConfigTool.Control.Location = new Point(0, 18);
                    m_kinConfigTool.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
                return m_kinConfigTool;
            }
            set
            {
                // Setting null first removes the current editor's control from the tool pane and
                // repaints both, so the pane is empty until the next get adds a new default. It
                // relies on an editor being present, which holds once the getter has run.
                if(value == null)
                {
                    m_egbToolKinematics.Controls.Remove(m_kinConfigTool.Control);
                    m_kinConfigTool.Control.Invalidate();
                    m_egbToolKinematics.Invalidate();
                }
                m_kinConfigTool = value;
                if (m_kinConfigTool != null)
                {
                    m_kinConfigTool.Control.Name = "m_kinConfigTool";
                    m_kinConfigTool.ConfigChanged += OnConfigChanged;
                    m_kinConfigTool.Control.Location = new Point(0, 18);
                    m_kinConfigTool.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Watches login and logout of the parent application; created in SetObject and disposed in
        /// Dispose.
        /// </summary>
        AppOnlineState m_onlineState;
        /// <summary>
        /// -1 together with an empty m_gdObject means no object is bound; resize, expand and online
        /// handlers check this before touching the object.
        /// </summary>
        int m_nProj;
        Guid m_gdObject;
        /// <summary>
        /// Cached meta object, either a read copy or a modifiable copy; null means the next
        /// GetObjectToRead or GetObjectToModify fetches it again.
        /// </summary>
        IMetaObject m_metaObject;
        /// <summary>
        /// Function blocks found in the language model for the configured kinematics; null when
        /// none is configured, the lookup failed, or the pre-compile was not complete.
        /// </summary>
        KinematicFB m_kfbMain;
        KinematicFB m_kfbTool;
        IKinematicsConfigurationEditor m_kinConfigTool = null;
        IKinematicsConfigurationEditor m_kinConfigMain = null;
        /// <summary>
        /// Read by UpdateSizeAndVisibility: while offline the online pane counts only as the gap
        /// height.
        /// </summary>
        bool m_bIsOnline;
        /// <summary>
        /// Mirrors the tool pane visibility at the end of Init, so the sizing code can count a
        /// hidden tool pane as just the gap.
        /// </summary>
        bool m_bHasToolKinematics;

        /// <summary>
        /// A selection requested while the editor was disabled; -1 means none is pending.
        /// </summary>
        long m_lStoredSelection;
        int m_iStoredSelectionLength;

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts unbound with no pending selection; SetObject and then Reload must run before the
        /// panes show content.
        /// </summary>
        public AxisGroupEditor()
        {
            m_nProj = -1;
            m_gdObject = Guid.Empty;
            m_metaObject = null;
            m_kfbMain = null;
            m_kfbTool = null;
            m_lStoredSelection = -1;
            m_iStoredSelectionLength = 0;
            InitializeComponent();
        }

        /// <summary>
        /// The message storage and library loader hold delegates to this editor, so they are
        /// removed here; disposing the online state drops the login and logout handlers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                APEnvironment.MessageStorage.MessageAdded -= OnMessageAdded;
                APEnvironment.MessageStorage.MessagesCleared -= OnMessagesCleared;
                APEnvironment.MessageStorage.MessagesRemoved -= OnMessagesRemoved;
                APEnvironment.LibraryLoader.LibrarySetChanged -= OnLibrarySetChanged;
                if (m_onlineState != null)
                {
                    m_onlineState.Dispose();
                    m_onlineState = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two editors are equal when they show the same object of the same project, whichever
        /// instance it is.
        /// </summary>
        public override bool Equals(object obj)
        {
            AxisGroupEditor other = obj as AxisGroupEditor;
            return other != null && this.m_nProj == other.m_nProj && this.m_gdObject == other.m_gdObject;
        }

        /// <summary>
        /// XOR of the two hashes, consistent with Equals since both use the same two fields.
        /// </summary>
        public override int GetHashCode()
        {
            return m_nProj.GetHashCode() ^ m_gdObject.GetHashCode();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Restores the pane collapse bits saved for this object by OnHandleDestroyed.
            ApplyCollapsedState(UserProjectOptions.GetCollpasedState(m_gdObject));

            // Messages are only tracked while the pre-compile check is on; with it off no handlers
            // are registered.
            if (SmartCodingOptions.EnablePreCompileCheck)
            {
                // process existing messages
                IMessageStorage2 iMsgStore = APEnvironment.MessageStorage;
                foreach (IMessageCategory category in iMsgStore.Categories)
                {
                    // Messages already stored in the pre-compile category are marked first, before
                    // the handlers for new ones are registered.
                    if (Guids.FromObject(category) == GUID_PRECOMPILEMESSAGECATEGORY) // precompile
                    {
                        // there usually are no messages at this point, since the editors are opened during loading of the project,
                        // where messages are not produced
                        foreach (var msg in FilterMsgs(iMsgStore.GetMessages(category)))
                        {
                            OnMessageAdded(category, msg);
                        }
                    }
                }

                // register for future messages
                APEnvironment.MessageStorage.MessageAdded += OnMessageAdded;
                APEnvironment.MessageStorage.MessagesCleared += OnMessagesCleared;
                APEnvironment.MessageStorage.MessagesRemoved += OnMessagesRemoved;
                APEnvironment.LibraryLoader.LibrarySetChanged += OnLibrarySetChanged;
            }
        }

        /// <summary>
        /// Saving the collapse bits here, before the base call, keeps them for the next editor
        /// opened on this object.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // store pane state
            UserProjectOptions.SetCollpasedState(m_gdObject, DetermineCollapsedState());
            base.OnHandleDestroyed(e);
        }

        #region Libs Updated

        /// <summary>
        /// Reacts only when the changed library set belongs to the parent application of this
        /// object. The selection is captured first because Save commits pending edits and Reload
        /// rebuilds every pane, after which it is restored.
        /// </summary>
        private void OnLibrarySetChanged(object sender, LibrarySetChangedEventArgs e)
        {
            if (m_nProj != -1 && m_gdObject != Guid.Empty && e.AppObjectGuid == OH.GetStub(m_nProj, m_gdObject).ParentObjectGuid)
            {
                long lOldSelection;
                int iOldSelectionLength;
                GetSelection(out lOldSelection, out iOldSelectionLength);
                Save(true);
                Reload();
                Select(lOldSelection, iOldSelectionLength);
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Only pre-compile messages about this object with warning, error or fatal severity get
        /// marked; the category and message pair is the tag Mark expects.
        /// </summary>
        private void OnMessageAdded(IMessageCategory category, IMessage message)
        {
            Guid gdCategory = Guids.FromObject(category);
            if (gdCategory == GUID_PRECOMPILEMESSAGECATEGORY && IsErrorMsg(message)) // precompile
            {
                MarkMsg(message, gdCategory);
            }
        }

        /// <summary>
        /// Removed pre-compile messages are filtered the same way as added ones, so only marks that
        /// were made are undone.
        /// </summary>
        private void OnMessagesRemoved(object sender, MessagesRemovedEventArgs args)
        {
            Guid gdCategory = Guids.FromObject(args.Category);
            if (gdCategory == GUID_PRECOMPILEMESSAGECATEGORY) // precompile
            {
                foreach (IMessage msg in FilterMsgs(args.Messages))
                {
                    UnmarkMsg(msg, gdCategory);
                }
            }
        }

        /// <summary>
        /// Clearing a category removes every mark of that category across all five sub-editors.
        /// </summary>
        private void OnMessagesCleared(IMessageCategory category)
        {
            Guid gdCategory = Guids.FromObject(category);
            if (gdCategory == GUID_PRECOMPILEMESSAGECATEGORY) // precompile
            {
                UnmarkAll(gdCategory);
            }
        }

        /// <summary>
        /// Casts each entry to IMessage and keeps those that IsErrorMsg accepts.
        /// </summary>
        IEnumerable<IMessage> FilterMsgs(ICollection msgs)
        {
            return Fun.Filter(IsErrorMsg, Fun.Cast<IMessage>(msgs));
        }

        /// <summary>
        /// Messages about other objects and messages below warning severity are excluded.
        /// </summary>
        bool IsErrorMsg(IMessage m)
        {
            return m.ObjectGuid == m_gdObject
                && (m.Severity == Severity.Warning || m.Severity == Severity.Error || m.Severity == Severity.FatalError);
        }

        /// <summary>
        /// The tag pairs the category with the message so the sub-editor can later remove exactly
        /// this mark.
        /// </summary>
        void MarkMsg(IMessage msg, Guid gdCategory)
        {
            Mark(msg.Position, msg.Length, Fun.Pair(gdCategory, msg));
        }

        void UnmarkMsg(IMessage msg, Guid gdCategory)
        {
            Unmark(msg.Position, msg.Length, Fun.Pair(gdCategory, msg));
        }

        #endregion

        #region Online State

        /// <summary>
        /// Logging in shows the online pane and locks editing; logging out reverses it.
        /// </summary>
        private void OnAfterLogin(object sender, EventArgs e)
        {
            SetOnlineState(true);
        }

        private void OnBeforeLogout(object sender, EventArgs e)
        {
            SetOnlineState(false);
        }

        /// <summary>
        /// Does nothing while unbound. Online, the online pane appears, both kinematics editors
        /// switch state, every select or change button is disabled and the mappings and task editor
        /// turn read-only. Reading KinConfigMain and KinConfigTool here creates default editors if
        /// none exist.
        /// </summary>
        private void SetOnlineState(bool bOnline)
        {
            if (m_gdObject != Guid.Empty)
            {
                m_egbOnline.Visible = bOnline;
                m_bIsOnline = bOnline;

                KinConfigMain.SetOnlineState(bOnline);
                m_btChangeMainKinematics.Enabled = !bOnline;
                m_btSelectMainKinematics.Enabled = !bOnline;

                KinConfigTool.SetOnlineState(bOnline);
                m_btChangeToolKinematics.Enabled = !bOnline;
                m_btSelectToolKinematics.Enabled = !bOnline;

                m_mappingMain.SetReadOnly(bOnline);
                m_mappingTool.SetReadOnly(bOnline);

                m_taskConfig.SetReadOnly(bOnline);
            }
        }

        #endregion

        #region Remember Collapsed State

        /// <summary>
        /// Bit 0 online, bit 1 main kinematics, bit 2 tool kinematics, bit 8 axis mapping, bit 9
        /// tasks. With only the online and tasks panes collapsed the result is 1 | 512 = 513.
        /// </summary>
        private uint DetermineCollapsedState()
        {
            uint uiState = 0;
            if (m_egbOnline.Collapsed)
            {
                uiState |= 1;
            }
            if (m_egbMainKinematics.Collapsed)
            {
                uiState |= 1 << 1;
            }
            if (m_egbToolKinematics.Collapsed)
            {
                uiState |= 1 << 2;
            }
            if (m_egbAxisMapping.Collapsed)
            {
                uiState |= 1 << 8;
            }
            if (m_egbTasks.Collapsed)
            {
                uiState |= 1 << 9;
            }
            return uiState;
        }

        /// <summary>
        /// Inverse of DetermineCollapsedState; a state of 0 expands all five panes, so 513
        /// collapses only online and tasks.
        /// </summary>
        private void ApplyCollapsedState(uint uiState)
        {
            m_egbOnline.Collapsed = (uiState & 1) != 0;
            m_egbMainKinematics.Collapsed = (uiState & 1 << 1) != 0;
            m_egbToolKinematics.Collapsed = (uiState & 1 << 2) != 0;
            m_egbAxisMapping.Collapsed = (uiState & 1 << 8) != 0;
            m_egbTasks.Collapsed = (uiState & 1 << 9) != 0;
        }

        #endregion

        #endregion

        #region Public Properties

        public int ProjectHandle
        {
            get { return m_nProj; }
        }

        public Guid ObjectGuid
        {
            get { return m_gdObject; }
        }

        /// <summary>
        /// The cached meta object is dropped first so OpenAllowed reads the new object. Throws
        /// ArgumentException when opening is refused. Reload must come after this call, since it
        /// reads m_onlineState.
        /// </summary>
        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            m_nProj = nProjectHandle;
            m_gdObject = objectGuid;
            m_metaObject = null;
            if (!OpenAllowed())
                throw new ArgumentException(Strings.Error_CannotOpenEditor);

            // Login state is tracked for the parent application of the object, not for the object
            // itself.
            Guid gdAppObject = OH.GetStub(m_nProj, m_gdObject).ParentObjectGuid;
            m_onlineState = new AppOnlineState(m_nProj, gdAppObject, APEnvironment.OnlineMgr);

            m_onlineState.AfterLogin += OnAfterLogin;
            m_onlineState.BeforeLogout += OnBeforeLogout;
        }

        /// <summary>
        /// An object without a parent is checked against null; otherwise its parent is read and
        /// passed in. Only a CheckRelationships result of 0 allows opening; a missing object or
        /// parent refuses.
        /// </summary>
        private bool OpenAllowed()
        {
            IMetaObject objMeta = GetObjectToRead();
            if (objMeta == null)
                return false;

            if (objMeta.ParentObjectGuid == Guid.Empty)
                return (objMeta.Object.CheckRelationships(null) == 0);

            IMetaObject objParent = APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, objMeta.ParentObjectGuid);
            if (objParent == null)
                return false;

            return (objMeta.Object.CheckRelationships(objParent.Object) == 0);
        }

        /// <summary>
        /// Forgets the function blocks and the cached meta object so everything is read again from
        /// the object manager and the language model.
        /// </summary>
        public void Reload()
        {
            m_kfbMain = null;
            m_kfbTool = null;
            if (m_metaObject != null)
                m_metaObject = null;

            IAxisGroupObject2 obj = (IAxisGroupObject2)GetAxisGroupObject(false);
            IKinematicFBUtils2 utils = APEnvironment.CreateKinematicFBUtils();
            // Function blocks are only looked up when main kinematics is configured and the
            // pre-compile can be brought to completion; the tool block is only looked up when the
            // main one was.
            if (obj.MainKinematics != null && utils.EnforcePrecompileComplete())
            {
                m_kfbMain = ScanLanguageModel.FindKinematicFB(obj.MetaObject.ParentObjectGuid, obj.MainKinematics.FBName, utils);
                if (obj.ToolKinematics != null)
                {
                    m_kfbTool = ScanLanguageModel.FindKinematicFB(obj.MetaObject.ParentObjectGuid, obj.ToolKinematics.FBName, utils);
                }
            }

            Init(obj);
            UpdateSizeAndVisibility(obj);

            // Applying the login state last re-locks the freshly built panes when the application
            // is already online.
            SetOnlineState(m_onlineState.IsLoggedIn);
        }

        /// <summary>
        /// Rebuilds every pane from the given object and m_kfbMain and m_kfbTool; starts with tool
        /// and mapping panes hidden and the editor treated as offline until SetOnlineState runs.
        /// </summary>
        private void Init(IAxisGroupObject2 obj)
        {
            m_egbToolKinematics.Visible = false;
            m_egbAxisMapping.Visible = false;
            m_bHasToolKinematics = false;

            m_bIsOnline = false;

            // The getter never returns null, so this always runs: it detaches the old main editor
            // and clears it so the next read yields a new one.
            if (KinConfigMain != null)
            {
                m_egbMainKinematics.Controls.Remove(KinConfigMain.Control);
                KinConfigMain = null;
            }

            // The online pane gets the main axis names followed by the tool axis names; a missing
            // block adds none.
            m_online.Init(m_onlineState, GetAxisGroupObject, Fun.ToList(Fun.Join(GetAxisNames(m_kfbMain), GetAxisNames(m_kfbTool))));

            int nProject = obj.MetaObject.ProjectHandle;
            Guid gdAppObj = obj.MetaObject.ParentObjectGuid;
            // The task pane gets the bus task name derived from the object and the stored planning
            // task name.
            m_taskConfig.Init(nProject, gdAppObj, OH.DetermineBusTaskName(obj), obj.Tasks.PlanningTaskName);

            // Everything below needs a main function block; without one the main pane only shows
            // its Select button.
            if (m_kfbMain != null)
            {
                // The library title, vendor and block signature choose a configuration editor from
                // the registered factories; the first factory that matches and returns an editor
                // wins. The last argument is false here and true in the tool lookup.
                IProject lib = LibH.GetProjectBySignature(m_kfbMain.Signature);
                var libName = LibH.GetLibTitle(lib);
                var libVendor = LibH.GetLibCompany(lib);

                foreach (var factory in KinematicsConfigurationEditorFactoryHelper.Instance.Factories)
                {
                    if (factory.Matches(libName, libVendor, m_kfbMain.Signature, false))
                    {
                        var mainEditor = factory.Create(this, libName, libVendor, m_kfbMain.Signature, false);
                        if (mainEditor != null)
                        {
                            KinConfigMain = mainEditor;
                            break;
                        }
                    }
                }

                // When no factory supplied an editor, reading the property here builds the default
                // KinematicConfigurator, which is then initialized with the block and the main
                // accessor; factory editors load themselves through Reload.
                m_egbMainKinematics.Controls.Add(KinConfigMain.Control);

                if (KinConfigMain is KinematicConfigurator)
                {
                    ((KinematicConfigurator)KinConfigMain).Init(m_kfbMain, GetMainKinematics);
                }
                else
                {
                    KinConfigMain.Reload();
                }

                // once we have Main kinematics, we enable the Mapping editor
                m_egbAxisMapping.Visible = true;
                // The main mapping group is titled with the block's qualified name, and its editor
                // gets one row per axis name of the block.
                m_gpMainMapping.Text = m_kfbMain.GetQualifiedName(nProject, gdAppObj);
                m_mappingMain.Init(obj.MetaObject.ProjectHandle, obj.MetaObject.ParentObjectGuid, GetMainKinematics, m_kfbMain.AxisNames);

                // The tool editor's control is detached here and only added back by the tool
                // branches below.
                m_egbToolKinematics.Controls.Remove(KinConfigTool.Control);

                // For position kinematics the tool pane is shown even without a tool block, so one
                // can be chosen, unless the main editor asks to hide it through
                // IHideToolKinematics.
                if (m_kfbMain.IsPositionKinematics())
                {
                    m_egbToolKinematics.Visible = true;
                    if (ShouldHideToolKinematics(KinConfigMain))
                    {
                        m_egbToolKinematics.Visible = false; // required when updating existing devices
                    }
                }

                // once we have Main kinematics, we check whether we need Tool Kinematics and create the KFB for it
                if (m_kfbMain.IsPositionKinematics() && m_kfbTool != null)
                {
                    // From here a tool block exists, so its editor and mapping are built.
                    m_egbToolKinematics.Visible = true;

                    // Only main editors implementing IHideToolKinematics lead to a factory search
                    // for the tool editor; any other main editor gets the default configurator for
                    // the tool in the else branch.
                    if (KinConfigMain != null && KinConfigMain is IHideToolKinematics)
                    {
                        if (ShouldHideToolKinematics(KinConfigMain))
                        {
                            // Dropping the tool block hides the tool pane and its mapping even
                            // though the object still stores tool kinematics.
                            m_kfbTool = null;
                            m_egbToolKinematics.Visible = false; // required when updating existing devices
                            m_gpToolMapping.Visible = false;
                        }
                        else
                        {
                            // Same factory search as for the main editor, using the tool block's
                            // library and true as the last argument.
                            IProject toolLib = LibH.GetProjectBySignature(m_kfbTool.Signature);
                            libName = LibH.GetLibTitle(toolLib);
                            libVendor = LibH.GetLibCompany(toolLib);

                            // bFactoryFound records that a matching factory returned an
                            // editor.
                            bool bFactoryFound = false;
                            foreach (var factory in KinematicsConfigurationEditorFactoryHelper.Instance.Factories)
                            {
                                if (factory.Matches(libName, libVendor, m_kfbTool.Signature , true))
                                {
                                    var toolEditor = factory.Create(this, libName, libVendor, m_kfbTool.Signature, true);
                                    if (toolEditor != null)
                                    {
                                        KinConfigTool = toolEditor;
                                        bFactoryFound = true;
                                        break;
                                    }
                                }
                            }
                            m_gpToolMapping.Visible = true;
                            m_gpToolMapping.Text = m_kfbTool.GetQualifiedName(nProject, gdAppObj);
                            m_mappingTool.Init(obj.MetaObject.ProjectHandle, obj.MetaObject.ParentObjectGuid, GetToolKinematics, m_kfbTool.AxisNames);

                            // A factory editor is added to the tool pane and loads itself.
                            if(bFactoryFound)
                            {
                                m_egbToolKinematics.Controls.Add(KinConfigTool.Control);
                                KinConfigTool.Reload();
                            }                            
                            else
                            {
                                // Without a matching factory, setting null removes the previous
                                // tool control and the next read builds a default
                                // KinematicConfigurator inside the tool pane, which is then
                                // initialized with the tool block.
                                KinConfigTool = null;
                                m_egbToolKinematics.Controls.Add(KinConfigTool.Control);
                                ((KinematicConfigurator)KinConfigTool).Init(m_kfbTool, GetToolKinematics);
                            }                                
                        }
                    }
                    else
                    {
                        // Setting null and reading again gives a new default tool editor whose
                        // control the getter adds to the tool pane.
                        KinConfigTool = null;
                        ((KinematicConfigurator)KinConfigTool).Init(m_kfbTool, GetToolKinematics);
                        m_gpToolMapping.Visible = true;
                        m_gpToolMapping.Text = m_kfbTool.GetQualifiedName(nProject, gdAppObj);
                        m_mappingTool.Init(obj.MetaObject.ProjectHandle, obj.MetaObject.ParentObjectGuid, GetToolKinematics, m_kfbTool.AxisNames);
                    }
                }
                else
                {
                    // Without a tool block the tool mapping group stays hidden, leaving only the
                    // main mapping.
                    m_gpToolMapping.Visible = false;
                }

                // this has to be at the end of Init
                m_bHasToolKinematics = m_egbToolKinematics.Visible;
            }
        }

        /// <summary>
        /// True only when the editor implements IHideToolKinematics and its flag is set.
        /// </summary>
        private bool ShouldHideToolKinematics(IKinematicsConfigurationEditor editor)
        {
            return editor is IHideToolKinematics && ((editor as IHideToolKinematics).HideToolKinematics);
        }

        /// <summary>
        /// A missing block yields an empty list so callers can join both axis lists without null
        /// checks.
        /// </summary>
        private static IList<string> GetAxisNames(KinematicFB kfb)
        {
            if (kfb != null)
            {
                return kfb.AxisNames;
            }
            else
            {
                IList<string> iList = new List<string>();
                return iList;
            }
        }

        /// <summary>
        /// Each pane's client height becomes its content height plus 24: an online control of 138
        /// pixels gives a pane of 162. The layout height is the sum of the five panes, where a
        /// collapsed pane, the online pane while offline, or a hidden tool pane counts only 24.
        /// </summary>
        private void UpdateSizeAndVisibility(IAxisGroupObject obj)
        {
            const int iGap = 24; // distance between control and client width (there should be no visible scroll bar)

            // ONLINE ---------------------------------------------------------------
            int iOnlineHeight = m_online.Height;
            if (iOnlineHeight + iGap != m_egbOnline.ClientSize.Height) // control must be self-sizeable
                m_egbOnline.ClientSize = new Size(m_egbOnline.ClientSize.Width, iOnlineHeight + iGap);

            // MAIN KINEMATICS ------------------------------------------------------
            UpdateSizeOfKinematics(obj.MainKinematics, m_btSelectMainKinematics, m_btChangeMainKinematics, KinConfigMain, m_egbMainKinematics);

            // TOOL KINEMATICS ------------------------------------------------------
            UpdateSizeOfKinematics(obj.ToolKinematics, m_btSelectToolKinematics, m_btChangeToolKinematics, KinConfigTool, m_egbToolKinematics);

            // AXIS MAPPING ---------------------------------------------------------
            int iMappingHeight = m_mappingLayout.Height;
            if (iMappingHeight + iGap != m_egbAxisMapping.ClientSize.Height) // control must be self-sizeable
                m_egbAxisMapping.ClientSize = new Size(m_egbAxisMapping.ClientSize.Width, iMappingHeight + iGap);

            // PLANNING TASK-------------------------------------------------------
            int iTaskConfigHeight = m_taskConfig.Height;
            if (iTaskConfigHeight + iGap != m_egbTasks.ClientSize.Height) // control must be self-sizeable
                m_egbTasks.ClientSize = new Size(m_egbTasks.ClientSize.Width, iTaskConfigHeight + iGap);

            // TOTAL ----------------------------------------------------------------
            int iTotalHeight = (m_egbOnline.Collapsed || !m_bIsOnline ? iGap : m_egbOnline.ClientSize.Height) +
                               (m_egbMainKinematics.Collapsed ? iGap : m_egbMainKinematics.ClientSize.Height) +
                               (m_egbToolKinematics.Collapsed || !m_bHasToolKinematics ? iGap : m_egbToolKinematics.ClientSize.Height) +
                               (m_egbAxisMapping.Collapsed ? iGap : m_egbAxisMapping.ClientSize.Height) +
                               (m_egbTasks.Collapsed ? iGap : m_egbTasks.ClientSize.Height);

            if (iTotalHeight != m_layout.ClientSize.Height) // control must be self-sizeable
                m_layout.ClientSize = new Size(m_layout.ClientSize.Width, iTotalHeight);
        }

        /// <summary>
        /// A collapsed pane is left untouched, so its buttons and editor visibility are only
        /// updated once it expands. With kinematics configured the editor fills the pane width and
        /// sets the height; without, the editor is hidden and the Select button sets it, so a
        /// button of height h gives a pane of h + 24.
        /// </summary>
        private static void UpdateSizeOfKinematics(IKinematicsConfig kin, Button btSelect, Button btChange, IKinematicsConfigurationEditor kinConfig, ExpandableGroupBox egb)
        {
            if (egb.Collapsed)
            {                
                return;
            }
            
            const int iGap = 24; // distance between control and client width (there should be no visible scroll bar)
            btChange.Visible = kin != null; // "Chnage" button in groupbox is visible if there exists a kinematics
            btSelect.Visible = kin == null; // "Select" button in groupbox is visible if there doesn't exist a kinematics

            int iKinematicsHeight; // compute the height of left control

            if (kin != null) // pane for configuring kinematics
            {
                // kinConfig must not be null here; callers pass the KinConfigMain and
                // KinConfigTool getters, which never return null.
                kinConfig.Control.Visible = true;
                kinConfig.Control.Width = egb.ClientSize.Width;  // X == 0: left border and left side of control matches; Width: maximum extend
                iKinematicsHeight = kinConfig.Control.Height;
            }
            else // pane for empty configuring of kinematics
            {
                if (kinConfig != null)
                    kinConfig.Control.Visible = false;
                iKinematicsHeight = btSelect.Height;
            }

            if (iKinematicsHeight + iGap != egb.ClientSize.Height) // control must be self-sizeable
                egb.ClientSize = new Size(egb.ClientSize.Width, iKinematicsHeight + iGap);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Skipped while unbound, where GetAxisGroupObject yields no object to size from.
            if (m_gdObject != Guid.Empty)
            {
                UpdateSizeAndVisibility(GetAxisGroupObject(false));
            }
        }

        /// <summary>
        /// Both sub-editors save first, then the meta object is written only if it is a modifiable
        /// copy. Dropping the cache afterwards makes the next access read the stored object again.
        /// </summary>
        public void Save(bool bCommit)
        {
            KinConfigMain.Save(bCommit);
            KinConfigTool.Save(bCommit);
            if (m_metaObject != null && m_metaObject.IsToModify)
            {
                APEnvironment.ObjectMgr.SetObject(m_metaObject, bCommit, Editor);
                m_metaObject = null;
            }
        }

        /// <summary>
        /// Fetches and caches a read copy on first use; returns null while no project is bound.
        /// </summary>
        public IMetaObject GetObjectToRead()
        {
            if (m_metaObject == null && m_nProj != -1)
                m_metaObject = APEnvironment.ObjectMgr.GetObjectToRead(m_nProj, m_gdObject);
            return m_metaObject;
        }

        /// <summary>
        /// Replaces a cached read copy with a modifiable one. Any exception yields null, which
        /// callers treat as the object not being editable, as the planning task handler does.
        /// </summary>
        public IMetaObject GetObjectToModify()
        {
            try
            {
                if (m_metaObject == null || !APEnvironment.ObjectMgr.IsObjectToModify(m_metaObject))
                    m_metaObject = APEnvironment.ObjectMgr.GetObjectToModify(m_nProj, m_gdObject);
                return m_metaObject;
            }
            catch
            {
                return null;
            }
        }

        public IEditor Editor
        {
            get { return this; }
        }

        #endregion

        #region IEditorBasedFindReplace Members

        /// <summary>
        /// Accepts only the category and message pair built by MarkMsg; any other tag is ignored.
        /// The position is decoded into a part and the mark goes to the sub-editor owning that
        /// part; undecodable positions and the root part mark nothing.
        /// </summary>
        public void Mark(long nPosition, int nLength, object tag)
        {
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            
            #region get
            if (!(tag is Pair<Guid, IMessage>))
                return;
            Pair<Guid, IMessage> pair = (Pair<Guid, IMessage>)tag;
            #endregion
            #region position
            IAxisGroupPosition position = helper.FromPosition(nPosition);
            if (position == null)
                return;
            #endregion
            switch (position.Part)
            {                        
                case AxisGroupPositionPart.Main:
                    #region PerHandle
                    KinConfigMain.Mark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.Tool:
                    #region PerHandle
                    KinConfigTool.Mark(position, nLength, pair.first, pair.second);
                    break;
                    #endregion
                case AxisGroupPositionPart.MainMapping:
                    #region PerHandle
                    m_mappingMain.Mark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.ToolMapping:
                    #region PerHandle
                    m_mappingTool.Mark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.Tasks:
                    #region PerHandle
                    m_taskConfig.Mark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Mirror of Mark: the same tag check and part routing, removing the mark instead of adding
        /// it.
        /// </summary>
        public void Unmark(long nPosition, int nLength, object tag)
        {
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            
            #region get
            if (!(tag is Pair<Guid, IMessage>))
                return;
            Pair<Guid, IMessage> pair = (Pair<Guid, IMessage>)tag;
            #endregion
            #region position
            IAxisGroupPosition position = helper.FromPosition(nPosition);
            if (position == null)
                return;
            #endregion
            switch (position.Part)
            {                        
                case AxisGroupPositionPart.Main:
                    #region PerHandle
                    KinConfigMain.Unmark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.Tool:
                    #region PerHandle
                    KinConfigTool.Unmark(position, nLength, pair.first, pair.second);
                    break;
                    #endregion
                case AxisGroupPositionPart.MainMapping:
                    #region PerHandle
                    m_mappingMain.Unmark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.ToolMapping:
                    #region PerHandle
                    m_mappingTool.Unmark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
                case AxisGroupPositionPart.Tasks:
                    #region PerHandle
                    m_taskConfig.Unmark(position, nLength, pair.first, pair.second);
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// The tag here is a bare category guid, as OnMessagesCleared passes it; every sub-editor
        /// drops all marks of that category regardless of position.
        /// </summary>
        public void UnmarkAll(object tag)
        {
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            
            #region get
            if (!(tag is Guid))
                return;
            Guid gdCategory = (Guid)tag;            
            #endregion
            #region PerHandle
            KinConfigMain.UnmarkAll(gdCategory);
            KinConfigTool.UnmarkAll(gdCategory);
            m_mappingMain.UnmarkAll(gdCategory);
            m_mappingTool.UnmarkAll(gdCategory);
            m_taskConfig.UnmarkAll(gdCategory);
            #endregion
        }

        public void Select(long nPosition, int nLength)
        {
            // error msgs comes before the editor is displayed and gets lost without storing the positions
            if (!Enabled)
            {
                // The request is replayed by AxisGroupEditor_EnabledChanged once the editor is
                // enabled.
                m_lStoredSelection = nPosition;
                m_iStoredSelectionLength = nLength;
                return;
            }

            // select position
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            IAxisGroupPosition position = helper.FromPosition(nPosition);
            if (position == null)
                return;

            // The main pane is the scroll target for the root part or when no case applies; each
            // sub-editor may report a more precise control.
            Control controlToCenter = m_egbMainKinematics;
            switch (position.Part)
            {
                case AxisGroupPositionPart.Main:
                    {
                        // The owning pane is expanded before selecting so the selected control can
                        // be seen and scrolled to.
                        if (m_egbMainKinematics.Collapsed)
                            m_egbMainKinematics.Collapsed = false;
                        KinConfigMain.Select(position, nLength, out controlToCenter);
                        break;
                    }
                case AxisGroupPositionPart.Tool:
                    {
                        if (m_egbToolKinematics.Collapsed)
                            m_egbToolKinematics.Collapsed = false;
                        KinConfigTool.Select(position, nLength, out controlToCenter); break;
                    }
                // Both mapping parts live in one pane and differ only in which mapping editor
                // takes the selection.
                case AxisGroupPositionPart.MainMapping:
                case AxisGroupPositionPart.ToolMapping:
                    {
                        if (m_egbAxisMapping.Collapsed)
                            m_egbAxisMapping.Collapsed = false;
                        if (position.Part == AxisGroupPositionPart.MainMapping)
                            m_mappingMain.Select(position, nLength, out controlToCenter);
                        else
                            m_mappingTool.Select(position, nLength, out controlToCenter);
                        break;
                    }
                case AxisGroupPositionPart.Tasks:
                    {
                        if(m_egbTasks.Collapsed)
                            m_egbTasks.Collapsed = false;
                        m_taskConfig.Select(position, nLength, out controlToCenter); break;
                    }
                case AxisGroupPositionPart.Root:
                    {
                        break;
                    }
            }

            m_panel.ScrollControlIntoView(controlToCenter);
        }

        /// <summary>
        /// A pending stored selection wins, so a selection not yet applied survives Save and Reload
        /// in OnLibrarySetChanged.
        /// </summary>
        public void GetSelection(out long nPosition, out int nLength)
        {
            if (m_lStoredSelection != -1)
            {
                nPosition = m_lStoredSelection;
                nLength = m_iStoredSelectionLength;
                return;
            }

            IAxisGroupPosition pos = null;
            nLength = 0;
            // The part is chosen by which sub-editor contains the focused control, checked in pane
            // order; focus elsewhere yields the root position 0, 0.
            Control ctrl = this.ActiveControl;

            if (H.ContainsControl(m_egbMainKinematics, ctrl))
            {
                pos = KinConfigMain.GetSelection(AxisGroupPositionPart.Main, out nLength);
            }
            else if (H.ContainsControl(m_egbToolKinematics, ctrl))
            {
                pos = KinConfigTool.GetSelection(AxisGroupPositionPart.Tool, out nLength);
            }
            else if (H.ContainsControl(m_mappingMain, ctrl))
            {
                pos = m_mappingMain.GetSelection(AxisGroupPositionPart.MainMapping, out nLength);
            }
            else if(H.ContainsControl(m_mappingTool, ctrl))
            {
                pos = m_mappingTool.GetSelection(AxisGroupPositionPart.ToolMapping, out nLength);
            }
            else if (H.ContainsControl(m_taskConfig, ctrl))
            {
                pos = m_taskConfig.GetSelection(out nLength);
            }
            else
            {
                // use root position
                pos = APEnvironment.CreateAxisGroupPositionHelper().Create(AxisGroupPositionPart.Root, 0, 0);
            }

            // A sub-editor that reports no position makes the result -1.
            nPosition = pos == null ? -1 : pos.PositionRegular;
        }

        private void AxisGroupEditor_EnabledChanged(object sender, EventArgs e)
        {
            // Applies the stored selection once, then resets the storage so later enables do not
            // repeat it.
            if (Enabled && m_lStoredSelection != -1)
            {
                Select(m_lStoredSelection, m_iStoredSelectionLength);
                // reset storage
                m_lStoredSelection = -1;
                m_iStoredSelectionLength = 0;
            }
        }

        /// <summary>
        /// Both positions are decoded and the helper defines the order; how undecodable positions
        /// compare is left to the helper.
        /// </summary>
        public int ComparePositions(long nPosition1, long nPosition2)
        {
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            IAxisGroupPosition pos1 = helper.FromPosition(nPosition1);
            IAxisGroupPosition pos2 = helper.FromPosition(nPosition2);
            return helper.Compare(pos1, pos2);
        }

        #region Command Handling

        /// <summary>
        /// No standard commands are supported, so ExecuteStandardCommand is never reached with work
        /// to do.
        /// </summary>
        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return false;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        { }
        #endregion

        #endregion

        #region IEditor Members

        public Control Control
        {
            get { return this; }
        }

        #endregion

        #region IEditorView Members

        public Control[] Panes
        {
            get { return new Control[] { this }; }
        }

        /// <summary>
        /// Caption shows the object's short name, Description the full name from the object
        /// manager.
        /// </summary>
        public string Caption
        {
            get { return OH.GetStub(m_nProj, m_gdObject).Name; }
        }

        public string Description
        {
            get {
                return APEnvironment.ObjectMgr.GetFullName(m_nProj, m_gdObject);
            }
        }

        public Icon SmallIcon
        {
            get { return IH.LoadIcon("AxisGroupObject.ico"); }
        }

        public Icon LargeIcon
        {
            get { return SmallIcon; }
        }

        public DockingPosition DefaultDockingPosition
        {
            get { return DockingPosition.Document; }
        }

        public DockingPosition PossibleDockingPositions
        {
            get { return DockingPosition.Document; }
        }

        /// <summary>
        /// Routes the replacement to the sub-editor owning the part; undecodable positions, the
        /// root part and unknown parts report false.
        /// </summary>
        public bool UndoableReplace(long nPosition, int nLength, string stReplacement)
        {
            IAxisGroupPositionHelper helper = APEnvironment.CreateAxisGroupPositionHelper();
            IAxisGroupPosition pos = helper.FromPosition(nPosition);
            if (pos == null)
                return false;
            switch (pos.Part)
            {
                case AxisGroupPositionPart.Root:
                    return false;
                // ################################################################################################
                case AxisGroupPositionPart.Main:
                    return KinConfigMain.UndoableReplace(helper, pos, nLength, stReplacement);
                // ################################################################################################
                case AxisGroupPositionPart.Tool:
                    return KinConfigTool.UndoableReplace(helper, pos, nLength, stReplacement);
                // ################################################################################################
                case AxisGroupPositionPart.MainMapping:
                    return m_mappingMain.UndoableReplace(helper, pos, nLength, stReplacement);
                // ################################################################################################
                case AxisGroupPositionPart.ToolMapping:
                    return m_mappingTool.UndoableReplace(helper, pos, nLength, stReplacement);
                // ################################################################################################
                case AxisGroupPositionPart.Tasks:
                    return m_taskConfig.UndoableReplace(helper, pos, nLength, stReplacement);
                // ################################################################################################
            }
            return false;
        }

        #endregion

        #region Print Support

        /// <summary>
        /// Returns null while unbound; otherwise prints the current read copy of the object with
        /// the editor's font.
        /// </summary>
        public IPrintPainterEx CreatePrintPainter(long nPosition, int nLength)
        {
            if (m_gdObject == Guid.Empty)
                return null;

            return new AxisGroupPrintPainter((IAxisGroupObject2)GetAxisGroupObject(false), this.Control.Font);
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Also wired to the Change button of the main pane. Requires a complete pre-compile, lists
        /// every kinematics block of the application and, on OK, stores the choice in a modifiable
        /// copy; if the object cannot be opened for modification nothing changes.
        /// </summary>
        private void m_btSelectMainKinematics_Click(object sender, EventArgs e)
        {
            IKinematicFBUtils2 utils = APEnvironment.CreateKinematicFBUtils();
            if (!utils.EnforcePrecompileComplete())
                return;

            IMetaObject metaObject = GetObjectToRead();
            int nProj = metaObject.ProjectHandle;
            Guid gdAppObject = metaObject.ParentObjectGuid;

            var lkp = ScanLanguageModel.LookupAllKinematics(nProj, gdAppObject, utils);
            
            using (KinematicsSelector dlg = new KinematicsSelector())
            {
                dlg.Init(nProj, gdAppObject, lkp);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    IAxisGroupObject2 obj = (IAxisGroupObject2)GetAxisGroupObject(true);
                    if (obj != null)
                    {
                        // The dialog may return no block, which clears the main kinematics.
                        m_kfbMain = dlg.KinematicFunctionBlock;
                        IKinematicsConfig kfb = m_kfbMain != null ? CreateKinematics(obj, m_kfbMain) : null;
                        obj.MainKinematics = kfb;
                        // wenn Main nicht position. kinematik ist, muess auch tool gelöscht werden
                        if(kfb != null && !m_kfbMain.IsPositionKinematics())
                        {
                            obj.ToolKinematics = null;
                            m_kfbTool = null;
                            KinConfigTool = null;
                        }

                        // Focus moves to the main pane before Init rebuilds the panes and
                        // UpdateSizeAndVisibility resizes them.
                        m_egbMainKinematics.Focus();
                        Init(obj);
                        UpdateSizeAndVisibility(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Also wired to the Change button of the tool pane; like the main handler but only tool
        /// kinematics blocks are offered, and no block clears the tool kinematics.
        /// </summary>
        private void m_btSelectToolKinematics_Click(object sender, EventArgs e)
        {
            IKinematicFBUtils2 utils = APEnvironment.CreateKinematicFBUtils();
            if (!utils.EnforcePrecompileComplete())
                return;

            IMetaObject metaObject = GetObjectToRead();
            int nProj = metaObject.ProjectHandle;
            Guid gdAppObject = metaObject.ParentObjectGuid;

            var lkp = ScanLanguageModel.LookupToolKinematics(nProj, gdAppObject, utils);
            using (KinematicsSelector dlg = new KinematicsSelector())
            {
                dlg.Init(nProj, gdAppObject, lkp);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    IAxisGroupObject2 obj = (IAxisGroupObject2)GetAxisGroupObject(true);
                    if (obj != null)
                    {
                        m_kfbTool = dlg.KinematicFunctionBlock;
                        IKinematicsConfig kfb = m_kfbTool != null ? CreateKinematics(obj, m_kfbTool) : null;
                        obj.ToolKinematics = kfb;

                        m_egbToolKinematics.Focus();
                        Init(obj);
                        UpdateSizeAndVisibility(obj);
                    }
                }
            }
        }

        /// <summary>
        /// Accessor handed to the main configurator and mapping editor; null when the object cannot
        /// be read or modified as requested.
        /// </summary>
        private IKinematicsConfig GetMainKinematics(bool bToModify)
        {
            IAxisGroupObject obj = GetAxisGroupObject(bToModify);
            if (obj == null)
            {
                return null;
            }
            return obj.MainKinematics;
        }

        /// <summary>
        /// Tool counterpart of GetMainKinematics, handed to the tool configurator and mapping
        /// editor.
        /// </summary>
        private IKinematicsConfig GetToolKinematics(bool bToModify)
        {
            IAxisGroupObject obj = GetAxisGroupObject(bToModify);
            if (obj == null)
            {
                return null;
            }
            return obj.ToolKinematics;
        }

        /// <summary>
        /// Reads or opens for modification depending on the flag; null when the meta object is
        /// unavailable.
        /// </summary>
        public IAxisGroupObject GetAxisGroupObject(bool bToModify)
        {
            IMetaObject meta = bToModify ? GetObjectToModify() : GetObjectToRead();
            if (meta == null)
            {
                return null;
            }
            return (IAxisGroupObject2)meta.Object;
        }

        /// <summary>
        /// Builds a fresh configuration for the block: one parameter value per block input,
        /// numbered from 0 in input order with the input's initial value, and one empty mapping
        /// entry per axis. A block with 3 inputs and 2 axes gives positions 0, 1, 2 and mapping
        /// entries "" and "".
        /// </summary>
        private static IKinematicsConfig CreateKinematics(IAxisGroupObject ag, KinematicFB kfb)
        {
            int nProject = ag.MetaObject.ProjectHandle;
            Guid gdAppObj = ag.MetaObject.ParentObjectGuid;

            IKinematicsConfig kin = ag.CreateKinematicsConfig(kfb.GetQualifiedName(nProject, gdAppObj));
            uint position = 0;
            foreach (KinematicFBInput input in kfb.inputs)
            {
                IParameterValue val = kin.CreateParameterValue(input.Variable.OrgName, position, input.InitialValue);
                kin.ParameterValues.Add(val);
                ++position;
            }
            int axisCount = kfb.AxisNames.Count;
            for (int i = 0; i < axisCount; ++i)
            {
                kin.AxisMapping.Add("");
            }
            return kin;
        }

        private void m_egbMainKinematics_AfterExpand(object sender, EventArgs e)
        {
            // The main editor resizes itself first so UpdateSizeAndVisibility reads its current
            // height.
            KinConfigMain.DoResize();
            if (m_gdObject != Guid.Empty)
            {
                UpdateSizeAndVisibility(GetAxisGroupObject(false));
            }
        }

        private void m_egbToolKinematics_AfterExpand(object sender, EventArgs e)
        {
            KinConfigTool.DoResize();
            if (m_gdObject != Guid.Empty)
            {
                UpdateSizeAndVisibility(GetAxisGroupObject(false));
            }
        }

        /// <summary>
        /// Shared by every pane's expand or collapse event except the two kinematics expand events,
        /// which resize their editor first.
        /// </summary>
        private void m_egb_UpdateHeight(object sender, EventArgs e)
        {
            if (m_gdObject != Guid.Empty)
            {
                UpdateSizeAndVisibility(GetAxisGroupObject(false));
            }
        }

        /// <summary>
        /// The bus task name is derived from the object, so it is recomputed on each configuration
        /// change. With the pre-compile check on, each change is committed at once.
        /// </summary>
        private void OnConfigChanged(object sender, EventArgs e)
        {
            IAxisGroupObject obj = GetAxisGroupObject(false);
            m_taskConfig.SetBusTaskName(OH.DetermineBusTaskName(obj));
            if(SmartCodingOptions.EnablePreCompileCheck)
            {
                Save(true);
            }
        }

        /// <summary>
        /// Replaces the object's tasks with a new tasks object for the chosen planning task. If the
        /// object cannot be opened for modification, the control is reset to the stored planning
        /// task name.
        /// </summary>
        private void m_taskConfig_PlanningTaskChanged(object sender, EventArgs e)
        {
            IAxisGroupObject2 obj = (IAxisGroupObject2)GetAxisGroupObject(true);
            TaskConfig earg = (TaskConfig)sender;
            if (obj != null)
            {
                obj.Tasks = obj.CreateTasksObject(earg.PlanningTaskName);
            }
            else
            {
                IAxisGroupObject2 obj2 = (IAxisGroupObject2)GetAxisGroupObject(false);
                earg.SetPlanningTaskName(obj2.Tasks.PlanningTaskName);
            }
        }

        #endregion

        /// <summary>
        /// Category id that message events and OnLoad compare against; only messages in this
        /// category are marked.
        /// </summary>
        static readonly Guid GUID_PRECOMPILEMESSAGECATEGORY = new Guid("{217bc73e-759b-4a3c-bfa1-991c938a6541}");
    }
}
