/*
 * Wraps the object manager to walk a project's object tree: it fetches stubs by Guid, resolves
 * them into objects for reading or for modification, and filters them by type or by
 * case-insensitive name. Subtree walks visit a node before its children, and the parent search
 * climbs through ParentObjectGuid. There are two type tests: HasType matches an interface by its
 * full name through ReflectionHelper, while HasObjType uses Type.IsAssignableFrom.
 */
using System;
using System.Collections.Generic;

using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Various helper methods for the object model
	/// </summary>
	internal static class OH
	{
		/// <summary>
		/// Find an object in the tree starting at <c>gdParent</c> that has a given name and a specific type <c>T</c>.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="gdParent"></param>
		/// <returns></returns>
		public static Guid FindObjByName<T>(int nProj, Guid gdParent, string stObjName) 
		{
		 	// The walk includes gdParent itself, and the first pre-order match wins; Guid.Empty
		 	// means no match was found.
		 	IMetaObjectStub mos = Fun.Find(
				(IMetaObjectStub mos_) => HasName(stObjName, mos_) && HasObjType<T>(mos_),
				EnumTree(GetStub(nProj, gdParent)));
			return mos == null ? Guid.Empty : mos.ObjectGuid;
		} // FindObjByName

		public static int StrCmpCI(string st1, string st2)
		{
			// Uses the invariant culture and ignores case, so "Axis" and "AXIS" compare equal
			// regardless of the current culture.
			return string.Compare(st1, st2, StringComparison.InvariantCultureIgnoreCase);
		} // StrCmpCI

		public static bool StrEqCI(string st1, string st2)
		{
			return StrCmpCI(st1, st2) == 0;
		} // StrEqCI

		#region Object DFS
		public static IEnumerable<IMetaObjectStub> EnumTree(IMetaObjectStub root)
		{
			// A null root throws instead of yielding an empty sequence.
			if (root == null)
				throw new ArgumentNullException("EnumTree");
			return Fun.DFS(root, OH.EnumChildren, Fun.DFSOrder.Pre);
		} // EnumTree
		#endregion Object enum

		public static T FindParentObjectOfType<T>(int nProjHandle, Guid gdObj)
		{
			IMetaObjectStub mos = FindParentObjectStubOfType<T>(nProjHandle, gdObj);
			return mos == null ? default(T) : Resolve<T>(mos);
		}

		public static IMetaObjectStub FindParentObjectStubOfType<T>(int nProj, Guid gdObj)
		{
			// An empty Guid ends the climb, so the result is null when neither the object nor any
			// ancestor has type T.
			if (gdObj == Guid.Empty)
				return null;

			IMetaObjectStub mos = GetStub(nProj, gdObj);
			// The starting object itself is tested first, so an object of type T returns its own
			// stub.
			if (HasType<T>(mos))
				return mos;
			else
				return FindParentObjectStubOfType<T>(nProj, mos.ParentObjectGuid);
		} // FindParentObjectStubOfType

		#region SubObjectStubs
		/// <summary>
		/// Makes sure that each stub also is of type 'T'
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="mos"></param>
		/// <returns></returns>
		public static IEnumerable<IMetaObjectStub> SubObjectStubs<T>(IMetaObjectStub mos)
		{
			// Filters by assignability, not by interface name, unlike AllObjects and SubObjects.
			return Fun.Filter<IMetaObjectStub>(OH.HasObjType<T>, OH.SubObjectStubs(mos.ProjectHandle, mos.ObjectGuid));
		}

		/// <summary>
		/// Return the stub of an object together with all stubs below it
		/// </summary>
		/// <param name="nProj"></param>
		/// <param name="gdObj"></param>
		/// <returns></returns>
		public static IEnumerable<IMetaObjectStub> SubObjectStubs(int nProj, Guid gdObj)
		{
			// An empty Guid yields an empty sequence instead of a lookup.
			if (gdObj == Guid.Empty)
				return new IMetaObjectStub[0];
			IMetaObjectStub mos = GetStub(nProj, gdObj);
			// The order is the stub first, then each child's whole subtree in turn; for example, A
			// with children B (holding C) and D yields A, B, C, D.
			return Fun.Join(
				Fun.Tuple(new IMetaObjectStub[] { mos }),
				Fun.Join(
					Fun.Map(
						(Guid gd) => SubObjectStubs(nProj, gd),
						mos.SubObjectGuids)));
		} // SubObjectStubs
		#endregion SubObjectStubs

		#region AllObjStubs
		/// <summary>
		/// Return all object stubs in a project
		/// </summary>
		/// <param name="nProj"></param>
		/// <returns></returns>
		public static IEnumerable<IMetaObjectStub> AllObjectStubs(int nProj)
		{
			return Fun.Map((Guid gd) => GetStub(nProj, gd), APEnvironment.ObjectMgr.GetAllObjects(nProj));
		} // AllObjectStubs
		#endregion AllObjStubs

		#region AllObjs
		public static IEnumerable<T> AllObjects<T>(int nProj)
		{
			IEnumerable<IMetaObjectStub> os = AllObjectStubs(nProj);
			// HasType matches by interface full name, so T is expected to be an interface.
			IEnumerable<IMetaObjectStub> os1 = Fun.Filter((IMetaObjectStub mos) => HasType<T>(mos), os);
			IEnumerable<T> os2 = Fun.Map((IMetaObjectStub mos) => Resolve<T>(mos), os1);
			return os2;
		} // AllObjects

		public static IEnumerable<T> SubObjects<T>(int nProj, Guid gdParent)
		{
			// The result includes gdParent itself when it has type T.
			IEnumerable<IMetaObjectStub> os = SubObjectStubs(nProj, gdParent);
			IEnumerable<IMetaObjectStub> os1 = Fun.Filter((IMetaObjectStub mos) => HasType<T>(mos), os);
			IEnumerable<T> os2 = Fun.Map((IMetaObjectStub mos) => Resolve<T>(mos), os1);
			return os2;
		} // SubObjects
		#endregion AllObjs

		#region Resolve wrapper
		public static IMetaObjectStub GetStub(int nProj, Guid gd)
		{
			return APEnvironment.ObjectMgr.GetMetaObjectStub(nProj, gd);
		} // GetStub
		public static T Resolve<T>(IMetaObjectStub mos)
		{
			// Opens the object for reading only and casts it to T.
			return (T)APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object;
		} // Resolve

		public static T ResolveW<T>(IMetaObjectStub mos)
		{
			// Opens the object for modification; CreatePlanningTask follows this with SetObject on
			// the object's MetaObject to store the change.
			return (T)APEnvironment.ObjectMgr.GetObjectToModify(mos.ProjectHandle, mos.ObjectGuid).Object;
		} // ResolveW
		#endregion Resolve wrapper

		#region Type predicates
		public static bool HasType<T>(IMetaObjectStub mos)
		{
			return ReflectionHelper.CheckImplementsInterface(mos.ObjectType, typeof(T).FullName);
		} // HasType

		public static bool HasName(string stName, IMetaObjectStub mos)
		{
			return StrEqCI(stName, mos.Name);
		} // HasName
		#endregion Type predicates

		public static IEnumerable<IMetaObjectStub> EnumChildren(IMetaObjectStub mos)
		{
			return EnumFromGuids(mos.ProjectHandle, mos.SubObjectGuids);
		}

		public static IEnumerable<IMetaObjectStub> EnumFromGuids(int nProj, IEnumerable<Guid> gds)
		{
			// Bind1st fixes the project handle as GetStub's first argument, so each Guid maps to
			// its stub.
			return Fun.Map(Fun.Bind1st<int, Guid, IMetaObjectStub>(GetStub, nProj), gds);
		}

		#region EnumChildrenTS
		public static IEnumerable<IMetaObjectStub> EnumChildrenTS<T>(int nProj, Guid gdObj)
		{
			return EnumChildrenTS<T>(GetStub(nProj, gdObj));
		}

		public static IEnumerable<IMetaObjectStub> EnumChildrenTS<T>(IMetaObjectStub mos)
		{
			// Covers direct children only, unlike SubObjectStubs<T>, which covers the whole
			// subtree.
			return Fun.Filter(OH.HasObjType<T>, OH.EnumChildren(mos));
		}

		#region HasObjType
		public static bool HasObjType<T>(IMetaObjectStub mos)
		{
			// True when the object type equals T, derives from T, or implements T.
			return OH.IsAssignableFrom<T>(mos.ObjectType);
		}
		public static bool HasObjType<T>(int nProj, Guid gdObj)
		{
			return OH.HasObjType<T>(OH.GetStub(nProj, gdObj));
		}
		#endregion HasObjType

		#region Resolve
		/// <summary>
		/// Get an object, do not call SetObject automatically
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="nProj"></param>
		/// <param name="gdObj"></param>
		/// <returns></returns>
		public static T Resolve<T>(int nProj, Guid gdObj)
		{
			// Reads by project handle and Guid without needing a stub first.
			return (T)APEnvironment.ObjectMgr.GetObjectToRead(nProj, gdObj).Object;
		}
		#endregion Resolve

		public static bool IsAssignableFrom<T>(Type t)
		{
			return typeof(T).IsAssignableFrom(t);
		}
		#endregion EnumChildrenTS
	} // OH
}
