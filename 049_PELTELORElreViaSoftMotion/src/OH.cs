/*
 * Wraps the host object manager so callers can look up project objects by project handle and guid,
 * check their types, read them, and walk the object tree. Structure and type checks use metadata
 * stubs; a full object is read only in Resolve. Tree walks turn each stub's sub-object guids back
 * into stubs, recursively for SubObjectStubs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibManObject;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// Helpers for the objects of a project, read through the object manager.
    /// </summary>
    internal static class OH
    {
        public static IMetaObjectStub GetStub(int nProj, Guid gdObj)
        {
            return APEnvironment.ObjectMgr.GetMetaObjectStub(nProj, gdObj);
        }

        public static bool Exists(int nProj, Guid gdObj)
        {
            return APEnvironment.ObjectMgr.ExistsObject(nProj, gdObj);
        }

        public static IMetaObjectStub StubFromObject(IObject obj)
        {
            return GetStub(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid);
        }

        /// <summary>
        /// The object read from the object manager, or the default when it is gone or of another type.
        /// </summary>
        public static T Resolve<T>(int nProj, Guid gdObj)
        {
            // Checking existence first means a guid that is gone yields the default without asking
            // the object manager to read it.
            if (!Exists(nProj, gdObj))
                return default(T);
            return APEnvironment.ObjectMgr.GetObjectToRead(nProj, gdObj).Object is T obj ? obj : default(T);
        }

        public static T Resolve<T>(IMetaObjectStub mos)
        {
            return Resolve<T>(mos.ProjectHandle, mos.ObjectGuid);
        }

        public static bool HasType<T>(IMetaObjectStub mos)
        {
            // A null stub or one without a type gives false; assignability lets subtypes and
            // implementing types match too.
            return mos != null && mos.ObjectType != null && typeof(T).IsAssignableFrom(mos.ObjectType);
        }

        public static bool IsRoot(IMetaObjectStub mos)
        {
            // A root object has the empty guid as its parent.
            return mos.ParentObjectGuid == Guid.Empty;
        }

        public static bool IsAppGuid(Guid gdObj, int nProj)
        {
            return Exists(nProj, gdObj) && HasType<IApplicationObject>(GetStub(nProj, gdObj));
        }

        public static IEnumerable<IMetaObjectStub> EnumFromGuids(int nProj, IEnumerable<Guid> gdObjs)
        {
            // Select is deferred, so each stub is fetched only when the sequence is enumerated.
            return gdObjs.Select(gd => GetStub(nProj, gd));
        }

        public static IEnumerable<IMetaObjectStub> EnumChildren(IMetaObjectStub mos)
        {
            return EnumFromGuids(mos.ProjectHandle, mos.SubObjectGuids);
        }

        /// <summary>
        /// Every object below the given one, depth first; the object itself is not included.
        /// </summary>
        public static IEnumerable<IMetaObjectStub> SubObjectStubs(IMetaObjectStub mos)
        {
            // Each child comes before its own descendants: for children B (with child C) and D,
            // the order is B, C, D.
            return EnumChildren(mos).SelectMany(child => new[] { child }.Concat(SubObjectStubs(child)));
        }

        public static IEnumerable<IMetaObjectStub> EnumRoots<T>(int nProj)
        {
            // Fetches a stub for every object of the project, then keeps the roots whose type
            // matches T.
            return EnumFromGuids(nProj, APEnvironment.ObjectMgr.GetAllObjects(nProj)).Where(mos => IsRoot(mos) && HasType<T>(mos));
        }

        public static IObject GetLibManApp(int nProj, Guid gdApp)
        {
            // Searches only the direct children of the application and takes the first library
            // manager found.
            IMetaObjectStub mosLibMan = EnumChildren(GetStub(nProj, gdApp)).FirstOrDefault(HasType<ILibManObject>);
            return mosLibMan == null ? null : Resolve<IObject>(mosLibMan);
        }

        /// <summary>
        /// The cast throws if the object manager does not implement IObjectManager2.
        /// </summary>
        public static void RemoveWithoutParentChecks(IObject obj)
        {
            ((IObjectManager2)APEnvironment.ObjectMgr).RemoveObjectWithoutParentCheck(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid);
        }
    }
}
