/*
 * Creates and releases online watches on variables below a drive instance, and formats watched
 * values as text. Invalid values are shown as the state name in angle brackets, for example
 * "<Invalid>" style markers.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.LanguageModel;
using System.Windows.Forms;
using System.Globalization;

namespace _3S.ElreVia.AxisGroupEditor
{
	internal static class Watch
	{
		static public IList<IOnlineVarRef> Create(IEnumerable<Tuple<string, OnlineVarRefEventHandler>> vars, Guid gdApp, string stDriveInstPath)
		{
			// An empty application GUID yields an empty list, with no watches created.
			List<IOnlineVarRef> lREs = new List<IOnlineVarRef>();
			if (gdApp != Guid.Empty)
			{
				foreach (var var in vars)
				{
					try
					{
						// The path is the instance path, a dot, then the variable name; "Drive"
						// and "fPos" give "Drive.fPos".
						IVarRef vr = APEnvironment.LanguageModelMgr.GetVarReference(gdApp, stDriveInstPath + "." + var.Item1);

						IOnlineVarRef reference = APEnvironment.OnlineMgr.CreateWatch(vr);
						reference.Changed += var.Item2;
						lREs.Add(reference);

						// The handler runs once right away, so its display reflects the current
						// state before any Changed event.
						var.Item2(reference);
					}
					catch { }
				}
			}

			return lREs;
		}

		/// <summary>
		/// Every watch returned by Create is meant to be passed here.
		/// </summary>
		static public void Release(IEnumerable<IOnlineVarRef> ovrs)
		{
			foreach (IOnlineVarRef var in ovrs)
			{
				var.Release();
			}
		}

		static public bool IsAppLoggedIn(Guid gdApp, IOnlineManager om)
		{
			IOnlineApplication olApp = om.GetApplication(gdApp);
			return olApp != null && olApp.IsLoggedIn;
		}

		static public string LREALToString(IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.Valid)
				return ((double)varRef.Value).ToString(NumberFormatInfo.InvariantInfo);
			return "<" + varRef.State.ToString() + ">";
		}

		static public string EnumToString(IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.Valid)
			{
				string st = (string)varRef.Value;
				// Keeps the text after the last dot: "STATE.standstill" becomes "standstill". With
				// no dot, the index is -1 and the whole string is returned.
				int nI = st.LastIndexOf('.');
				return st.Substring(nI + 1);
			}
			return "<" + varRef.State.ToString() + ">";
		}

		static public string AnyToString(IOnlineVarRef varRef)
		{
			if (varRef.State == VarRefState.Valid)
			{
				return varRef.Value.ToString();
			}
			return "<" + varRef.State.ToString() + ">";
		}
	}
}
