// Stand-in for the host IDE platform: the objects of the open projects, held in memory, with their events and their project structure; a folder is a navigator node only, so the objects in it keep the folder's parent object as theirs. Its structured view asks before a node is added and tells when it is; copy, paste and drag-and-drop in a navigator ask its interception events which nodes go.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System.Windows.Forms;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{085444DE-9343-4A69-B5CC-46F2C126FA22}"), SystemInterface("_3S.ElreVia.Core.Objects.IObjectManager")]
    public class HostObjectManager : IObjectManager8, ISVInterceptionProvider4
    {
        private readonly Dictionary<int, HostStructuredView> structuredViews = new Dictionary<int, HostStructuredView>();
        // The copied nodes (each with its sub-nodes), pasted as often as asked.
        private List<HostPastedObject> clipboard = new List<HostPastedObject>();

        private readonly Dictionary<int, Dictionary<Guid, HostMetaObject>> projects = new Dictionary<int, Dictionary<Guid, HostMetaObject>>();
        private readonly Dictionary<int, string> encryptionPasswords = new Dictionary<int, string>();
        private readonly Dictionary<int, HostProjectStructure> projectStructures = new Dictionary<int, HostProjectStructure>();

        public event ObjectEventHandler ObjectAdded;

        public event ObjectModifiedEventHandler ObjectModified;

        public event ObjectEventHandler ObjectRemoved;

        public event EventHandler<ObjectAddingEventArgs> ObjectAdding;

        public event EventHandler<ObjectCancelEventArgs> ObjectRemoving;

        public event EventHandler<ObjectRenamingEventArgs> ObjectRenaming;

        public event EventHandler<ProjectLoadingEventArgs> ProjectLoading;

        public event EventHandler<ProjectLoadedEventArgs> ProjectLoaded;

        public event EventHandler<ProjectSavedEventArgs> ProjectSaved;

        public event EventHandler<ProjectClosingEventArgs> ProjectClosing;

        public event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished;

        public event EventHandler<SVNodesCopyingEventArgs> SVNodesCopyingInterception;

        public event EventHandler<SVNodesPastingEventArgs> SVNodesPastingInterception;

        public event EventHandler<SVNodesDragDropEventArgs> SVNodesDragDropInterception;

        internal bool CanPaste => clipboard.Count > 0;

        // A project is created in memory at once, so its load has finished as soon as it exists.
        public bool IsLoadProjectFinished(int nProjectHandle, out int nLoadResult)
        {
            nLoadResult = 0;
            return SystemInstances.Engine.Projects.GetProjectByHandle(nProjectHandle) != null;
        }

        public IProjectStructure2 GetProjectStructure(int nProjectHandle)
        {
            if (!projectStructures.TryGetValue(nProjectHandle, out HostProjectStructure structure))
            {
                projectStructures[nProjectHandle] = structure = new HostProjectStructure(this, nProjectHandle);
            }
            return structure;
        }

        internal HostPSNode GetNode(int nProjectHandle, Guid objectGuid)
        {
            return new HostPSNode(this, Find(nProjectHandle, objectGuid));
        }

        public IObjectFactoryManager ObjectFactoryManager { get; } = new HostObjectFactoryManager();

        private readonly Dictionary<int, HostUndoManager> undoManagers = new Dictionary<int, HostUndoManager>();

        public IUndoManager GetUndoManager(int nProjectHandle)
        {
            if (!undoManagers.TryGetValue(nProjectHandle, out HostUndoManager undoManager))
            {
                undoManagers[nProjectHandle] = undoManager = new HostUndoManager();
            }
            return undoManager;
        }

        public void RenameObject(int nProjectHandle, Guid objectGuid, string stNewName)
        {
            HostMetaObject metaObject = Find(nProjectHandle, objectGuid);
            var renaming = new ObjectRenamingEventArgs(nProjectHandle, objectGuid, stNewName);
            ObjectRenaming?.Invoke(this, renaming);
            if (renaming.CancelException != null)
            {
                throw renaming.CancelException;
            }
            metaObject.Name = stNewName;
            ObjectModified?.Invoke(this, new ObjectModifiedEventArgs(nProjectHandle, objectGuid, null));
        }

        public List<IObject> GetAllObjectsOfApplication(int nProjectHandle, Type objectType, Guid applicationGuid, bool bOnlyDirectChildren)
        {
            var result = new List<IObject>();
            if (!ExistsObject(nProjectHandle, applicationGuid))
            {
                return result;
            }
            var pending = new Queue<Guid>(Find(nProjectHandle, applicationGuid).SubObjectGuids);
            while (pending.Count > 0)
            {
                HostMetaObject metaObject = Find(nProjectHandle, pending.Dequeue());
                if (metaObject.Object != null && objectType.IsInstanceOfType(metaObject.Object))
                {
                    result.Add(metaObject.Object);
                }
                if (!bOnlyDirectChildren)
                {
                    foreach (Guid sub in metaObject.SubObjectGuids)
                    {
                        pending.Enqueue(sub);
                    }
                }
            }
            return result;
        }

        public IMetaObjectStub GetMetaObjectStub(int nProjectHandle, Guid objectGuid)
        {
            return Find(nProjectHandle, objectGuid);
        }

        public IMetaObject GetObjectToRead(int nProjectHandle, Guid objectGuid)
        {
            return Find(nProjectHandle, objectGuid).Copy(false);
        }

        // The object then belongs to the meta object fetched to modify, so that it can be set back
        // through its own meta object; SetObject gives it back to the stored one.
        public IMetaObject GetObjectToModify(int nProjectHandle, Guid objectGuid)
        {
            HostMetaObject metaObject = Find(nProjectHandle, objectGuid).Copy(true);
            if (metaObject.Object != null)
            {
                metaObject.Object.MetaObject = metaObject;
            }
            return metaObject;
        }

        public IMetaObject GetObjectToModify(IMetaObject metaObject)
        {
            return GetObjectToModify(metaObject.ProjectHandle, metaObject.ObjectGuid);
        }

        public void SetObject(IMetaObject metaObject, bool bCommit, object editor = null)
        {
            if (!metaObject.IsToModify)
            {
                throw new InvalidOperationException("The object was not fetched to modify.");
            }
            HostMetaObject stored = Find(metaObject.ProjectHandle, metaObject.ObjectGuid);
            stored.Object = metaObject.Object;
            stored.Name = metaObject.Name;
            if (metaObject.Object != null)
            {
                metaObject.Object.MetaObject = stored;
            }
            if (bCommit)
            {
                ((HostMetaObject)metaObject).IsToModify = false;
            }
            ObjectModified?.Invoke(this, new ObjectModifiedEventArgs(metaObject.ProjectHandle, metaObject.ObjectGuid, editor));
            ((HostProjectStructure)GetProjectStructure(metaObject.ProjectHandle)).RaiseChange(PSChangeAction.EditNode, GetNode(metaObject.ProjectHandle, metaObject.ObjectGuid));
        }

        public bool ExistsObject(int nProjectHandle, Guid objectGuid)
        {
            return projects.TryGetValue(nProjectHandle, out var objects) && objects.ContainsKey(objectGuid);
        }

        public Guid[] GetAllObjects(int nProjectHandle)
        {
            return projects.TryGetValue(nProjectHandle, out var objects) ? objects.Keys.ToArray() : new Guid[0];
        }

        public Guid[] GetAllObjects(int nProjectHandle, string stName)
        {
            return projects.TryGetValue(nProjectHandle, out var objects)
                ? objects.Values.Where(o => string.Equals(o.Name, stName, StringComparison.OrdinalIgnoreCase)).Select(o => o.ObjectGuid).ToArray()
                : new Guid[0];
        }

        /// <summary>
        /// The objects whose names from the top of the project down are the given path.
        /// </summary>
        public Guid[] GetAllObjects(int nProjectHandle, string[] path)
        {
            return GetAllObjects(nProjectHandle).Where(g => GetPathNames(nProjectHandle, g).SequenceEqual(path, StringComparer.OrdinalIgnoreCase)).ToArray();
        }

        /// <summary>
        /// An object every new project has: it comes with the project, so it is not announced.
        /// </summary>
        internal void AddProjectObject(int nProjectHandle, Guid objectGuid, IObject obj, string stName)
        {
            if (!projects.TryGetValue(nProjectHandle, out var objects))
            {
                projects[nProjectHandle] = objects = new Dictionary<Guid, HostMetaObject>();
            }
            objects[objectGuid] = new HostMetaObject(nProjectHandle, objectGuid, Guid.Empty, stName, obj);
            obj.MetaObject = objects[objectGuid];
        }

        /// <summary>
        /// An object read from a project file: it is placed as it was, without events (the load
        /// of the project is told as a whole); one that every project has already is replaced.
        /// </summary>
        internal void LoadObject(int nProjectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string stName)
        {
            if (!projects.TryGetValue(nProjectHandle, out var objects))
            {
                projects[nProjectHandle] = objects = new Dictionary<Guid, HostMetaObject>();
            }
            objects[objectGuid] = new HostMetaObject(nProjectHandle, objectGuid, ObjectParent(nProjectHandle, parentObjectGuid), stName, obj) { NodeParentGuid = parentObjectGuid };
            if (parentObjectGuid != Guid.Empty)
            {
                Find(nProjectHandle, parentObjectGuid).subObjects.Add(objectGuid);
            }
            if (obj != null)
            {
                obj.MetaObject = objects[objectGuid];
            }
        }

        internal void RaiseProjectLoading(string stPath)
        {
            ProjectLoading?.Invoke(this, new ProjectLoadingEventArgs(stPath));
        }

        // Loaded, and its load finished: the stand-in reads a project at once.
        internal void RaiseProjectLoaded(int nProjectHandle)
        {
            ProjectLoaded?.Invoke(this, new ProjectLoadedEventArgs(nProjectHandle));
            ProjectLoadFinished?.Invoke(this, new ProjectLoadFinishedEventArgs(nProjectHandle));
        }

        internal void RaiseProjectSaved(int nProjectHandle, string stPath)
        {
            ProjectSaved?.Invoke(this, new ProjectSavedEventArgs(nProjectHandle, stPath));
        }

        internal void RaiseProjectClosing(int nProjectHandle)
        {
            ProjectClosing?.Invoke(this, new ProjectClosingEventArgs(nProjectHandle));
        }

        /// <summary>The objects of a closed project go with it.</summary>
        internal void RemoveProject(int nProjectHandle)
        {
            projects.Remove(nProjectHandle);
            structuredViews.Remove(nProjectHandle);
            projectStructures.Remove(nProjectHandle);
            undoManagers.Remove(nProjectHandle);
            encryptionPasswords.Remove(nProjectHandle);
        }

        public Guid AddObject(int nProjectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string stName, int nIndex)
        {
            if (!projects.TryGetValue(nProjectHandle, out var objects))
            {
                objects = new Dictionary<Guid, HostMetaObject>();
                projects.Add(nProjectHandle, objects);
            }
            if (objects.ContainsKey(objectGuid))
            {
                throw new ArgumentException("The object exists already: " + objectGuid);
            }
            HostStructuredView view = projects.ContainsKey(nProjectHandle) ? (HostStructuredView)GetStructuredView(nProjectHandle, Guid.Empty) : null;
            var nodeAdding = new SVNodeAddingEventArgs(nProjectHandle, parentObjectGuid, obj, stName);
            view?.RaiseNodeAdding(nodeAdding);
            if (nodeAdding.CancelException != null)
            {
                throw nodeAdding.CancelException;
            }
            var adding = new ObjectAddingEventArgs(nProjectHandle, parentObjectGuid, objectGuid, obj, stName);
            ObjectAdding?.Invoke(this, adding);
            if (adding.CancelException != null)
            {
                throw adding.CancelException;
            }
            var metaObject = new HostMetaObject(nProjectHandle, objectGuid, ObjectParent(nProjectHandle, parentObjectGuid), stName, obj) { NodeParentGuid = parentObjectGuid };
            if (parentObjectGuid != Guid.Empty)
            {
                var parent = Find(nProjectHandle, parentObjectGuid);
                parent.subObjects.Insert(nIndex < 0 || nIndex > parent.subObjects.Count ? parent.subObjects.Count : nIndex, objectGuid);
            }
            objects.Add(objectGuid, metaObject);
            if (obj != null)
            {
                obj.MetaObject = metaObject;
            }
            ObjectAdded?.Invoke(this, new ObjectEventArgs(nProjectHandle, objectGuid));
            ((HostProjectStructure)GetProjectStructure(nProjectHandle)).RaiseChange(PSChangeAction.AddNode, GetNode(nProjectHandle, objectGuid));
            view = view ?? (HostStructuredView)GetStructuredView(nProjectHandle, Guid.Empty);
            view.RaiseNodeAdded(view.GetNode(objectGuid));
            return objectGuid;
        }

        public void RemoveObject(int nProjectHandle, Guid objectGuid)
        {
            RemoveObject(nProjectHandle, objectGuid, true);
        }

        /// <summary>
        /// Removes the object without asking whether it may go (no ObjectRemoving for it).
        /// </summary>
        public void RemoveObjectWithoutParentCheck(int nProjectHandle, Guid objectGuid)
        {
            RemoveObject(nProjectHandle, objectGuid, false);
        }

        private void RemoveObject(int nProjectHandle, Guid objectGuid, bool bParentCheck)
        {
            HostMetaObject metaObject = Find(nProjectHandle, objectGuid);
            var removing = new ObjectCancelEventArgs(nProjectHandle, objectGuid);
            if (bParentCheck)
            {
                ObjectRemoving?.Invoke(this, removing);
            }
            if (removing.CancelException != null)
            {
                throw removing.CancelException;
            }
            HostPSNode node = GetNode(nProjectHandle, objectGuid);
            foreach (Guid sub in metaObject.SubObjectGuids)
            {
                RemoveObject(nProjectHandle, sub);
            }
            if (metaObject.NodeParentGuid != Guid.Empty && ExistsObject(nProjectHandle, metaObject.NodeParentGuid))
            {
                Find(nProjectHandle, metaObject.NodeParentGuid).subObjects.Remove(objectGuid);
            }
            projects[nProjectHandle].Remove(objectGuid);
            ObjectRemoved?.Invoke(this, new ObjectEventArgs(nProjectHandle, objectGuid));
            ((HostProjectStructure)GetProjectStructure(nProjectHandle)).RaiseChange(PSChangeAction.RemoveNode, node);
        }

        public IStructuredView GetStructuredView(int nProjectHandle, Guid structuredViewGuid)
        {
            if (!projects.ContainsKey(nProjectHandle))
            {
                return null;
            }
            if (!structuredViews.TryGetValue(nProjectHandle, out HostStructuredView view))
            {
                structuredViews[nProjectHandle] = view = new HostStructuredView(this, nProjectHandle);
            }
            return view;
        }

        /// <summary>Copies the nodes that the copying interception leaves, with their sub-nodes, as they are now.</summary>
        internal void CopyNodes(int nProjectHandle, IEnumerable<Guid> objectGuids)
        {
            var copying = new SVNodesCopyingEventArgs(objectGuids);
            SVNodesCopyingInterception?.Invoke(this, copying);
            clipboard = copying.ObjectsToCopy.Select(g => Snapshot(nProjectHandle, g)).ToList();
        }

        private HostPastedObject Snapshot(int nProjectHandle, Guid objectGuid)
        {
            HostMetaObject metaObject = Find(nProjectHandle, objectGuid);
            return new HostPastedObject(objectGuid, Guid.Empty, metaObject.Name, metaObject.Object, metaObject.SubObjectGuids.Select(g => Snapshot(nProjectHandle, g)));
        }

        /// <summary>Adds the copied nodes that the pasting interception leaves below the selected node, each under a new Guid and a name free among its new siblings.</summary>
        internal void PasteNodes(int nProjectHandle, Guid selectedNodeGuid)
        {
            var pasting = new SVNodesPastingEventArgs(selectedNodeGuid, clipboard.Select(c => c.Fresh(selectedNodeGuid)));
            SVNodesPastingInterception?.Invoke(this, pasting);
            foreach (HostPastedObject pasted in pasting.ObjectsToPaste)
            {
                AddPasted(nProjectHandle, pasted);
            }
        }

        private void AddPasted(int nProjectHandle, HostPastedObject pasted)
        {
            string stName = pasted.Name;
            Guid[] siblings = pasted.ParentSVNodeGuid == Guid.Empty ? new Guid[0] : Find(nProjectHandle, pasted.ParentSVNodeGuid).SubObjectGuids;
            for (int i = 1; siblings.Any(g => string.Equals(Find(nProjectHandle, g).Name, stName, StringComparison.OrdinalIgnoreCase)); i++)
            {
                stName = pasted.Name + "_" + i;
            }
            AddObject(nProjectHandle, pasted.ParentSVNodeGuid, pasted.ObjectGuid, pasted.Object, stName, -1);
            foreach (HostPastedObject child in pasted.Children)
            {
                AddPasted(nProjectHandle, child);
            }
        }

        /// <summary>The effects the drag-and-drop interception allows for dropping the data on a node.</summary>
        internal DragDropEffects DragOver(Guid destinationGuid, IDataObject dataObject, DragDropEffects effects)
        {
            var dragDrop = new SVNodesDragDropEventArgs(destinationGuid, dataObject, effects);
            SVNodesDragDropInterception?.Invoke(this, dragDrop);
            return dragDrop.Effects;
        }

        public string GetEncryptionPassword(int nProjectHandle)
        {
            return encryptionPasswords.TryGetValue(nProjectHandle, out string stPassword) ? stPassword : null;
        }

        public void EnableEncryption(int nProjectHandle, string stPassword)
        {
            encryptionPasswords[nProjectHandle] = stPassword;
        }

        public void DisableEncryption(int nProjectHandle)
        {
            encryptionPasswords.Remove(nProjectHandle);
        }

        public bool IsObjectToModify(IMetaObject metaObject)
        {
            return metaObject != null && metaObject.IsToModify;
        }

        public string GetFullName(int nProjectHandle, Guid objectGuid)
        {
            return string.Join("/", GetPathNames(nProjectHandle, objectGuid));
        }

        public string GetDottedFullName(int nProjectHandle, Guid objectGuid)
        {
            return string.Join(".", GetPathNames(nProjectHandle, objectGuid));
        }

        private IEnumerable<string> GetPathNames(int nProjectHandle, Guid objectGuid)
        {
            var names = new List<string>();
            for (Guid guid = objectGuid; guid != Guid.Empty; guid = Find(nProjectHandle, guid).ParentObjectGuid)
            {
                names.Insert(0, Find(nProjectHandle, guid).Name);
            }
            return names;
        }

        internal void MoveObject(int nProjectHandle, Guid objectGuid, Guid newParentObjectGuid, int nIndex)
        {
            HostMetaObject metaObject = Find(nProjectHandle, objectGuid);
            HostMetaObject newParent = Find(nProjectHandle, newParentObjectGuid);
            if (metaObject.NodeParentGuid != Guid.Empty)
            {
                Find(nProjectHandle, metaObject.NodeParentGuid).subObjects.Remove(objectGuid);
            }
            newParent.subObjects.Insert(nIndex < 0 || nIndex > newParent.subObjects.Count ? newParent.subObjects.Count : nIndex, objectGuid);
            metaObject.NodeParentGuid = newParentObjectGuid;
            metaObject.ParentObjectGuid = ObjectParent(nProjectHandle, newParentObjectGuid);
        }

        private Guid ObjectParent(int nProjectHandle, Guid nodeParentGuid)
        {
            while (nodeParentGuid != Guid.Empty && Find(nProjectHandle, nodeParentGuid).Object is IFolderObject)
            {
                nodeParentGuid = Find(nProjectHandle, nodeParentGuid).ParentObjectGuid;
            }
            return nodeParentGuid;
        }

        private HostMetaObject Find(int nProjectHandle, Guid objectGuid)
        {
            if (!projects.TryGetValue(nProjectHandle, out var objects))
            {
                throw new InvalidProjectHandleException(string.Format("No project {0}.", nProjectHandle));
            }
            if (objects.TryGetValue(objectGuid, out HostMetaObject metaObject))
            {
                return metaObject;
            }
            throw new InvalidObjectGuidException(string.Format("No object {0} in project {1}.", objectGuid, nProjectHandle));
        }
    }
}
