// Stand-in for the host IDE platform: the objects of the open projects.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Objects
{
    public interface IObjectManager
    {
        event ObjectEventHandler ObjectAdded;

        event ObjectModifiedEventHandler ObjectModified;

        event ObjectEventHandler ObjectRemoved;

        IMetaObjectStub GetMetaObjectStub(int nProjectHandle, Guid objectGuid);

        IMetaObject GetObjectToRead(int nProjectHandle, Guid objectGuid);

        IMetaObject GetObjectToModify(int nProjectHandle, Guid objectGuid);

        IMetaObject GetObjectToModify(IMetaObject metaObject);

        void SetObject(IMetaObject metaObject, bool bCommit, object editor = null);

        bool ExistsObject(int nProjectHandle, Guid objectGuid);

        Guid[] GetAllObjects(int nProjectHandle);

        Guid[] GetAllObjects(int nProjectHandle, string stName);

        Guid[] GetAllObjects(int nProjectHandle, string[] path);

        Guid AddObject(int nProjectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string stName, int nIndex = -1);

        void RemoveObject(int nProjectHandle, Guid objectGuid);

        IStructuredView GetStructuredView(int nProjectHandle, Guid structuredViewGuid);

        bool IsObjectToModify(IMetaObject metaObject);

        string GetFullName(int nProjectHandle, Guid objectGuid);

        string GetDottedFullName(int nProjectHandle, Guid objectGuid);

        event EventHandler<ObjectAddingEventArgs> ObjectAdding;
        event EventHandler<ObjectCancelEventArgs> ObjectRemoving;
        event EventHandler<ObjectRenamingEventArgs> ObjectRenaming;
        event EventHandler<ProjectLoadingEventArgs> ProjectLoading;
        event EventHandler<ProjectLoadedEventArgs> ProjectLoaded;
        event EventHandler<ProjectSavedEventArgs> ProjectSaved;
        event EventHandler<ProjectClosingEventArgs> ProjectClosing;
        IObjectFactoryManager ObjectFactoryManager { get; }
        IUndoManager GetUndoManager(int nProjectHandle);
        void RenameObject(int nProjectHandle, Guid objectGuid, string stNewName);
        List<IObject> GetAllObjectsOfApplication(int nProjectHandle, Type objectType, Guid applicationGuid, bool bOnlyDirectChildren);
    }
}
