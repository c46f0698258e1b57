using System;

using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.AxisGroupObject
{
	/// <summary>
	/// Holds the OnlineVarRef's to the PLCOpen variables which provide the kernel state of the group.
	/// This class owns the var refs and releases them upon dispose.
	/// </summary>
	internal class AxisGroupVarRefs : IAxisGroupOnlineStatus, IDisposable
	{
		/// <summary>
		/// Guid of the axisgroup object.
		/// </summary>
		readonly Guid m_gd;
		/// <summary>
		/// OVR for axisgroup.m_plcopen_state
		/// </summary>
		readonly IOnlineVarRef m_ovrGroupState;
		/// <summary>
		/// OVR for axisgroup.m_license_state
		/// </summary>
		readonly IOnlineVarRef m_ovrLicenseState;
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="mosAG">The stub of the axisgroup</param>
		public AxisGroupVarRefs(IMetaObjectStub mosAG)
		{
			m_gd = mosAG.ObjectGuid;
			m_ovrGroupState = CreateOVR(mosAG.ParentObjectGuid, mosAG.Name + ".m_plcopen_state");
			m_ovrLicenseState = CreateOVR(mosAG.ParentObjectGuid, mosAG.Name + ".m_license_state");
			// If either watch could not be created, Dispose releases whichever one was, and the
			// throw keeps a half-built instance from reaching the caller.
			if (m_ovrGroupState == null || m_ovrLicenseState == null)
			{
				Dispose();
				throw new Exception("Could not create online var refs");
			}
			
			// Handlers are attached only after both watches exist, so the failure path above never
			// leaves a subscription behind.
			m_ovrGroupState.Changed += OnOVRChanged;
			m_ovrLicenseState.Changed += OnOVRChanged;
		}
		
		/// <summary>
		/// One of the OVR's changed its value.
		/// </summary>
		void OnOVRChanged(IOnlineVarRef varRef)
		{
			Common.UpdateNavigatorControlNodes(new[] { m_gd });
		}
		
		/// <summary>
		/// Determines wheter the var refs are in a valid state, that is the can return an online information.
		/// The ovr's are valid and we could convert the values.
		/// </summary>
		public bool IsValid
		{
			get
			{
				AxisGroupState GroupState;
				AxisGroupLicenseState LicenseState;
				return m_ovrGroupState.State == VarRefState.Ok
					&& TryCvtQualifiedEnum(m_ovrGroupState.Value, out GroupState)
					&& m_ovrLicenseState.State == VarRefState.Ok
					&& TryCvtQualifiedEnum(m_ovrLicenseState.Value, out LicenseState);
			}
		}

		/// <summary>
		/// Converts a qualified string of an enum constant to the constant.
		/// </summary>
		public static bool TryCvtQualifiedEnum<T>(object o, out T v) where T : struct
		{
			v = default(T);
			// Null and non-string values count as unconvertible, and v stays default(T).
			if (o == null || !(o is string)) return false;

			var st = (string)o;
			// Only the text after the last dot is parsed, e.g. "A.B.C" parses "C". With no dot,
			// LastIndexOf gives -1 and the whole string is parsed.
			var nSepIdx = st.LastIndexOf('.');
			return Enum.TryParse(st.Substring(nSepIdx + 1), out v);
		}


		AxisGroupState IAxisGroupOnlineStatus.GroupState
		{
			get
			{
				AxisGroupState s;
				return TryCvtQualifiedEnum(m_ovrGroupState.Value, out s) ? s : AxisGroupState.Invalid;
			}
		}

		AxisGroupLicenseState IAxisGroupOnlineStatus.LicenseState
		{
			get
			{
				AxisGroupLicenseState s;
				// An unconvertible licence value is reported as LicenseNotUsed, not as an error.
				return TryCvtQualifiedEnum(m_ovrLicenseState.Value, out s) ? s : AxisGroupLicenseState.LicenseNotUsed;
			}
		}


		static IOnlineVarRef CreateOVR(Guid gdApp, string stExpression)
		{
			IVarRef vr = APEnvironment.LanguageModelMgr.GetVarReference(gdApp, stExpression);
			return APEnvironment.OnlineMgr.CreateWatch(vr);
		}


		public void Dispose()
		{
			if (m_ovrGroupState != null)
			{
				m_ovrGroupState.Changed -= OnOVRChanged;
				m_ovrGroupState.Release();
			}
			if (m_ovrLicenseState != null)
			{
				m_ovrLicenseState.Changed -= OnOVRChanged;
				m_ovrLicenseState.Release();
			}
			// One last navigator refresh for the group runs after both watches are released.
			OnOVRChanged(null);
		}
	}
}
