/*
 * Enforces where project objects may be added, removed, renamed, copied, pasted or dropped, and
 * reacts to project lifecycle events in the host IDE. The constructor only waits for every system
 * instance to exist. That handler then subscribes to project loading, load-finished, saved and
 * closing events, to library loading and to primary-project switches, and it calls AppendEvents.
 * The object-manager, structured-view and command handlers are detached while a project loads and
 * reattached once it has loaded. Shared flags let the version check run only after both the
 * project and its libraries have loaded, and let running commands bypass the rename rule and the
 * version dialog.
 */
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

using Lorvolin.GMProgrammer.GMObjectManagement.ProjectFileConversion;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;

using _3S.ElreVia.LibManObject;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.TabularDeclarationEditor;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.ToolBox;
using _3S.ElreVia.TraceObject;
using _3S.ElreVia.VersionCompatibilityManager;
using _3S.ElreVia.VisualEditor;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    [TypeGuid("{6D65CB07-9556-4451-8111-359CA24A66CB}")]
    [SystemInterface("GMCExtendObjectManager")]
    public partial class GMExtendObjectManager
    {
        /// <summary>
        /// Set by OnCommandExecuting for the unit-manage command and three GUID-identified
        /// commands, and cleared by OnCommandExecuted for the same four. While it is true,
        /// ObjectMgr_ObjectRenameing returns early, so renames made inside those commands are never
        /// cancelled.
        /// </summary>
        private bool objectRenameCheck = false;
        /// <summary>
        /// True only between the executing and executed events of the File New command.
        /// CheckVersioning reads it and skips the compatibility dialog while it is set.
        /// </summary>
        private bool versionNoUpdates = false;
        /// <summary>
        /// Set by OnAfterLoadingAllLibraries and paired with bProjectLoaded.
        /// ObjectMgr_ProjectClosing and CheckVersioning clear both flags, so each load needs both
        /// events again before the check can run.
        /// </summary>
        private bool bLibrariesLoaded = false;
        private bool bProjectLoaded = false;
        /// <summary>
        /// One timer is reused by every matching visual-editor view. Each such opening sets a 250
        /// ms interval, resets Tag to 0, adds CustomTagToolBox to Tick and enables the timer.
        /// </summary>
        private Timer timer = new Timer();

        /// <summary>
        /// Subscribes to a single event only. Every other hookup waits for
        /// AllSystemInstancesCreated, because those handlers dereference SystemInstances.ObjectMgr,
        /// the engine and the library loader.
        /// </summary>
        public GMExtendObjectManager()
        {
            ComponentManager.Singleton.AllSystemInstancesCreated += ComponentManager_AllSystemInstancesCreated;
        }

        /// <summary>
        /// Attaches the object and view handlers through AppendEvents, then subscribes to the
        /// lifecycle events. These stay attached for the component's lifetime, unlike the handlers
        /// that RemoveEvents detaches.
        /// </summary>
        private void ComponentManager_AllSystemInstancesCreated(object sender, EventArgs e)
        {
            AppendEvents();
            SystemInstances.ObjectMgr.ProjectLoading += ObjectMgr_ProjectLoading;
            SystemInstances.ObjectMgr.ProjectLoaded += ObjectMgr_ProjectLoaded;
            SystemInstances.ObjectMgr.ProjectSaved += ObjectMgr_ProjectSaved;
            SystemInstances.ObjectMgr.ProjectClosing += ObjectMgr_ProjectClosing;

            SystemInstances.Engine.UIReady += OnUIReady;

            SystemInstances.Engine.Projects.PrimaryProjectSwitched += PrimaryProjectSwitched;

            // The loader is fetched as ILibraryLoader16 and then cast to ILibraryLoader5 to reach
            // AfterLoadingAllLibraries. The direct cast throws InvalidCastException if the
            // instance lacks that interface.
            ILibraryLoader16 libraryLoader = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<ILibraryLoader16>();
            ((ILibraryLoader5)libraryLoader).AfterLoadingAllLibraries += OnAfterLoadingAllLibraries;

            // An `as` cast followed by an unguarded dereference, so the object manager must
            // implement IObjectManager6 or a NullReferenceException follows.
            IObjectManager6 ObjMgr6 = SystemInstances.ObjectMgr as IObjectManager6;
            ObjMgr6.ProjectLoadFinished += OnProjectLoadFinished;
        }

        private void ObjectMgr_ProjectClosing(object sender, ProjectClosingEventArgs e)
        {
            // Only the primary project's closing resets the load flags. Closing events for any
            // other project handle are ignored.
            if (null == SystemInstances.Engine.Projects.PrimaryProject || SystemInstances.Engine.Projects.PrimaryProject.Handle != e.ProjectHandle)
                return;

            bProjectLoaded = false;
            bLibrariesLoaded = false;
        }
        /// <summary>
        /// Marks the project as loaded and runs the version check only if the libraries have
        /// already finished. For example, if libraries load first, OnAfterLoadingAllLibraries
        /// returns because bProjectLoaded is false. This handler then finds both flags true and
        /// calls CheckVersioning.
        /// </summary>
        private void OnProjectLoadFinished(object sender, ProjectLoadFinishedEventArgs e)
        {
            // Load-finished events for projects that are not the primary project leave the flag
            // untouched.
            if (null == SystemInstances.Engine.Projects.PrimaryProject || SystemInstances.Engine.Projects.PrimaryProject.Handle != e.ProjectHandle)
                return;

            bProjectLoaded = true;

            if (!bLibrariesLoaded || !bProjectLoaded)
                return;

            CheckVersioning(e.ProjectHandle);
        }
        /// <summary>
        /// Mirrors OnProjectLoadFinished for the libraries side, so whichever event arrives second
        /// triggers CheckVersioning. Unlike that handler, it applies no primary-project filter.
        /// </summary>
        private void OnAfterLoadingAllLibraries(object sender, LoadLibrariesEventArgs e)
        {
            bLibrariesLoaded = true;

            if (!bLibrariesLoaded || !bProjectLoaded)
                return;

            CheckVersioning(e.ProjectHandle);

        }
        /// <summary>
        /// Clears both load flags before anything else, so the next check waits for a fresh pair of
        /// events.
        /// </summary>
        private void CheckVersioning(int projectHandle)
        {
            bProjectLoaded = false;
            bLibrariesLoaded = false;

            GMVersionCompatibilityForm versionCompatibilityView = new GMVersionCompatibilityForm();
            // Short-circuit order matters. Initialize runs only when File New is not in progress
            // and the CheckForAllUpdatesOnLoad option is on. ProjectFileConvertConfirm runs only
            // when Initialize succeeds.
            if (!versionNoUpdates && GMOptionsHelper.CheckForAllUpdatesOnLoad && versionCompatibilityView.Initialize())
            {
                if (versionCompatibilityView.ProjectFileConvertConfirm())
                {
                    // Shown modally with the main frame form as owner, so the user must close it
                    // before the IDE continues.
                    DialogResult dialogResult = versionCompatibilityView.ShowDialog(SystemInstances.FrameForm);
                }
            }
        }
        /// <summary>
        /// Relabels column 5 of the tabular declaration editor in code-editor views. It reaches
        /// that editor through fixed child-control indices, so any change in the editor's control
        /// layout throws or lands on a different control. Visual editors that offer tag toolbox
        /// items instead start the shared timer.
        /// </summary>
        private void Frame_ViewOpening(object sender, ViewCancelEventArgs e)
        {
            // POU and method editors share one layout. The declaration toolbar sits four levels
            // down at child index 1 of the last level.
            if (e.View is IPOUEditor || e.View is _3S.ElreVia.MethodEditor.IMethodEditor)
            {
                // If the toolbar's first button is checked, the relabel is deferred until its
                // second button is clicked, through a one-shot TabelViewClick handler. Otherwise
                // the tabular editor is found by its control name and relabelled now.
                if (((ToolStripButton)((ToolStrip)e.View.Control.Controls[0].Controls[0].Controls[0].Controls[0].Controls[1]).Items[0]).Checked)
                {
                    ((ToolStripButton)((ToolStrip)e.View.Control.Controls[0].Controls[0].Controls[0].Controls[0].Controls[1]).Items[1]).Click += TabelViewClick;
                }
                else
                {
                    CustomTabularDeclarationEditor(e.View.Control.Controls[0].Controls[0].Controls[0].Controls[0].Controls[0].Controls["TabularDeclarationEditor"]);
                }
            }
            else if (e.View.ToString().Equals("_3S.CoDeSys.GVLEditor.GVLEditor"))
            {
                if (((ToolStripButton)((ToolStrip)e.View.Control.Controls[0].Controls[0].Controls[1]).Items[0]).Checked)
                {
                    ((ToolStripButton)((ToolStrip)e.View.Control.Controls[0].Controls[0].Controls[1]).Items[1]).Click += TabelViewClick;
                }
                else
                {
                    CustomTabularDeclarationEditor(e.View.Control.Controls[0].Controls[0].Controls[0].Controls["TabularDeclarationEditor"]);
                }
            }
            else
            {
                // The view must be an ICompoundVisualEditor whose inner VisualEditor implements
                // IHasTagToolBoxItems.
                if (e.View is ICompoundVisualEditor && ((ICompoundVisualEditor)e.View).VisualEditor is IHasTagToolBoxItems)
                {
                    // Each matching view adds another Tick subscription to the same timer object.
                    timer.Interval = 250;
                    timer.Tag = 0;
                    timer.Tick += CustomTagToolBox;
                    timer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// One-shot click handler added by Frame_ViewOpening. It reaches the declaration area
        /// through the toolbar's parent, relabels it, and then unsubscribes itself so later clicks
        /// do nothing. A sender that is not a ToolStripButton is ignored.
        /// </summary>
        private void TabelViewClick(object sender, EventArgs e)
        {
            ToolStripButton toolStripbutton = sender as ToolStripButton;
            if (toolStripbutton != null)
            {
                Control parent = toolStripbutton.GetCurrentParent().Parent;

                CustomTabularDeclarationEditor(parent.Controls[0].Controls["TabularDeclarationEditor"]);

                toolStripbutton.Click -= TabelViewClick;
            }
        }

        /// <summary>
        /// Sets the header text of column index 5 of the editor's TreeTableView to the
        /// POUEDITOR_INITIALIZATION resource. A null control, or one that is not an
        /// ITabularDeclarationEditor, leaves everything unchanged.
        /// </summary>
        private void CustomTabularDeclarationEditor(Control control)
        {
            if (control is ITabularDeclarationEditor)
            {
                // The table's location depends on whether the first inner container has children.
                // If it does, that container is the table; if not, the table is the first child of
                // the editor's second container.
                if (control.Controls[0].Controls[0].Controls.Count != 0)
                {
                    ((TreeTableView)control.Controls[0].Controls[0]).Columns[5].Text = Resources.POUEDITOR_INITIALIZATION;
                }
                else if (control.Controls[0].Controls[0].Controls.Count == 0)
                {
                    ((TreeTableView)control.Controls[1].Controls[0]).Columns[5].Text = Resources.POUEDITOR_INITIALIZATION;
                }
            }
        }

        /// <summary>
        /// Detaches the object and view handlers so that none of the append, remove, rename, modify
        /// or copy/paste rules fire while a project is being loaded.
        /// </summary>
        private void ObjectMgr_ProjectLoading(object sender, ProjectLoadingEventArgs e)
        {
            RemoveEvents();
        }

        /// <summary>
        /// Reattaches the handlers once loading ends. Because ProjectLoading has already removed
        /// them, this subscription does not stack a second copy on the object manager.
        /// </summary>
        private void ObjectMgr_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
        {
            AppendEvents();
        }

        private void ObjectMgr_ProjectSaved(object sender, ProjectSavedEventArgs e)
        {
            // update language model only when the project has been saved by the user
            if (e.StreamName.EndsWith("autosave") || SystemInstances.Engine == null || SystemInstances.Engine.Projects.PrimaryProject == null)
                return;

            // Refreshes the language model of the LAN object after a save that is not an autosave.
            GMCommonUtil.UpdateLanguageModel(SpecifiedObject.LANHandle);
        }

        /// <summary>
        /// Runs when the primary project changes. A null new project ends the handler before any
        /// work is done.
        /// </summary>
        private void PrimaryProjectSwitched(IProject oldProject, IProject newProject)
        {
            if (newProject == null)
                return;

            GMObjectsHelper.SetDeviceType();

            // The file name is lowercased before the extension test, so project files open the
            // device navigator and everything else opens the POUs navigator. PROJECTEXTENSION must
            // be lowercase to ever match.
            if (Path.GetFileName(newProject.Path).ToLower().EndsWith(GMProgrammerDefine.PROJECTEXTENSION))
            {
                SystemInstances.Engine.Frame.OpenView(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY, null);
            }
            else
            {
                SystemInstances.Engine.Frame.OpenView(GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY, null);
            }

            // The flag is set only when the host provides IVersionCompatibilityManager4.
            IVersionCompatibilityManager4 versionCompatibilityManager = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IVersionCompatibilityManager4>();
            if (versionCompatibilityManager != null)
            {
                // Turns off the host's own version-update check on every primary-project switch.
                versionCompatibilityManager.SetVersionUpdateFlags(VersionUpdateFlags.NoCheckVersionUpdate);
            }
        }


        /// <summary>
        /// Validates an object before the object manager adds it, then closes device navigator
        /// views whenever the primary project is a library file. The view closing happens whether
        /// or not the add was cancelled.
        /// </summary>
        private void ObjectMgr_ObjectAdding(object sender, ObjectAddingEventArgs e)
        {
            if (!CheckObjectCanAppend(e))
            {
                if (GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)) && GMObjectsHelper.EtherCatDeviceAddMessage != string.Empty)
                {
                    e.Cancel(new InvalidOperationException(GMObjectsHelper.EtherCatDeviceAddMessage));
                    GMObjectsHelper.EtherCatDeviceAddMessage = string.Empty;
                }

                e.Cancel(new InvalidOperationException(Resources.MSG_CAN_NOT_APPEND));
            }

            // With no primary project the handle is -1. In that case only a non-null lookup result
            // leads to views being closed.
            int handle = SystemInstances.Engine.Projects.PrimaryProject != null ? SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            IProject project = SystemInstances.Engine.Projects.GetProjectByHandle(handle);
            if (project != null && Path.GetFileName(project.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                // Every device navigator view is closed, since library projects use the POUs
                // navigator opened in PrimaryProjectSwitched.
                IView[] views = SystemInstances.Engine.Frame.GetViews(GMProgrammerGuidDefine.GUIDDEVICENAVIGATORFACTORY);
                foreach (IView view in views)
                {
                    SystemInstances.Engine.Frame.CloseView(view);
                }
            }

        }

        private void ObjectMgr_ObjectRemoving(object sender, ObjectCancelEventArgs e)
        {
            // CheckObjectCanRemove decides, and a refused removal is cancelled with the generic
            // MSG_CAN_NOT_REMOVE message.
            if (!CheckObjectCanRemove(e))
            {
                e.Cancel(new InvalidOperationException(Resources.MSG_CAN_NOT_REMOVE));
            }
        }
        private void ObjectMgr_ObjectRenameing(object sender, ObjectRenamingEventArgs e)
        {
            // Renames raised while one of the flagged commands is running pass without any check.
            if (objectRenameCheck)
                return;

            // If the object cannot be read, the rename is allowed.
            IMetaObject metaobject = SystemInstances.ObjectMgr.GetObjectToRead(e.ProjectHandle, e.ObjectGuid);
            if (metaobject == null)
                return;

            if (!GMCommonUtil.CheckCanReNameObject(metaobject))
            {
                e.Cancel(new InvalidOperationException(Resources.MSG_CAN_NOT_RENAME));
            }
        }

        /// <summary>
        /// Copies the Ethernet port settings from the default device object's parameters into the
        /// LAN port settings whenever that object is modified. All exceptions are swallowed, so a
        /// malformed parameter tree simply leaves the port settings unchanged.
        /// </summary>
        private void ObjectMgr_Modified(object sender, ObjectModifiedEventArgs e)
        {
            try
            {

                IMetaObject param_meta_obj = SystemInstances.ObjectMgr.GetObjectToRead(e.ProjectHandle, e.ObjectGuid);
                if (GMObjectsHelper.CheckDefaultObject(param_meta_obj, SpecifiedObject.DEVICEHANDLE))
                {
                    // Reads the parameter with the numbers 256 and 2300000001 from the device
                    // object. If that parameter is missing, no port is updated.
                    IParameter subParam = GMCommonUtil.GetParameter(param_meta_obj, 256, 2300000001);
                    if (subParam != null)
                    {
                        foreach (IDataElement eth in subParam.SubElements)
                        {
                            // Tries both ports for every sub-element. For i = 1 the port name is
                            // eth1 and the target is ETHPORT_1_PARA_ID. For i = 2 it is eth2 and
                            // ETHPORT_1_PARA_ID + 1, which is the enum member right after the
                            // first port's.
                            for (int i = 1; i <= 2; i++)
                            {
                                string portname = "eth" + i;
                                SpecifiedObject ethsp = SpecifiedObject.ETHPORT_1_PARA_ID + i - 1;
                                // Matches identifiers that embed the port name. For eth1 the group
                                // is NetworkSettings_t_eth1_NetworkSettings, and its items are
                                // eth1_NetworkSettings_t_eth1_IPAddress, …_SubnetMask and
                                // …_DefaultGateway.
                                if (eth.Identifier.Equals(string.Format("NetworkSettings_t_{0}_NetworkSettings", portname)))
                                {
                                    foreach (IDataElement item in eth.SubElements)
                                    {
                                        if (item.Identifier.Equals(string.Format("{0}_NetworkSettings_t_{1}_IPAddress", portname, portname)))
                                        {
                                            // Single quotes are removed from the value text before
                                            // it is stored. The last argument selects the field: 0
                                            // for the address, 1 for the subnet mask and 2 for the
                                            // default gateway.
                                            GMCommonUtil.LanPortNetworkSettings(ethsp, item.Value.ToString().Replace("'", string.Empty), 0);
                                        }
                                        else if (item.Identifier.Equals(string.Format("{0}_NetworkSettings_t_{1}_SubnetMask", portname, portname)))
                                        {
                                            GMCommonUtil.LanPortNetworkSettings(ethsp, item.Value.ToString().Replace("'", string.Empty), 1);
                                        }
                                        else if (item.Identifier.Equals(string.Format("{0}_NetworkSettings_t_{1}_DefaultGateway", portname, portname)))
                                        {
                                            GMCommonUtil.LanPortNetworkSettings(ethsp, item.Value.ToString().Replace("'", string.Empty), 2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Structured-view counterpart of ObjectMgr_ObjectAdding. Only folders and tasks are
        /// checked here; see the SVNodeAddingEventArgs overload of CheckObjectCanAppend.
        /// </summary>
        private void StructuredView_NodeAdding(object sender, SVNodeAddingEventArgs e)
        {
            if (!CheckObjectCanAppend(e))
            {
                e.Cancel(new InvalidOperationException(Resources.MSG_CAN_NOT_APPEND));
            }
        }

        /// <summary>
        /// Moves tasks that were added directly under the configuration node into a fixed task
        /// folder and expands that folder. The name-specific test comes first because the second
        /// condition is the same test without the name, so reversing the order would send the
        /// planning task to the event folder.
        /// </summary>
        private void StructuredView_NodeAddedAndFolderSet(object sender, SVNodeEventArgs e)
        {

            if (typeof(ITaskObject).IsAssignableFrom(e.Node.ObjectType) && GMStructuredViewHelper.IsParent(e.Node, SpecifiedObject.GUID_CONFIGURATION) && e.Node.Name.Equals("SoftMotion_PlanningTask"))
            {

                ISVNode parent = GMStructuredViewHelper.GetNode(SpecifiedObject.POWERTRAIN_TASK_NODE);
                // Position -1 is passed to MoveObject for the planning-task folder, and the
                // event-task move uses the same value.
                e.Node.MoveObject(parent, -1);

                GMCommonUtil.ExpandFolder(parent.ObjectGuid);
            }
            else if (typeof(ITaskObject).IsAssignableFrom(e.Node.ObjectType) && GMStructuredViewHelper.IsParent(e.Node, SpecifiedObject.GUID_CONFIGURATION))
            {
                ISVNode parent = GMStructuredViewHelper.GetNode(SpecifiedObject.EVENT_TASK_NODE);
                e.Node.MoveObject(parent, -1);

                GMCommonUtil.ExpandFolder(parent.ObjectGuid);
            }
        }

        /// <summary>
        /// Clears objectRenameCheck for the four commands that OnCommandExecuting flagged. After
        /// File New, it also resets the SoftMotion profile for a GM1P device.
        /// </summary>
        private void OnCommandExecuted(object sender, CommandExecutedEventArgs e)
        {
            if (e.CommandGuid == GMProgrammerGuidDefine.GUIDGMUNITMANAGECOMMAND)
                objectRenameCheck = false;

            if (e.CommandGuid.Equals(new Guid("799D1DF3-D0B9-4085-9E4A-4D450D5400BC")))
                objectRenameCheck = false;

            if (e.CommandGuid.Equals(new Guid("9eccaf22-3293-4165-943e-88c2c40b4a58")))
                objectRenameCheck = false;

            if (e.CommandGuid.Equals(new Guid("871b29a1-9e9f-47f9-a5ce-d56c40976743")))
                objectRenameCheck = false;

            // Applies only when File New has produced a primary project that contains the default
            // device object.
            if ((e.CommandGuid == GMProgrammerGuidDefine.GUIDFILENEWCOMMAND)
                && SystemInstances.Engine.Projects.PrimaryProject != null)
            {
                    if (GMObjectsHelper.GetMetaObject(SpecifiedObject.DEVICEHANDLE) != null)
                    {
                        ISoftMotionProfileMgr softMotionProfileMgr = ComponentManager.Singleton.CreateInstance<ISoftMotionProfileMgr>(GMProgrammerGuidDefine.GUIDSOFTMOTIONOPTIONEDITOR);

                        if (GMObjectsHelper.IsGM1PDevice())
                        {
                            // Set the version to null to always update the new project when the project is a new project.
                            softMotionProfileMgr.CurrentVersion = null;

                            // Update Language Model
                            GMCommonUtil.UpdateLanguageModel(SpecifiedObject.LANHandle);
                        }
                    }

            }

            // Cleared only after the File New block above has run, so the compatibility dialog
            // stays suppressed for everything triggered while File New executes.
            if (e.CommandGuid == GMProgrammerGuidDefine.GUIDFILENEWCOMMAND)
                versionNoUpdates = false;
        }

        /// <summary>
        /// Sets objectRenameCheck for the unit-manage command and three GUID-identified commands,
        /// so renames they make bypass the rename rule until OnCommandExecuted clears it.
        /// </summary>
        private void OnCommandExecuting(object sender, CommandExecutingEventArgs e)
        {
            if (e.CommandGuid == GMProgrammerGuidDefine.GUIDGMUNITMANAGECOMMAND)
                objectRenameCheck = true;


            if (e.CommandGuid.Equals(new Guid("799D1DF3-D0B9-4085-9E4A-4D450D5400BC")))
                objectRenameCheck = true;


            // Suppresses the load-time version dialog for the project File New creates;
            // OnCommandExecuted clears the flag once the command has run.
            if (e.CommandGuid == GMProgrammerGuidDefine.GUIDFILENEWCOMMAND)
                versionNoUpdates = true;



            if (e.CommandGuid.Equals(new Guid("9eccaf22-3293-4165-943e-88c2c40b4a58")))
                objectRenameCheck = true;

            if (e.CommandGuid.Equals(new Guid("871b29a1-9e9f-47f9-a5ce-d56c40976743")))
                objectRenameCheck = true;

        }

        /// <summary>
        /// Strips protected nodes from a structured-view copy. Removal waits for the second loop so
        /// that e.ObjectsToCopy is not modified while it is being enumerated.
        /// </summary>
        private void InterceptionProvider_SVNodesCopyingInterception(object sender, SVNodesCopyingEventArgs e)
        {
            List<Guid> removeGuid = new List<Guid>();
            foreach (Guid item in e.ObjectsToCopy)
            {
                ISVNode node = GMStructuredViewHelper.GetNode(item);

                // A node is excluded in any of these cases: it lies outside the LAN subtree while
                // the selected node is a default object; it sits under the start-task node; or it
                // or its parent sits under the event-task node, which also covers grandchildren.
                if ((!GMStructuredViewHelper.IsParent(node, SpecifiedObject.LANHandle)
                    && GMStructuredViewHelper.CheckDefaultObject(GMStructuredViewHelper.GetSelectedNode()))
                    || GMStructuredViewHelper.IsParent(node, SpecifiedObject.START_TASK_NODE)
                    || GMStructuredViewHelper.IsParent(node, SpecifiedObject.EVENT_TASK_NODE)
                    || GMStructuredViewHelper.IsParent(node?.Parent, SpecifiedObject.EVENT_TASK_NODE))
                {
                    removeGuid.Add(item);
                }

                IMetaObject metaObject = node?.GetObjectToRead();
                if (metaObject != null)
                {
                    if (metaObject.Object is ISlotDeviceObject)
                    {
                        // For slot devices, the walk climbs from the parent until it reaches the
                        // device root or runs out of parents. Any DYNAMIC_NODELIST ancestor found
                        // on the way excludes the node.
                        for (ISVNode parentNode = node.Parent; parentNode != null && !GMStructuredViewHelper.CheckDefaultObject(parentNode, SpecifiedObject.DEVICEHANDLE); parentNode = parentNode.Parent)
                        {
                            if (GMStructuredViewHelper.CheckDefaultObject(parentNode, SpecifiedObject.DYNAMIC_NODELIST))
                            {
                                removeGuid.Add(item);
                                break;
                            }
                        }
                    }
                }
            }
            foreach (Guid item in removeGuid)
            {
                e.ObjectsToCopy.Remove(item);
            }
        }

        /// <summary>
        /// Filters a structured-view paste. Tasks, devices under a dynamic node list, EtherCAT
        /// devices the helper rejects, and any item pasted under an event task are removed before
        /// the paste happens. An empty paste list returns immediately.
        /// </summary>
        private void InterceptionProvider_SVNodesPastingInterception(object sender, SVNodesPastingEventArgs e)
        {
            if (e.ObjectsToPaste.Count < 1)
                return;

            List<IPastedObject> removePasteList = new List<IPastedObject>();
            // The paste target is the selected node, and it is shared by every item's event-task
            // test.
            ISVNode parentNode = GMStructuredViewHelper.GetNode(e.SelectedNodeGuid);
            List<IPastedObject> ethercatDeviceList = new List<IPastedObject>();
            bool isApplyEtherCAT = GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0));

            foreach (IPastedObject item in e.ObjectsToPaste)
            {
                if (item.Object is ITaskObject)
                {
                    ISVNode parent = GMStructuredViewHelper.GetNode(item.ParentSVNodeGuid);
                    // Pasted tasks whose recorded parent is the configuration, start-task or
                    // event-task node are dropped.
                    if ((GMStructuredViewHelper.CheckDefaultObject(parent, SpecifiedObject.GUID_CONFIGURATION))
                        || (GMStructuredViewHelper.CheckDefaultObject(parent, SpecifiedObject.START_TASK_NODE))
                        || (GMStructuredViewHelper.CheckDefaultObject(parent, SpecifiedObject.EVENT_TASK_NODE)))
                    {
                        removePasteList.Add(item);
                    }
                }

                if (isApplyEtherCAT && item.Object is IDeviceObject)
                {
                    if (item.Object is IDeviceObject)
                    {
                        // Find the parent is the EtherCAT Master
                        for (ISVNode node = GMStructuredViewHelper.GetNode(item.ParentSVNodeGuid); node != null && !GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.DEVICEHANDLE); node = node.Parent)
                        {
                            if (GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.EtherCATMasterIdentifier))
                            {
                                ISVNode sourceNode = GMStructuredViewHelper.GetNode(item.OldObjectGuid);
                                // When the source node is not found in the structured view, the
                                // whole handler returns. Nothing is removed from the paste list in
                                // that case, not even items that were already marked.
                                if (sourceNode == null)
                                {
                                    // This means that the node is on the device tree.
                                    return;
                                }

                                ethercatDeviceList.Add(item);
                                break;
                            }
                        }
                    }
                }

                if (item.Object is IDeviceObject)
                {
                    for (ISVNode node = GMStructuredViewHelper.GetNode(item.ParentSVNodeGuid); node != null && !GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.DEVICEHANDLE); node = node.Parent)
                    {
                        if (GMStructuredViewHelper.CheckDefaultObject(node, SpecifiedObject.DYNAMIC_NODELIST))
                        {
                            removePasteList.Add(item);
                            break;
                        }
                    }
                }

                // Any item is dropped if the paste target, or the target's parent, is under the
                // event-task node.
                if (GMStructuredViewHelper.IsParent(parentNode, SpecifiedObject.EVENT_TASK_NODE)
                    || GMStructuredViewHelper.IsParent(parentNode?.Parent, SpecifiedObject.EVENT_TASK_NODE))
                {
                    removePasteList.Add(item);
                }
            }

            // EtherCAT Devices
            if (ethercatDeviceList.Count > 0 && isApplyEtherCAT)
            {
                // The helper sees the whole paste list and the target. If it refuses, every
                // collected EtherCAT device is removed together rather than one by one.
                if (!GMObjectsHelper.CanPasteEtherCatDevice(e.ObjectsToPaste, parentNode))
                {
                    removePasteList.AddRange(ethercatDeviceList);
                }
            }

            foreach (IPastedObject item in removePasteList)
            {
                e.ObjectsToPaste.Remove(item);
            }
        }

        /// <summary>
        /// Refuses drops whose destination, or the destination's parent, lies under the event-task
        /// node by setting the effect to None. A null data object leaves the effect unchanged.
        /// </summary>
        private void InterceptionProvider_SVNodesDragDropInterception(object sender, SVNodesDragDropEventArgs e)
        {
            if (e.DataObject == null) { return; }

            ISVNode parentNode = GMStructuredViewHelper.GetNode(e.DestinationGuid);
            if (GMStructuredViewHelper.IsParent(parentNode, SpecifiedObject.EVENT_TASK_NODE)
                || GMStructuredViewHelper.IsParent(parentNode?.Parent, SpecifiedObject.EVENT_TASK_NODE))
            {
                e.Effects = DragDropEffects.None;
            }
        }

        #region Private Method
        /// <summary>
        /// Subscribes the object-manager, interception, structured-view and command handlers. The
        /// interception provider, structured view and command manager are each optional and are
        /// skipped when the cast fails.
        /// </summary>
        private void AppendEvents()
        {
            SystemInstances.ObjectMgr.ObjectAdding += ObjectMgr_ObjectAdding;
            SystemInstances.ObjectMgr.ObjectRemoving += ObjectMgr_ObjectRemoving;
            SystemInstances.ObjectMgr.ObjectRenaming += ObjectMgr_ObjectRenameing;      // 이름 변경 부분
            SystemInstances.ObjectMgr.ObjectModified += ObjectMgr_Modified;

            // 구조적 관리에 대한 이벤트 처리 (복사 붙여넣기, 노드 추가 등)
            ISVInterceptionProvider4 provider = SystemInstances.ObjectMgr as ISVInterceptionProvider4;
            if (provider != null)
            {
                provider.SVNodesCopyingInterception += InterceptionProvider_SVNodesCopyingInterception;
                provider.SVNodesPastingInterception += InterceptionProvider_SVNodesPastingInterception;
                provider.SVNodesDragDropInterception += InterceptionProvider_SVNodesDragDropInterception;
            }

            // 구조적 관리 이벤트 처리
            IStructuredView6 view = GMStructuredViewHelper.GetStructuredView() as IStructuredView6;
            if (view != null)
            {
                view.NodeAdding += StructuredView_NodeAdding;
                view.NodeAdded += StructuredView_NodeAdded;
                view.NodeAddedAndFolderSet += StructuredView_NodeAddedAndFolderSet;
            }

            ICommandManager3 commandManager3 = SystemInstances.Engine.CommandManager as ICommandManager3;
            if (commandManager3 != null)
            {
                commandManager3.CommandExecuting += OnCommandExecuting;
                commandManager3.CommandExecuted += OnCommandExecuted;
            }

            // Writes the default value 3 only when the project option key has no
            // SourceDownloadTiming value, so an existing setting is kept. This runs at startup and
            // after every project load.
            if (!GMOptionsHelper.ProjectOptionKey.ValueNames.Contains("SourceDownloadTiming"))
            {
                GMOptionsHelper.SourceDownloadTiming = 3;
            }
        }

        /// <summary>
        /// Exact mirror of AppendEvents for the event subscriptions. Unsubscribing a handler that
        /// is not attached leaves the event unchanged, and the SourceDownloadTiming option is left
        /// alone.
        /// </summary>
        private void RemoveEvents()
        {
            SystemInstances.ObjectMgr.ObjectAdding -= ObjectMgr_ObjectAdding;
            SystemInstances.ObjectMgr.ObjectRemoving -= ObjectMgr_ObjectRemoving;
            SystemInstances.ObjectMgr.ObjectRenaming -= ObjectMgr_ObjectRenameing;      // 이름 변경 부분
            SystemInstances.ObjectMgr.ObjectModified -= ObjectMgr_Modified;

            // 구조적 관리에 대한 이벤트 처리 (복사 붙여넣기, 노드 추가 등)
            ISVInterceptionProvider4 provider = SystemInstances.ObjectMgr as ISVInterceptionProvider4;
            if (provider != null)
            {
                provider.SVNodesCopyingInterception -= InterceptionProvider_SVNodesCopyingInterception;
                provider.SVNodesPastingInterception -= InterceptionProvider_SVNodesPastingInterception;
                provider.SVNodesDragDropInterception -= InterceptionProvider_SVNodesDragDropInterception;
            }

            // 구조적 관리 이벤트 처리
            IStructuredView6 view = GMStructuredViewHelper.GetStructuredView() as IStructuredView6;
            if (view != null)
            {
                view.NodeAdding -= StructuredView_NodeAdding;
                view.NodeAdded -= StructuredView_NodeAdded;
                view.NodeAddedAndFolderSet -= StructuredView_NodeAddedAndFolderSet;
            }

            ICommandManager3 commandManager3 = SystemInstances.Engine.CommandManager as ICommandManager3;
            if (commandManager3 != null)
            {
                commandManager3.CommandExecuting -= OnCommandExecuting;
                commandManager3.CommandExecuted -= OnCommandExecuted;
            }
        }

        /// <summary> Checks whether the node being added on the structured view can be appended (NodeAdding event)</summary>
        /// <param name="e"> arguement of node adding </param>
        /// <returns>true/false returns add object check</returns>
        private bool CheckObjectCanAppend(SVNodeAddingEventArgs e)
        {
            // Structured-view adds are restricted only for folders and tasks. A folder passes its
            // new name so that names can be checked, and every other object type is allowed.
            switch (e.Object)
            {
                case IFolderObject folder:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentFolderObjectGuid, folder, e.Name);

                case ITaskObject task:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentFolderObjectGuid, task);
            }
            return true;
        }

        private bool CheckObjectCanAppend(ObjectAddingEventArgs e)
        {
            // The first matching case wins. An object implementing both ISlotDeviceObject and
            // IDeviceObject gets the slot-device rule. Types not listed here are allowed.
            switch (e.Object)
            {
                case IPlcLogicObject logic:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, logic);

                case IApplicationObject application:
                    //IHiddenObject를 통해 생성되는 application   
                    if (e.Object is IHiddenObject)
                        return true;
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, application);

                case ITaskConfigObject config:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, config);
                case ISlotDeviceObject slotDevice:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, slotDevice);
                case IDeviceObject device:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, device, e.Name);
                case IExplicitConnector explicitConnector:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, explicitConnector, e.Name);
                case ITraceObject traceObject:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, traceObject, e.Name);

                case IAxisGroupObject axisObject:
                    return IsCanAppendObject(e.ProjectHandle, e.ParentObjectGuid, axisObject, e.Name);
            }
            return true;
        }

        private bool CheckObjectCanRemove(ObjectCancelEventArgs e)
        {
            // If the object cannot be read, the switch sees null, no case matches, and the removal
            // is allowed.
            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(e.ProjectHandle, e.ObjectGuid);

            // Case order decides overlaps. Hidden applications are always removable, slot devices
            // are tested before plain devices, and an object matching both ITaskObject and
            // ITaskPOUCallObject gets the task rule.
            switch (metaObject?.Object)
            {
                case IFolderObject folder:
                    return IsCanRemoveObject(folder);

                case ITaskObject task:
                    return IsCanRemoveObject(task);

                case IPlcLogicObject logic:
                    return IsCanRemoveObject(logic);

                case IApplicationObject application:
                    //IHiddenObject을 통해 생성되는 application
                    if (metaObject?.Object is IHiddenObject)
                        return true;

                    return IsCanRemoveObject(application);

                case ITaskConfigObject config:
                    return IsCanRemoveObject(config);

                case ILibManObject libManObject:
                    return IsCanRemoveObject(libManObject);

                case ISlotDeviceObject slotDevice:
                    return IsCanRemoveObject(slotDevice);

                case IDeviceObject device:
                    return IsCanRemoveObject(device);

                case IExplicitConnector explicitConnector:
                    return IsCanRemoveObject(explicitConnector);
                case ITaskPOUCallObject task:
                    return IsCanRemoveObject(task);
            }
            return true;
        }

        private bool IsCanAppendObject(int handle, Guid parent, IFolderObject obj, string name = "")
        {
            // Folders belonging to the POUs navigator can be added anywhere.
            if (obj.StructuredViewGuid == GMProgrammerGuidDefine.GUIDPOUSNAVIGATORFACTORY)
            {
                return true;
            }
            else
            {
                ISVNode metaObject = GMStructuredViewHelper.GetNode(handle, parent);
                // Directly under the configuration node, only the three fixed names are accepted.
                // For example, "2_User" is allowed and any other name is refused.
                if (GMStructuredViewHelper.CheckDefaultObject(metaObject, SpecifiedObject.GUID_CONFIGURATION))
                {
                    return name == "1_Motion" || name == "2_User" || name == "3_System";
                }
                else if (GMStructuredViewHelper.IsAncestor(metaObject, SpecifiedObject.GUID_CONFIGURATION))
                {
                    return false;
                }
                else if (GMStructuredViewHelper.IsAncestor(metaObject, SpecifiedObject.APPLICATION))
                {
                    return true;
                }
                {
                    return false;
                }
            }
        }
        private bool IsCanAppendObject(int handle, Guid parent, ITraceObject obj, string name = "")
        {
            // Traces added under the default device object go through the helper's CanAppendObject
            // check; traces added anywhere else are allowed.
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);
            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.DEVICEHANDLE))
            {
                return GMObjectsHelper.CanAppendObject(metaObject);
            }

            return true;
        }

        private bool IsCanAppendObject(int handle, Guid parent, ITaskObject obj)
        {
            ISVNode metaObject = GMStructuredViewHelper.GetNode(handle, parent);

            // The start-task node holds at most one task, so an add is allowed only while it has
            // no children.
            if (GMStructuredViewHelper.CheckDefaultObject(metaObject, SpecifiedObject.START_TASK_NODE))
            {
                return metaObject.ChildCount < 1;
            }

            if (GMStructuredViewHelper.CheckDefaultObject(metaObject, SpecifiedObject.POWERTRAIN_TASK_NODE))
            {
                // The powertrain task node holds at most 50 tasks. With 49 children an add is
                // allowed; with 50 it is refused.
                return metaObject.ChildCount < 50;
            }

            return true;
        }

        private bool IsCanAppendObject(int handle, Guid parent, IPlcLogicObject obj)
        {
            // PLC logic may be added only under the default device object, and only if none of
            // that device's direct children is already PLC logic.
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);

            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.DEVICEHANDLE))
            {
                foreach (Guid item in metaObject.SubObjectGuids)
                {
                    IMetaObject subMetaObject = GMObjectsHelper.GetMetaObject(handle, item);
                    if (subMetaObject?.Object is IPlcLogicObject)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsCanAppendObject(int handle, Guid parent, IApplicationObject obj)
        {
            // An application may be added only under the LOGIC object, and only if that object has
            // no application child yet.
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);
            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.LOGIC))
            {
                foreach (Guid item in metaObject.SubObjectGuids)
                {
                    IMetaObject subMetaObject = GMObjectsHelper.GetMetaObject(handle, item);
                    if (subMetaObject?.Object is IApplicationObject)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsCanAppendObject(int handle, Guid parent, ITaskConfigObject obj)
        {
            // The parent's meta object is dereferenced without a check, so the parent must exist.
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);

            // A hidden application parent accepts a task configuration without limit. Under the
            // default application only one is allowed, and any other parent refuses it.
            if (metaObject.Object is IApplicationObject && metaObject.Object is IHiddenObject)
            {
                return true;
            }

            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.APPLICATION))
            {
                foreach (Guid item in metaObject.SubObjectGuids)
                {
                    IMetaObject subMetaObject = GMObjectsHelper.GetMetaObject(handle, item);
                    if (subMetaObject?.Object is ITaskConfigObject)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool IsCanAppendObject(int handle, Guid parent, ISlotDeviceObject obj)
        {
            // The rule depends on the parent. Under the LAN object the helper decides, with the
            // object passed as an IDeviceObject, which is null if it is not one.
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);
            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.LANHandle))
            {
                return GMObjectsHelper.CanAppendObject(metaObject, obj as IDeviceObject);
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.UM01T_D_SYSX_ScractchXD))
            {
                return true;
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.EtherCATIdentifier))
            {
                if (GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)))
                    return GMObjectsHelper.CanAppendEtherCATDevice(
                    GMObjectsHelper.GetMetaObject(SpecifiedObject.EtherCATMasterIdentifier), obj as IDeviceObject, true);
                else
                    return true;
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(metaObject, DeviceIdentifire.MotorUnitIdentifier))
            {
                return true;
            }
            else
            {
                // Parents other than the four identified kinds refuse slot devices.
                return false;
            }
        }

        private bool IsCanAppendObject(int handle, Guid parent, IDeviceObject obj, string name = "")
        {
            // The default device object itself, recognised by the object and the name being added,
            // is always accepted. Any other device is judged by the helper against its parent.
            if (GMObjectsHelper.CheckDefaultObject(obj, name, SpecifiedObject.DEVICEHANDLE))
            {
                return true;
            }
            else
            {
                IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);
                return GMObjectsHelper.CanAppendObject(metaObject, obj);
            }
        }

        private bool IsCanAppendObject(int handle, Guid parent, IExplicitConnector obj, string name = "")
        {
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);
            // The axis pool connector may be added only under the default device object, and only
            // if no explicit connector of any kind is already a direct child there.
            if (name == "SoftMotion General Axis Pool" && GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.DEVICEHANDLE))
            {
                foreach (Guid item in metaObject.SubObjectGuids)
                {
                    IMetaObject subMetaObject = GMObjectsHelper.GetMetaObject(handle, item);
                    if (subMetaObject?.Object is IExplicitConnector)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                // Other connectors are allowed only if the parent or one of its ancestors is the
                // EtherCAT master. The walk follows ParentObjectGuid until GetMetaObject yields
                // null.
                for (; metaObject != null; metaObject = GMObjectsHelper.GetMetaObject(handle, metaObject.ParentObjectGuid))
                {
                    if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.EtherCATMasterIdentifier))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private bool IsCanAppendObject(int handle, Guid parent, IAxisGroupObject obj, string name = "")
        {
            IMetaObject metaObject = GMObjectsHelper.GetMetaObject(handle, parent);

            // Under the default application the helper decides; under any other parent axis groups
            // are allowed.
            if (GMObjectsHelper.CheckDefaultObject(metaObject, SpecifiedObject.APPLICATION))
            {
                return GMObjectsHelper.CanAppendObject(metaObject);
            }
            else
            {
                return true;
            }
        }

        // Check node can remove on structured view
        private bool IsCanRemoveObject(IFolderObject obj)
        {
            // Default folders cannot be removed; all other folders can.
            return !GMObjectsHelper.CheckDefaultFolder(obj?.MetaObject);
        }

        private bool IsCanRemoveObject(ITaskObject obj)
        {
            // Tasks under the start-task node cannot be removed.
            return !GMObjectsHelper.IsParentNode(obj?.MetaObject, SpecifiedObject.START_TASK_NODE);
        }

        private bool IsCanRemoveObject(IPlcLogicObject obj)
        {
            // PLC logic objects can never be removed.
            return false;
        }

        private bool IsCanRemoveObject(IApplicationObject obj)
        {
            // Hidden applications are let through earlier in CheckObjectCanRemove, so this refuses
            // every other application.
            return false;
        }

        private bool IsCanRemoveObject(ITaskConfigObject obj)
        {
            // Removable only when the parent is a hidden application, which matches the add rule.
            // The parent must exist, because it is dereferenced without a check.
            IMetaObject parent = GMObjectsHelper.GetMetaObject(obj.MetaObject.ProjectHandle,obj.MetaObject.ParentObjectGuid);
            
            if (parent.Object is IApplicationObject && parent.Object is IHiddenObject)
            {
                return true;
            }
            else
                return false;
        }

        private bool IsCanRemoveObject(ILibManObject obj)
        {
            // Only the default LIBNAME library manager is protected from removal.
            return !GMObjectsHelper.CheckDefaultObject(obj.MetaObject, SpecifiedObject.LIBNAME);
        }

        private bool IsCanRemoveObject(ISlotDeviceObject obj)
        {
            // Slot devices can never be removed through the object manager.
            return false;
        }

        private bool IsCanRemoveObject(IDeviceObject obj)
        {
            // The fixed infrastructure devices are protected: the device root, the dynamic node
            // list, the LAN object and both Ethernet port objects.
            if (GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.DEVICEHANDLE) ||
                GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.DYNAMIC_NODELIST) ||
                GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.LANHandle) ||
                GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.ETHPORT_1_PARA_ID) ||
                GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.ETHPORT_2_PARA_ID)
                )
            {
                return false;
            }

            // Devices that IsParent places under the LAN object are protected as well.
            if (GMObjectsHelper.IsParent(obj?.MetaObject, SpecifiedObject.LANHandle))
            {
                return false;
            }


            // Every other device can be removed.
            return true;
        }

        private bool IsCanRemoveObject(IExplicitConnector obj)
        {
            // Only the CAMSET connector is protected; other explicit connectors can be removed.
            return !GMObjectsHelper.CheckDefaultObject(obj?.MetaObject, SpecifiedObject.CAMSET);
        }
        private bool IsCanRemoveObject(ITaskPOUCallObject obj)
        {
            // A POU call cannot be removed when its node's parent lies under the event-task node.
            ISVNode node = GMStructuredViewHelper.GetNode(obj.MetaObject.ObjectGuid);
            return !GMStructuredViewHelper.IsParent(node?.Parent, SpecifiedObject.EVENT_TASK_NODE);
        }
        #endregion
    }
}
