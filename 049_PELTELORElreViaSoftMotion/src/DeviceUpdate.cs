/*
 * Keeps root devices' SoftMotion state and their applications' system placeholder libraries in
 * step with device updates, project-structure changes, added objects and SoftMotion version
 * changes. The constructor subscribes every handler to engine events. OnDeviceUpdating saves the
 * general axis pool and SoftMotion status of a root device in two fields, and OnDeviceUpdated
 * reads them afterwards, so the Updating event must come before Updated for the same device.
 * Library changes are built from profiles as name-sorted lists of top-level entries.
 * AddRemoveMotionLibs then applies them to each affected application through the library loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor;

namespace _3S.ElreVia.SoftMotion
{
    class DeviceUpdate
    {
        /// <summary>
        /// Axis pool snapshot taken in OnDeviceUpdating; FinalizeUpdate restores it into the pool
        /// found after the update, then clears it.
        /// </summary>
        readonly SavedGeneralAxisPool m_savedGeneralAxisPool;
        /// <summary>
        /// Root device's SoftMotion status before the update, compared in OnDeviceUpdated;
        /// FinalizeUpdate sets it back to Disabled, otherwise it keeps its value until the next
        /// Updating event.
        /// </summary>
        ESoftMotionPLCStatus m_SMStatusBeforeUpdate;

        public DeviceUpdate()
        {
            m_savedGeneralAxisPool = new SavedGeneralAxisPool();

            // The project-structure Changed handler is attached per primary project here and
            // detached in OnProjectClosing.
            APEnvironment.Engine.Projects.AfterPrimaryProjectSwitched += OnAfterPrimaryProjectSwitched;
            
            APEnvironment.ObjectMgr.ProjectClosing += OnProjectClosing;
            SoftMotionVersion.VersionChanged += OnVersionChanged;

            APEnvironment.ObjectMgr.ObjectAdded += OnObjectAdded;
            APEnvironment.DeviceMgr.DeviceUpdated += OnDeviceUpdated;
            APEnvironment.DeviceMgr.DeviceUpdating += OnDeviceUpdating;
        }

        void OnProjectClosing(object sender, ProjectClosingEventArgs e)
        {
            APEnvironment.ObjectMgr.GetProjectStructure((e).ProjectHandle).Changed -= OnProjectStructureChanged;
        }

        void OnAfterPrimaryProjectSwitched(IProject oldProject, IProject newProject)
        {
            // With no new primary project, no structure handler is attached.
            if (newProject != null)
                APEnvironment.ObjectMgr.GetProjectStructure(newProject.Handle).Changed += OnProjectStructureChanged;
        }

        void OnDeviceUpdating(object sender, DeviceCancelEventArgs e)
        {
            // The object may already be gone, and the stub lookup below needs it to exist.
            if (!OH.Exists(e.ProjectHandle, e.ObjectGuid))
                return;
            IMetaObjectStub mosDev = OH.GetStub(e.ProjectHandle, e.ObjectGuid);
            // Only root devices (no parent object) are handled; updating a child device leaves the
            // saved pool and status untouched.
            if (mosDev.ParentObjectGuid == Guid.Empty)
            {
                IDeviceObject5 deviceObj = OH.Resolve<IDeviceObject5>(mosDev);
                Guid generalAxisPoolGuid = CH.FindGeneralAxisPoolGuid(deviceObj);
                // Reset drops any snapshot from an earlier update, so FinalizeUpdate cannot
                // restore a stale pool into this device.
                if (generalAxisPoolGuid != Guid.Empty)
                    m_savedGeneralAxisPool.Save(e.ProjectHandle, generalAxisPoolGuid);
                else
                    m_savedGeneralAxisPool.Reset();
                m_SMStatusBeforeUpdate = SoftMotionPLCSettings.GetStatus(deviceObj);
                if (m_SMStatusBeforeUpdate == ESoftMotionPLCStatus.Enabled)
                {
                    // System profile upgrade should work without the device being plugged in (Axis Pool with children)
                    IDeviceObject smDevObj = CH.FindGeneralAxisPoolDevice(deviceObj);
                    // If no general axis pool device is found, nothing is removed and the update
                    // continues as usual.
                    if (smDevObj != null)
                        // Remove and re-add the general axis pool so that another Update Device does not result in the change
                        // being automatically applied (general axis pool max amount in the device tree is restricted to 1).
                        ((IObjectManager2)APEnvironment.ObjectMgr).RemoveObjectWithoutParentCheck(smDevObj.MetaObject.ProjectHandle, smDevObj.MetaObject.ObjectGuid);
                }
            }
        }

        /// <summary>
        /// Runs after the update and classifies the change using the status saved in
        /// OnDeviceUpdating and the status read now.
        /// </summary>
        void OnDeviceUpdated(object sender, DeviceEventArgs e)
        {
            if (!OH.Exists(e.ProjectHandle, e.ObjectGuid))
                return;

            IMetaObjectStub mosDev = OH.GetStub(e.ProjectHandle, e.ObjectGuid);
            if (mosDev.ParentObjectGuid != Guid.Empty)
                return;

            IDeviceObject5 deviceObj = OH.Resolve<IDeviceObject5>(mosDev);
            ESoftMotionPLCStatus newStatus = SoftMotionPLCSettings.GetStatus(deviceObj);
            ESoftMotionPLCStatus oldStatus = m_SMStatusBeforeUpdate;

            // Any device that now reports MotionPLC gets an explicit axis pool connector, whatever
            // its status was before.
            if (newStatus == ESoftMotionPLCStatus.MotionPLC)
            {
                // Updating a MC device with SoftMotion general axis pool, therefore add explicit axis pool if necessary
                IUndoManager undoMgr = APEnvironment.ObjectMgr.GetUndoManager(e.ProjectHandle);
                AddExplicitAxisPoolIfNecessary(deviceObj, undoMgr);
            }

            // Example: old Enabled (or MotionPLC), new Possible: SoftMotion is enabled again, the
            // saved pool is restored, and newStatus becomes Enabled.
            if (HasMotionLibs(oldStatus) && newStatus == ESoftMotionPLCStatus.Possible)
            {
                // Updating a device where SoftMotion is currently enabled and where the new device firmware supports SoftMotion...
                CH.EnableSoftMotion(deviceObj); //...enable SoftMotion again (on possible devices enabling is done internally by plugins)
                deviceObj = OH.Resolve<IDeviceObject5>(mosDev); // Enable SoftMotion changes the device, therefore resolve again
                Guid generalAxisPoolGuid = CH.FindGeneralAxisPoolGuid(deviceObj);
                FinalizeUpdate(e.ProjectHandle, generalAxisPoolGuid);
                // Overwritten so the check below compares against the state after re-enabling:
                // Enabled to Possible then counts as Enabled to Enabled, and the libraries stay
                // unchanged.
                newStatus = ESoftMotionPLCStatus.Enabled;
            }
            else if (oldStatus == ESoftMotionPLCStatus.Enabled && newStatus == ESoftMotionPLCStatus.MotionPLC)
            {
                // Updating device where SoftMotion was current enabled and where the new device firmeware supports it internally...
                Guid generalAxisPoolGuid = CH.FindGeneralAxisPoolGuid(deviceObj);
                FinalizeUpdate(e.ProjectHandle, generalAxisPoolGuid); //...change platform libs if necessary and restore axes in general axis pool device
            }

            // Example: Disabled to MotionPLC gives false vs true, so libraries are added; Enabled
            // to Disabled gives true vs false, so they are removed.
            if (HasMotionLibs(oldStatus) != HasMotionLibs(newStatus))
                // Software motion has been enabled or disabled through device update. In new projects the profile is saved
                // when this happens. In older projects this is only done under certain conditions.
                OnSoftMotionStatusChanged(mosDev, oldStatus, newStatus);
        }

        /// <summary>
        /// The connector is added only when no explicit axis pool exists, so repeated updates of a
        /// MotionPLC device do not add a second one.
        /// </summary>
        void AddExplicitAxisPoolIfNecessary(IDeviceObject5 devPLC, IUndoManager um)
        {
            IObject objExpAxPool = CH.FindExplicitAxisPoolObject(devPLC);
            if (objExpAxPool == null)
                CH.AddExplicitAxisPoolConnector(devPLC, um);
        }

        /// <summary>
        /// When SoftMotion turns on and no version is set yet, the newest version is chosen first.
        /// The profile matching the current version then gives the top-level libraries. Turning on
        /// removes nothing and adds them all; turning off removes them all and adds nothing. The
        /// change is applied to every sub-object stub of the device whose type is an application
        /// object. Nothing happens when neither status has motion libs or no version is known.
        /// </summary>
        public static void OnSoftMotionStatusChanged(IMetaObjectStub mosDev,
            ESoftMotionPLCStatus SMStatusBefore, ESoftMotionPLCStatus SMStatusAfter)
        {
            if (SoftMotionVersion.GetVersion() == null && HasMotionLibs(SMStatusAfter))
                APEnvironment.SoftMotionProfileMgr.SetNewestVersion();

            if (HasMotionLibs(SMStatusBefore) || HasMotionLibs(SMStatusAfter))
            {
                if (SoftMotionVersion.GetVersion() != null)
                {
                    Version oldVersion = SoftMotionVersion.GetVersion();
                    IList<Pair<string, SMProfileEntry>> oldLibs = DetermineLibsToInsert(APEnvironment.SoftMotionProfileMgr.FindMatchingProfile(oldVersion));
                    // A null profile yields an empty list, which is used as the no-op side of the
                    // swap.
                    IList<Pair<string, SMProfileEntry>> empty = DetermineLibsToInsert(null);
                    IList<Pair<string, SMProfileEntry>> libsToRemove = HasMotionLibs(SMStatusAfter) ? empty : oldLibs;
                    IList<Pair<string, SMProfileEntry>> libsToAdd = HasMotionLibs(SMStatusAfter) ? oldLibs : empty;
                    foreach (IMetaObjectStub mos in OH.SubObjectStubs(mosDev))
                    {
                        if (typeof(IApplicationObject).IsAssignableFrom(mos.ObjectType))
                        {
                            AddRemoveMotionLibs(mos.ProjectHandle, mos.ObjectGuid, libsToRemove, libsToAdd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enabled and MotionPLC count as having motion libraries; every other status does not.
        /// </summary>
        static bool HasMotionLibs(ESoftMotionPLCStatus status)
        {
            return status == ESoftMotionPLCStatus.Enabled || status == ESoftMotionPLCStatus.MotionPLC;
        }

        /// <summary>
        /// The finally block clears the snapshot and sets the status back to Disabled even if
        /// Restore throws, so the next update starts with no leftover state.
        /// </summary>
        void FinalizeUpdate(int projectHandle, Guid generalAxisPoolGuid)
        {
            try
            {
                m_savedGeneralAxisPool.Restore(projectHandle, generalAxisPoolGuid);
            }
            finally
            {
                m_savedGeneralAxisPool.Reset();
                m_SMStatusBeforeUpdate = ESoftMotionPLCStatus.Disabled;
            }
        }

        /// <summary>
        /// Acts only on the primary project. A null old or new version maps to a null profile,
        /// which gives an empty library list.
        /// </summary>
        static void OnVersionChanged(object sender, SoftMotionVersionChangeEventArgs e)
        {
            IProject iProject = APEnvironment.Engine.Projects.PrimaryProject;
            if (iProject == null)
                return;
            int nProj = iProject.Handle;

            SoftMotionProfile profileOld = APEnvironment.SoftMotionProfileMgr.FindMatchingProfile(e.Old);
            SoftMotionProfile profileNew = APEnvironment.SoftMotionProfileMgr.FindMatchingProfile(e.New);
            // A non-null version with no matching profile stops the library changes, but the new
            // profile's placeholder redirections are still cleared when it exists.
            if ((e.Old != null && profileOld == null) || (e.New != null && profileNew == null))
            {
                // Don't make any changes when no profile could be determined
                RemoveSoftMotionPlaceholderRedirections(nProj, profileNew);
                return;
            }

            IList<Pair<string, SMProfileEntry>> libsToRemove;
            IList<Pair<string, SMProfileEntry>> libsToAdd;
            DetermineLibsToRemoveAndAdd(profileOld, profileNew, out libsToRemove, out libsToAdd);
            // Libraries change only for applications under a device with SoftMotion enabled.
            foreach (Guid gdApp in APEnvironment.ObjectMgr.GetAllObjects(nProj).Where(guid => IsMotionApp(nProj, guid)))
                AddRemoveMotionLibs(nProj, gdApp, libsToRemove, libsToAdd);
            // Redirections are cleared for every application in the project, not just motion
            // applications.
            RemoveSoftMotionPlaceholderRedirections(nProj, profileNew);
        }

        private static void RemoveSoftMotionPlaceholderRedirections(int nProj, SoftMotionProfile profile)
        {
            if (profile == null)
                return;
            foreach (Guid gdApp in APEnvironment.ObjectMgr.GetAllObjects(nProj).Where(guid => OH.IsAppGuid(guid, nProj)))
                RemoveSoftMotionPlaceholderRedirections(nProj, gdApp, profile);
        }

        private static void RemoveSoftMotionPlaceholderRedirections(int nProj, Guid gdApp, SoftMotionProfile profile)
        {
            if (profile == null)
                return;
            ILibManObject5 libManObject = OH.GetLibManApp(nProj, gdApp) as ILibManObject5;
            if (libManObject == null)
                return;
            // All profile entry names are cleared here, including those not marked InsertToplevel.
            foreach (string name in profile.Entries.Keys)
                libManObject.PlaceholderRedirection.SetRedirectedPlaceholderResolution(name, null);
        }

        /// <summary>
        /// Collects the parent nodes of general axis pool devices in this change batch. Add, edit
        /// and remove changes of SoftMotion objects are mapped to their distinct root nodes, and
        /// roots equal to one of those parents are skipped. The remaining roots are expanded to
        /// root devices, and SoftMotion is enabled on those whose status is Possible.
        /// rootNodesWithGeneralAxisPool is a deferred LINQ query, so it is evaluated again for each
        /// Contains call.
        /// </summary>
        static void OnProjectStructureChanged(object sender, PSChangedEventArgs e)
        {
            var rootNodesWithGeneralAxisPool = e.Changes
                .Where(change => typeof(IDeviceObject5).IsAssignableFrom(change.AffectedNode.ObjectType))
                .Where(change => CH.IsGeneralAxisPool(Stub(change.AffectedNode)))
                .Select(change => change.AffectedNode.ParentNode);
            foreach (var device in e.Changes
                .Where(change => ChangeIsAddEditRemove(change)) // compensate for the fact that there is not Initializing event for plug to core and that CreateSmSnapshot initializes the SoftMotion node
                .Select(change => RootNode(change.AffectedNode))
                .Distinct()
                .Where(node => !rootNodesWithGeneralAxisPool.Contains(node)) // wait for nodes to lose their references before enabling SoftMotion
                .Select(Stub)
                .Select(CH.GetRootDevices)
                .SelectMany(dev => dev)
                .Distinct()
                .Where(CH.SmStatusIsPossible))
            {
                CH.EnableSoftMotion(device); // enable SoftMotion (like if the Axis Pool option was set in the device settings)
            }
        }

        /// <summary>
        /// If no version is set and a root device that is not SoftMotion-disabled is added, the
        /// newest version is chosen. With still no version the handler stops. An added library
        /// manager under a motion application gets all top-level libraries of the current profile.
        /// An added device with a SoftMotion drive or encoder child connector enables SoftMotion on
        /// its Possible root devices.
        /// </summary>
        void OnObjectAdded(object sender, ObjectEventArgs e)
        {
            if (!OH.Exists(e.ProjectHandle, e.ObjectGuid))
                return;

            IMetaObjectStub mos = OH.GetStub(e.ProjectHandle, e.ObjectGuid);
            if (SoftMotionVersion.GetVersion() == null && OH.IsRoot(mos)
                && OH.HasType<IDeviceObject5>(mos)
                && !IsSoftMotionDisabled(mos))
            {
                APEnvironment.SoftMotionProfileMgr.SetNewestVersion(); // Don't generate snaphots for old projects or Non-SoftMotion projects
            }

            Version newVersion = SoftMotionVersion.GetVersion();
            if (newVersion == null)
                return;

            if (OH.HasType<ILibManObject>(mos) && IsMotionApp(mos.ProjectHandle, mos.ParentObjectGuid))
            {
                SoftMotionProfile profileNew = APEnvironment.SoftMotionProfileMgr.FindMatchingProfile(newVersion);
                // The removal list is empty, so only the profile's top-level libraries are loaded
                // into the parent application.
                AddRemoveMotionLibs(mos.ProjectHandle, mos.ParentObjectGuid, DetermineLibsToInsert(null), DetermineLibsToInsert(profileNew));
            }
            else if (OH.HasType<IDeviceObject>(mos) && IsSoftMotionDevice(mos))
            {
                foreach (IDeviceObject5 deviceObj in CH.GetRootDevices(mos).Where(CH.SmStatusIsPossible))
                    CH.EnableSoftMotion(deviceObj);
            }
        }

        private static bool IsSoftMotionDisabled(IMetaObjectStub mos)
        {
            return SoftMotionPLCSettings.IsSoftMotionDisabledS(OH.Resolve<IDeviceObject5>(mos));
        }

        /// <summary>
        /// Returns true at the first child-role connector whose module type is a SoftMotion drive
        /// or encoder type; false when there is none, including when there are no connectors.
        /// </summary>
        private static bool IsSoftMotionDevice(IMetaObjectStub mos)
        {
            IStaticSoftMotionEditor4 smEditor = APEnvironment.StaticSoftMotionEditor;
            foreach (IConnector connector in OH.Resolve<IDeviceObject>(mos).Connectors)
            {
                if (connector.ConnectorRole == ConnectorRole.Child)
                {
                    if (smEditor.IsSMDriveModuleType(connector.ModuleType) || smEditor.IsSMEncoderModuleType(connector.ModuleType))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False for an empty guid or a missing object; true only for an application object whose
        /// nearest device ancestor has SoftMotion enabled.
        /// </summary>
        private static bool IsMotionApp(int nProj, Guid gdApp)
        {
            if (gdApp == Guid.Empty || !OH.Exists(nProj, gdApp))
                return false;
            IMetaObjectStub mosApp = OH.GetStub(nProj, gdApp);
            return typeof(IApplicationObject).IsAssignableFrom(mosApp.ObjectType)
                && IsMotionEnabled(ParentDevice(mosApp));
        }

        /// <summary>
        /// False for null or for a stub that is not an IDeviceObject5, so a device found by
        /// ParentDevice that only implements IDeviceObject counts as not enabled.
        /// </summary>
        internal static bool IsMotionEnabled(IMetaObjectStub mos)
        {
            return mos != null && typeof(IDeviceObject5).IsAssignableFrom(mos.ObjectType)
                && IsMotionEnabled((IDeviceObject5)APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object);
        }
        
        internal static bool IsMotionEnabled(IDeviceObject5 devObj)
        {
            return SoftMotionPLCSettings.IsSoftMotionEnabledS(devObj);
        }

        /// <summary>
        /// Walks up to the nearest device ancestor of the stub, or to the stub itself if it is a
        /// device; null when there is none.
        /// </summary>
        static IMetaObjectStub ParentDevice(IMetaObjectStub mos)
        {
            IMetaObjectStub gdDefaults = mos;
            while (gdDefaults != null && !typeof(IDeviceObject).IsAssignableFrom(gdDefaults.ObjectType))
            {
                // An empty parent guid means the root was passed without finding a device, so the
                // walk ends with null.
                gdDefaults = gdDefaults.ParentObjectGuid != Guid.Empty ? OH.GetStub(gdDefaults.ProjectHandle, gdDefaults.ParentObjectGuid) : null;
            }
            return gdDefaults;
        }

        /// <summary>
        /// Recurses up ParentNode links; the recursion depth equals the node's depth in the tree.
        /// </summary>
        static IPSNode RootNode(IPSNode node)
        {
            if (node.ParentNode != null)
                return RootNode(node.ParentNode);
            return node;
        }

        static IMetaObjectStub Stub(IPSNode node)
        {
            return APEnvironment.ObjectMgr.GetMetaObjectStub(node.ProjectHandle, node.ObjectGuid);
        }

        /// <summary>
        /// Only add, edit and remove actions on nodes of SoftMotion object type pass; other actions
        /// and types are ignored.
        /// </summary>
        static bool ChangeIsAddEditRemove(IPSChange change)
        {
            return (change.Action == PSChangeAction.AddNode || change.Action == PSChangeAction.EditNode || change.Action == PSChangeAction.RemoveNode)
                && typeof(ISoftMotionObject).IsAssignableFrom(change.AffectedNode.ObjectType);
        }

        /// <summary>
        /// Unloads every placeholder in libsToRemove first, then loads each placeholder in
        /// libsToAdd with its entry's Resolution, both using the loader's default resolver type.
        /// </summary>
        static void AddRemoveMotionLibs(int nProj, Guid gdApp,
            IList<Pair<string, SMProfileEntry>> libsToRemove, IList<Pair<string, SMProfileEntry>> libsToAdd)
        {
            ILibraryLoader12 loader = APEnvironment.LibraryLoader;
            foreach (Pair<string, SMProfileEntry> lib in libsToRemove) {
                string stPlaceholder = lib.first;
                loader.UnloadSystemPlaceholderLibrary(stPlaceholder, nProj, gdApp, loader.DefaultPlaceholderResolverTypeGuid);
            }
            foreach (Pair<string, SMProfileEntry> lib in libsToAdd) {
                string stPlaceholder = lib.first;
                string stRedirectedResolution = lib.second.Resolution;
                loader.LoadSystemPlaceholderLibrary(stPlaceholder, stRedirectedResolution, nProj, gdApp, loader.DefaultPlaceholderResolverTypeGuid);
            }
        }
        
        /// <summary>
        /// Calculates the libraries that need to be removed, resp. added, to transform a project using the old profile
        /// into a project using the new profile.
        /// A lib that exists in both is not included in any list (the resolution might still have changed!), a lib that
        /// appears in one of these libs is allowed to occur only once!
        /// </summary>
        /// <param name="profileOld">The old SoftMotion profile of the project.</param>
        /// <param name="profileNew">The new SoftMotion profile of the project.</param>
        /// <param name="libsToRemove">Receives a new list containing all libraries that should be removed.</param>
        /// <param name="libsToAdd">Receives a new list containing all libraries that should be added.</param>
        static void DetermineLibsToRemoveAndAdd(SoftMotionProfile profileOld, SoftMotionProfile profileNew,
            out IList<Pair<string, SMProfileEntry>> libsToRemove, out IList<Pair<string, SMProfileEntry>> libsToAdd)
        {
            IList<Pair<string, SMProfileEntry>> oldLibs = DetermineLibsToInsert(profileOld);
            IList<Pair<string, SMProfileEntry>> newLibs = DetermineLibsToInsert(profileNew);
            libsToRemove = new List<Pair<string, SMProfileEntry>>();
            libsToAdd = new List<Pair<string, SMProfileEntry>>();
            int ioldLibs = 0, inewLibs = 0;
            int oldLength = oldLibs.Count;
            int newLength = newLibs.Count;
            // Names that differ only in case count as the same library.
            StringComparer cmp = StringComparer.InvariantCultureIgnoreCase;
            // Merge walk over both sorted lists. Example: old [A,B,D], new [B,C]. A<B removes A,
            // B=B skips both, and D>C adds C. The new list is then exhausted, so D goes to
            // libsToRemove below: remove [A,D], add [C].
            while (ioldLibs < oldLength && inewLibs < newLength)
            {
                int compare = cmp.Compare(oldLibs[ioldLibs].first, newLibs[inewLibs].first);
                if (compare < 0)
                {
                    libsToRemove.Add(oldLibs[ioldLibs]);
                    ioldLibs++;
                }
                else if (compare > 0)
                {
                    libsToAdd.Add(newLibs[inewLibs]);
                    inewLibs++;
                }
                else
                {
                    inewLibs++;
                    ioldLibs++;
                }
            }
            // Whatever is left in one list after the other runs out has no partner and is removed
            // or added.
            for (; ioldLibs < oldLength; ioldLibs++)
                libsToRemove.Add(oldLibs[ioldLibs]);
            for (; inewLibs < newLength; inewLibs++)
                libsToAdd.Add(newLibs[inewLibs]);
        }

        /// <summary>
        /// A null profile gives an empty list. Otherwise only entries marked InsertToplevel are
        /// kept as (name, entry) pairs, sorted by name with string.CompareTo, as the merge in
        /// DetermineLibsToRemoveAndAdd expects.
        /// </summary>
        static IList<Pair<string, SMProfileEntry>> DetermineLibsToInsert(SoftMotionProfile p)
        {
            List<Pair<string, SMProfileEntry>> res = new List<Pair<string, SMProfileEntry>>();
            if (p != null) {
                foreach (var oldLib in p.Entries)
                {
                    if (oldLib.Value.InsertToplevel)
                        res.Add(Fun.Pair(oldLib.Key, oldLib.Value));
                }
            }
            return Fun.Sorted((p1, p2) => p1.first.CompareTo(p2.first), res);
        }
    }
}
