using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// Helpers for the object model: walking the object tree, and the drives an axis group maps.
	/// </summary>
	internal static class OH
	{
		public static IMetaObjectStub GetStub(int nProj, Guid gdObj)
		{
			return APEnvironment.ObjectMgr.GetMetaObjectStub(nProj, gdObj);
		}

		public static T Resolve<T>(IMetaObjectStub mos)
		{
			return (T)APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object;
		}

		public static bool HasObjType<T>(IMetaObjectStub mos)
		{
			return typeof(T).IsAssignableFrom(mos.ObjectType);
		}

		public static IEnumerable<IMetaObjectStub> EnumChildren(IMetaObjectStub mos)
		{
			return mos.SubObjectGuids.Select(gd => GetStub(mos.ProjectHandle, gd));
		}

		/// <summary>
		/// The parent, its parent and so on up to the top-level object; the object itself is not
		/// included.
		/// </summary>
		public static IEnumerable<IMetaObjectStub> EnumAncestors(IMetaObjectStub mos)
		{
			for (Guid gd = mos.ParentObjectGuid; gd != Guid.Empty; )
			{
				IMetaObjectStub parent = GetStub(mos.ProjectHandle, gd);
				yield return parent;
				gd = parent.ParentObjectGuid;
			}
		}

		/// <summary>
		/// The objects of type T in the tree below and including the object, depth first.
		/// </summary>
		public static IEnumerable<IMetaObjectStub> EnumTreeTS<T>(IMetaObjectStub mos)
		{
			return Fun.Filter(HasObjType<T>, Fun.DFS(mos, EnumChildren, Fun.DFSOrder.Pre));
		}

		public static IEnumerable<IMetaObjectStub> EnumRoots<T>(int nProj)
		{
			return APEnvironment.ObjectMgr.GetAllObjects(nProj).Select(gd => GetStub(nProj, gd))
				.Where(mos => mos.ParentObjectGuid == Guid.Empty && HasObjType<T>(mos));
		}

		/// <summary>
		/// The top-most device above or at the object, Guid.Empty if there is none.
		/// </summary>
		public static Guid FindRootDevice(IMetaObjectStub mos)
		{
			IMetaObjectStub root = Fun.Join(new[] { mos }, EnumAncestors(mos)).LastOrDefault(HasObjType<IDeviceObject>);
			return root == null ? Guid.Empty : root.ObjectGuid;
		}

		/// <summary>
		/// A drive is a device with a child connector of a SoftMotion drive module type.
		/// </summary>
		public static bool IsAxisDevice(IMetaObjectStub mos)
		{
			if (!HasObjType<IDeviceObject>(mos) || APEnvironment.StaticSoftMotionEditor == null)
			{
				return false;
			}
			IDeviceObject dev = Resolve<IDeviceObject>(mos);
			return dev.Connectors.OfType<IConnector>()
				.Any(con => con.ConnectorRole == ConnectorRole.Child && APEnvironment.StaticSoftMotionEditor.IsSMDriveModuleType(con.ModuleType));
		}

		/// <summary>
		/// The drive of the given name below the root device of the application, null if there is
		/// none; names are compared ignoring case, as IEC identifiers are.
		/// </summary>
		public static IMetaObjectStub FindDriveByName(int nProj, Guid gdApp, string stName)
		{
			if (string.IsNullOrEmpty(stName) || !APEnvironment.ObjectMgr.ExistsObject(nProj, gdApp))
			{
				return null;
			}
			Guid gdRoot = FindRootDevice(GetStub(nProj, gdApp));
			if (gdRoot == Guid.Empty)
			{
				return null;
			}
			return EnumTreeTS<IDeviceObject>(GetStub(nProj, gdRoot)).FirstOrDefault(mos => H.StrEqCI(mos.Name, stName) && IsAxisDevice(mos));
		}

		public static void OpenDriveEditor(int nProj, Guid gdApp, string stName)
		{
			IMetaObjectStub mos = FindDriveByName(nProj, gdApp, stName);
			var frame = APEnvironment.Engine.Frame;
			if (mos != null && frame != null)
			{
				Guid gdFactory = frame.ViewFactoryManager.GetDefaultEditorViewFactory(mos.ObjectType, mos.EmbeddedObjectTypes);
				if (gdFactory != Guid.Empty)
				{
					frame.OpenEditorView(APEnvironment.ObjectMgr.GetObjectToRead(nProj, mos.ObjectGuid), gdFactory);
				}
			}
		}

		/// <summary>
		/// The name of the task all axes of the group run in, "" if it cannot be determined.
		/// </summary>
		public static string DetermineBusTaskName(IAxisGroupObject ag)
		{
			Guid gdTask = APEnvironment.CreateAxisGroupHelper().DetermineBusTask(ag);
			int nProj = ag.MetaObject.ProjectHandle;
			return gdTask != Guid.Empty && APEnvironment.ObjectMgr.ExistsObject(nProj, gdTask) ? GetStub(nProj, gdTask).Name : "";
		}
	}
}
