/*
 * Describes one kinematic function block found by ScanLanguageModel: its project handle, its
 * signature and the parameter inputs collected from it and its bases. Axis names and the position
 * or tool kinematics flags are not stored. They are worked out from the signature's attribute and
 * interfaces on each access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
	// This type is effectively an implementation detail of KinematicFBUtils - so hide it.
	[DebuggerDisplay ("{Signature.OrgName}")]
	internal class KinematicFB : IKinematicFB
	{
		public KinematicFB (int nProj, ISignature2 sig, IList<IKinematicFBInput> inputs)
		{
			m_nProj = nProj;
			m_sig = sig;
			m_inputs = inputs;
		}

		#region IKinematicFB

		public int ProjectHandle
		{
			get { return m_nProj; }
		}

		public ISignature2 Signature
		{
			get { return m_sig; }
		}

		public IList<string> AxisNames
		{
			get
			{
				// Without the attribute, a fresh empty array is returned, never null.
				if (KinAxesAttribute.TryGetValue (m_sig, out IList<string> axisNames))
				{
					return axisNames;
				}
				return new string [0];
			}
		}

		public IList<IKinematicFBInput> Inputs
		{
			get { return m_inputs; }
		}

		public bool IsPositionKinematics
		{
			// Both vendor constants are passed, so the interface is recognised under either vendor
			// string of the transformation library.
			get { return CH.ImplementsInterface (m_sig, ScanLanguageModel.TRAFO_LIB_TITLE, ScanLanguageModel.VENDOR_CDS, ScanLanguageModel.VENDOR_3S, ScanLanguageModel.INTERFACE_POSITION_KINEMATIC); }
		}

		public bool IsToolKinematics
		{
			get { return CH.ImplementsInterface (m_sig, ScanLanguageModel.TRAFO_LIB_TITLE, ScanLanguageModel.VENDOR_CDS, ScanLanguageModel.VENDOR_3S, ScanLanguageModel.INTERFACE_TOOL_KINEMATIC); }
		}

		/// <summary>
		/// The namespace comes from the library project that owns the signature, as seen from nProj
		/// and gdApp. It is prepended to OrgName as is, with no separator added here.
		/// </summary>
		public string GetQualifiedName (int nProj, Guid gdApp)
		{
			IProject projLib = LibH.GetProjectBySignature (Signature);
			string stNs = LibH.GetNamespaceFromLibProject (nProj, gdApp, projLib, CH.PCU.CreateLibInfo ());
			return stNs + Signature.OrgName;
		}

		#endregion

		#region Data

		private int m_nProj;
		private ISignature2 m_sig;
		private IList<IKinematicFBInput> m_inputs;

		#endregion
	}
}
