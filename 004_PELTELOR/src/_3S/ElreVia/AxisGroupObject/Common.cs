using System;
using System.Diagnostics;
using System.Text;
using System.Drawing;
using System.Xml;

using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.AxisGroupObject
{
	internal static class Common
	{
		public static bool AcceptsChildObject(Type childObjectType)
		{
			return true;
		}

		/// <summary>
		/// Check whether axis group object type can be created on the given element.
		/// </summary>
		/// <param name="parentObj">Device tree element to check.</param>
		/// <returns><see langword="true"/> if an axis group object can be created on the given element, otherwise <see langword="false"/>.</returns>
		public static bool AllowCreationBelow(IObject parentObj)
		{
			if (parentObj == null) return false;

			// The direct cast throws if the device found implements IDeviceObject but not
			// IDeviceObject5; null passes through.
			IDeviceObject5 devObj = (IDeviceObject5)FindDeviceObject(parentObj);
			string stInterface = typeof(_3S.ElreVia.ApplicationObject.IApplicationObject).FullName;
			// All three must hold: a device above the parent, a parent that is an application, and
			// motion not disabled on that device.
			return devObj != null
				&& ReflectionHelper.CheckImplementsInterface(parentObj, stInterface)
				&& !IsMotionDisabled(devObj);
		}

		public static bool AcceptsParentObject(IObject parentObj)
		{
			return AllowCreationBelow(parentObj);
		}

		internal static bool IsMotionDisabled(IDeviceObject5 devObj)
		{
			return APEnvironment.SoftMotionPLCSettings.IsSoftMotionDisabled(devObj);
		}

		public static bool AcceptsTopLevel(int nProjectHandle) 
		{
			IProject prj = APEnvironment.Engine.Projects.GetProjectByHandle(nProjectHandle);
			if (prj == null)
				return false;
			// Only a project whose path ends in "library" (case ignored) accepts the object at top
			// level.
			return prj.Path.EndsWith("library", StringComparison.OrdinalIgnoreCase);
		}


		public static void UpdateNavigatorControlNodes(params Guid[] gds)
		{
			if (APEnvironment.Engine.Frame != null)
			{
				foreach (IView view in APEnvironment.Engine.Frame.GetViews())
				{
					INavigatorControl nc = view as INavigatorControl;
					if (nc != null)
						nc.UpdateNodes(gds);
				}
			}
		}

		public static IDeviceObject FindDeviceObject(IObject obj)
		{
			if (obj == null) return null;

			IMetaObject mo = obj.MetaObject;
			// The search includes the object itself, so a device passed in is returned as itself.
			return OH.FindParentObjectOfType<IDeviceObject>(mo.ProjectHandle, mo.ObjectGuid);
		}


		/// <summary>
		/// Find device by name
		/// </summary>
		/// <param name="nProj"></param>
		/// <param name="gdParent"></param>
		/// <param name="stDeviceName"></param>
		/// <returns></returns>
		internal static IDeviceObject2 FindDeviceObjectByName(int nProj, Guid gdParent, string stDeviceName) 
		{
			IMetaObjectStub mosDevice = Fun.Find(
				(IMetaObjectStub mos) => OH.HasName(stDeviceName, mos) && OH.HasType<IDeviceObject2>(mos),
				OH.SubObjectStubs(nProj, gdParent));
			if (mosDevice == null)
				return null;
			return OH.Resolve<IDeviceObject2>(mosDevice);
		} // FindDeviceObjectByName

		/// <summary>
		/// Checks whether an identifier is a valid one.
		/// </summary>
		/// <param name="stName">The name to check.</param>
		/// <returns><code>true</code> if <paramref name="stName"/> is a valid identifier, otherwise <code>false</code>.</returns>
		public static bool CheckIdentifier(string stName)
		{
			IToken token;
			// A positive match count means the scanner read an identifier. The whole string is not
			// checked, so trailing text after the identifier may still pass.
			return APEnvironment.LanguageModelMgr.CreateScanner(stName, true, true, true, true).Match(TokenType.Identifier, true, out token) > 0;
		}
		
		public static bool IsASCII(string st)
		{
			Debug.Assert(st != null);
			// UTF-8 uses one byte per character only for ASCII, so the byte count equals the
			// length exactly when every character is ASCII. For "aé" this gives 3 bytes against a
			// length of 2.
			int cnt = Encoding.UTF8.GetByteCount(st);
			return cnt == st.Length;		
		}

		public static Guid GetDeviceBusTask(IDeviceObject2 dev)
		{
			Guid gdBusTask = Guid.Empty;
			// For a slot device, the device plugged into the slot is asked for the bus task.
			IDeviceObject devEff = (dev is ISlotDeviceObject) ? ((ISlotDeviceObject)dev).GetDeviceObject() : dev;
			IGenericInterfaceExtensionProvider gip = devEff as IGenericInterfaceExtensionProvider;
			if (gip != null && gip.IsFunctionAvailable("GetBusTask"))
			{
				XmlDocument xmlInput = new XmlDocument();
				XmlNode nodeInput = xmlInput.CreateElement("Input");
				xmlInput.AppendChild(nodeInput);

				XmlDocument xmlResult = gip.CallFunction("GetBusTask", xmlInput);
				// The reply is expected to hold the GUID as the text of its root element; a
				// missing or malformed reply throws.
				gdBusTask = XmlConvert.ToGuid(xmlResult.DocumentElement.InnerText);
			}
			return gdBusTask;
		}

		public static Guid GetDeviceGuid(IMetaObject mo)
		{
			IMetaObjectStub mosDevice = OH.FindParentObjectStubOfType<IDeviceObject>(mo.ProjectHandle, mo.ObjectGuid);
			return mosDevice == null ? Guid.Empty : mosDevice.ObjectGuid;
		} // GetDeviceGuid

		public static uint DetermineUniqueAxisGroupId()
		{
			IProject prj = APEnvironment.Engine.Projects.PrimaryProject;
			if (prj == null)
				return 1; // NOBODY will see this so let's make it easy

			uint ui = 0;
			foreach(IAxisGroupObject ao in OH.AllObjects<IAxisGroupObject>(prj.Handle))
			{
				ui = Math.Max(ui, ao.Id);
			}
			// The ids are max+1 rather than the lowest unused value, so gaps left by deleted
			// objects are never reused. An empty project gives 1.
			return ui + 1;
		} // DetermineUniqueAxisGroupId
		
		static readonly string RESOURCE_NAME_SPACE = "PELTELOR.ElreVia.AxisGroupObject.Resources.";

		public static Icon LoadIcon(string stResourceName)
		{
			return APEnvironment.Engine.ResourceManager.GetIcon(typeof(AxisGroupObject), RESOURCE_NAME_SPACE + stResourceName);
		} // LoadIcon

		public static bool IsLoggedIn(Guid gdApp)
		{
			IOnlineApplication oa = APEnvironment.OnlineMgr.GetApplication(gdApp);
			return oa != null && oa.IsLoggedIn;
		}

		#region Math
		/// <summary>
		/// min must not exceed max. For example, Clamp(0, 12, 9) gives 9 and Clamp(0, -3, 9) gives
		/// 0.
		/// </summary>
		public static T Clamp<T>(T min, T val, T max) where T : IComparable<T> 
		{
			return MaxT(min, MinT(val, max));
		} // Clamp

		public static T MinT<T>(T v1, T v2) where T : IComparable<T>
		{
			return (v1.CompareTo(v2) <= 0) ? v1 : v2;
		} // MinT

		public static T MaxT<T>(T v1, T v2) where T : IComparable<T>
		{
			return (v1.CompareTo(v2) >= 0) ? v1 : v2;
		} // MaxT
		#endregion Math

		/// <summary>
		/// This method takes the parameters from <c>ITextEditor.TextSelector</c> and
		/// normalizes things. In particular, user-input is validated and string-indices
		/// are clamped w.r.t. <c>nTextLen</c>. 
		/// 
		/// <c>(-1, 1) =&gt; (0, 1)</c>
		/// <c>(0, 1) =&gt; (0, 1)</c>
		/// <c>(0, 0) =&gt; (0, 0)</c>
		/// <c>(1, -1) =&gt; (0, 1)</c>
		/// <c>(10, -5) =&gt; (5, 5)</c>
		/// <c>(11, 15) =&gt; (11, 11)</c>
		/// </summary>
		/// <param name="nStartOffset"></param>
		/// <param name="nLength"></param>
		/// <param name="nTextLen"></param>
		/// <param name="nStartOffsetN"></param>
		/// <param name="nLengthN"></param>
		public static void NormalizeSelection(int nStartOffset, int nLength, int nTextLen, out int nStartOffsetN, out int nLengthN)
		{
			// With a negative length the selection reaches backwards, so its start becomes offset
			// + length. For example, (10, -5) starts at 5.
			if (nTextLen == 0)
				nStartOffsetN = 0;
			else if (nLength > 0)
				nStartOffsetN = Clamp(0, nStartOffset, nTextLen - 1);
			else
				nStartOffsetN = Clamp(0, nStartOffset + nLength, nTextLen - 1);
			// The length is cut to what remains after the start. With a text length of 11, an
			// offset of 11 clamps to 10 and the length becomes 1.
			nLengthN = Math.Min(Math.Abs(nLength), nTextLen - nStartOffsetN);
		} // NormalizeSelection

	} // Common
}
