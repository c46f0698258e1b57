/*
 * Gathers helpers that decide where cam objects may be placed and that check names, plus a plain
 * container for cam data. AcceptsParentObject asks every registered permission and succeeds if any
 * one allows the parent. CAMObjectPermissionSM uses FindDeviceObject, which walks up the object
 * tree through FindParentObjectOfType. CAMDataContent holds constructor values in public fields.
 */
using System;
using System.Collections;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.LanguageModel;
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using System.Text;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Collection of helpful functions.
	/// </summary>
	static class Common
	{
		public static bool AcceptsChildObject(Type childObjectType)
		{
			return true;
		}

		public static bool AcceptsParentObject(IObject parentObj)
		{
			// Any stops at the first permission that allows creation; with no permissions
			// registered the result is false.
			return APEnvironment.CreateCAMObjectPermissions().Any(p => p.AllowCreationBelow(parentObj));
		}

		internal static bool IsMotionDisabled(IDeviceObject5 devObj)
		{
			return APEnvironment.SoftMotionPLCSettings.IsSoftMotionDisabled(devObj);
		}

		public static bool AcceptsTopLevel(int nProjectHandle)
		{
			IProject projLibrary = APEnvironment.Engine.Projects.GetProjectByHandle(nProjectHandle);
			return projLibrary != null && projLibrary.Path.EndsWith("library", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Search IDeviceObject
		/// </summary>
		/// <param name="obj">start searching here</param>
		/// <returns>IDeviceObject or NULL</returns>
		public static IDeviceObject FindDeviceObject(IObject obj)
		{
			if (obj == null)
			{
				return null;
			}

			IMetaObject moObj = obj.MetaObject;

			return (IDeviceObject)FindParentObjectOfType(typeof(IDeviceObject), moObj.ProjectHandle, moObj.ObjectGuid);
		}

		/// <summary>
		/// Search for parent object of specified type
		/// </summary>
		/// <param name="t">type of object (must implement IObject)</param>
		/// <param name="nProjHandle">object from project</param>
		/// <param name="gdObj">object guid</param>
		/// <returns>parent object or NULL</returns>
		public static IObject FindParentObjectOfType(Type t, int nProjHandle, Guid gdObj)
		{
			// The recursion stops here when a parent guid is Guid.Empty, and the result is null.
			if (gdObj == Guid.Empty)
			{
				return null;
			}

			IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjHandle, gdObj);
			// The starting object is tested first, so an object of the requested type is returned
			// as its own result. Otherwise the walk continues with its parent.
			if (ReflectionHelper.CheckImplementsInterface(stub.ObjectType, t.FullName))
			{
				return APEnvironment.ObjectMgr.GetObjectToRead(nProjHandle, gdObj).Object;
			}
			else
			{
				return FindParentObjectOfType(t, nProjHandle, stub.ParentObjectGuid);
			}
		}

		public static bool CheckIdentifier(string stName)
		{
			IScanner l = APEnvironment.LanguageModelMgr.CreateScanner(stName, true, true, true, true);
			Debug.Assert(l != null);
			IToken t;
			// Succeeds when the scanner's Match for an Identifier token returns a positive value;
			// the matched token is discarded.
			return (l.Match(TokenType.Identifier, true, out t) > 0);
		}

		/// <summary>
		/// all characters within the string are ASCII-characters
		/// </summary>
		public static bool IsASCII(string st)
		{
			// UTF-8 encodes U+0000 to U+007F in one byte and every other character in more, so the
			// counts match only for pure ASCII. For example, "abc" gives 3 bytes and 3 characters,
			// while "ä" gives 2 bytes for 1 character.
			return Encoding.UTF8.GetByteCount(st) == st.Length;
		}
	}

	/// <summary>
	/// CamDataContent
	/// </summary>
	class CAMDataContent : ICAMDataContent
	{
		public CAMArea _Dimension;
		public bool _Periodic;
		public double _Period;
		public ArrayList _Segments;
		public uint _ContinuityRequirements;
		public ArrayList _TappetTracks;
		public CAMProperty _Properties;

		public CAMDataContent(string Name, CAMArea Dimension, bool Periodic, double Period,
			ArrayList Segments, uint ContinuityRequirements, ArrayList TappetTracks,
			CAMProperty Properties)
		{
			_Dimension = Dimension;
			_Periodic = Periodic;
			_Period = Period;
			_Segments = Segments;
			_ContinuityRequirements = ContinuityRequirements;
			_TappetTracks = TappetTracks;
			_Properties = Properties;
		}
	}
}
