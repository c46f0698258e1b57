/*
 * Extension methods that query the object manager's tree of meta object stubs. They filter a
 * project's objects by type, walk parent GUIDs toward the root, and combine both to find objects
 * of a type below a given ancestor. The results are lazy LINQ or iterator sequences, so each
 * enumeration reads the stubs from the object manager again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
	public static class ObjectManagerExtensions
	{
		/// <summary>
		/// returns IMetaObjectStub which can cast to given type
		/// </summary>
		public static IEnumerable<IMetaObjectStub> GetAllMetaObjectStubs<T>( this IObjectManager objectMgr, int nProjectHandle )
		{
			// IsAssignableFrom also accepts subclasses and implementers of T, not just the exact
			// type.
			return	from gd in objectMgr.GetAllObjects( nProjectHandle )
					let mos = objectMgr.GetMetaObjectStub( nProjectHandle, gd )
					where typeof( T ).IsAssignableFrom( mos.ObjectType )
					select mos;
		}

		/// <summary>
		/// get list of all guids, they specify all ancestors the node has, starting with the nearest ancesdor
		/// </summary>
		static public IEnumerable<Guid> GetAllAncestorObjectGuids( this IObjectManager objectMgr, IMetaObjectStub mos )
		{
			var curMos = mos;
			// The object itself is never yielded, and the walk ends at the stub whose parent is
			// Guid.Empty. For example, A under B under root C yields B and then C.
			while ( curMos.ParentObjectGuid != Guid.Empty ) {
				curMos = objectMgr.GetMetaObjectStub( curMos.ProjectHandle, curMos.ParentObjectGuid );
				yield return curMos.ObjectGuid;
			}
		}

		static public bool HasAncestor( this IObjectManager objectMgr, int nProjectHandle, Guid objectGuid, Guid ancestorObjectGuid )
		{
			var curMos = objectMgr.GetMetaObjectStub( nProjectHandle, objectGuid );
			// An unknown object gives false rather than an error.
			return curMos != null ? HasAncestor( objectMgr, curMos, ancestorObjectGuid ) : false;
		}

		static public bool AnyAncestor<T>( this IObjectManager objectMgr, int nProjectHandle, Guid objectGuid )
		{
			var curMos = objectMgr.GetMetaObjectStub( nProjectHandle, objectGuid );
			// Each ancestor GUID is turned back into a stub, and Any stops at the first one whose
			// type is assignable to T. The object itself is not tested.
			return curMos != null ? GetAllAncestorObjectGuids( objectMgr, curMos ).Select( gdAncestor => APEnvironment.ObjectMgr.GetMetaObjectStub( nProjectHandle, gdAncestor ) ).Any( mosAncestor => typeof( T ).IsAssignableFrom( mosAncestor.ObjectType ) )
									: false;
		}

		static public bool HasAncestor( this IObjectManager objectMgr, IMetaObjectStub mos, Guid ancestorObjectGuid )
		{
			// Any stops the ancestor walk as soon as the GUID is found.
			return objectMgr.GetAllAncestorObjectGuids( mos ).Any( gd => gd == ancestorObjectGuid );
		}

		/// <summary>
		/// filter IMetaObjectStubs for type and Ancestor objectGuid
		/// </summary>
		static public IEnumerable<IMetaObjectStub> GetAllMetaObjectStubs<T>( this IObjectManager objectMgr, int nProjectHandle, Guid ancestorObjectGuid )
		{
			// For every stub of type T in the project, the whole ancestor chain is walked, so the
			// cost grows with the number of objects times the tree depth.
			return from mos in objectMgr.GetAllMetaObjectStubs<T>( nProjectHandle )
			       where objectMgr.HasAncestor( mos, ancestorObjectGuid )
			       select mos;
		}

		/// <summary>
		/// filter for propertyp ObjectGuid
		/// </summary>
		static public IEnumerable<Guid> GetAllObjects<T>( this IObjectManager objectMgr, int nProjectHandle, Guid ancestorObjectGuid )
		{
			return from mos in objectMgr.GetAllMetaObjectStubs<T>( nProjectHandle, ancestorObjectGuid )
					select mos.ObjectGuid;
		}

		static public Guid GetParentObjectGuid( this IObjectManager objectMgr, int nProjectHandle, Guid objectGuid )
		{
			var mos = objectMgr.GetMetaObjectStub( nProjectHandle, objectGuid );
			// Guid.Empty is returned both for unknown objects and for objects at the root.
			return mos != null ? mos.ParentObjectGuid : Guid.Empty;
		}
	}
}
