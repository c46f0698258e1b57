/*
 * Exposes the kinematics scanning as a registered system component. Each lookup method forwards to
 * ScanLanguageModel or CH, and the properties return ScanLanguageModel's name and vendor
 * constants. EnforcePrecompileComplete uses LengthyOp to show progress while building every
 * precompile context when PL reports that the project is not loaded yet.
 */
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
	[SystemInterface ("_3S.ElreVia.AxisGroupObject.IKinematicFBUtils")]
	[TypeGuid ("{BB32F9D1-17DC-4F79-91AF-03B29C5592DD}")]
	internal class KinematicFBUtils : IKinematicFBUtils2
	{
		#region IKinematicFBUtils

		public string KinematicInterfaceName
		{
			get { return ScanLanguageModel.INTERFACE_KINEMATIC; }
		}

		public string PositionKinematicInterfaceName
		{
			get { return ScanLanguageModel.INTERFACE_POSITION_KINEMATIC; }
		}

		public string ToolKinematicInterfaceName
		{
			get { return ScanLanguageModel.INTERFACE_TOOL_KINEMATIC; }
		}

		public string Vendor3S
		{
			get { return ScanLanguageModel.VENDOR_3S; }
		}

		public string VendorCDS
		{
			get { return ScanLanguageModel.VENDOR_CDS; }
		}

		public bool ExtendsFB (ISignature2 sig, string stLibTitle, string stLibVendor, string stFBName)
		{
			return CH.ExtendsFB (sig, stLibTitle, stLibVendor, stFBName);
		}

		public IKinematicFB FindKinematicFB (System.Guid gdApp, string stFBName)
		{
			return ScanLanguageModel.FindKinematicFB (gdApp, stFBName);
		}

		public bool IsKinematicFBSignature (ISignature sig, string stInterfaceName)
		{
			return ScanLanguageModel.IsKinematicFBSignature (sig, stInterfaceName);
		}

		public IEnumerable<IKinematicFB> LookupKinematics (int nProj, System.Guid gdApp, string stInterfaceName)
		{
			return ScanLanguageModel.LookupKinematics (nProj, gdApp, stInterfaceName);
		}

		/// <summary>
		/// Returns true at once when the project is already loaded. Otherwise it forces all
		/// precompile contexts under an abortable progress operation and returns the loaded state
		/// afterwards, which can still be false, for example after the user aborts.
		/// </summary>
		public bool EnforcePrecompileComplete ()
		{
			if (!PL.IsProjectLoaded ())
			{
				using (var l = new LengthyOp (APEnvironment.Engine.StartLengthyOperation ()))
				{
					l.Callback.Abortable = true;
					CH.PCU.EnforcePresenceOfAllPreCompileContexts (l.Callback);
				}
				return PL.IsProjectLoaded ();
			}
			else
				return true;
		}
		#endregion
	}

	/// <summary>
	/// Wraps a progress callback so that a using block calls Finish even if the work inside throws.
	/// </summary>
	internal class LengthyOp : System.IDisposable
	{
		private IProgressCallback m_cb;

		public LengthyOp (IProgressCallback cb)
		{
			m_cb = cb;
		}
		public IProgressCallback Callback
		{
			get { return m_cb; }
		}


		public void Dispose ()
		{
			m_cb.Finish ();
			m_cb = null;
		}
	}

}
