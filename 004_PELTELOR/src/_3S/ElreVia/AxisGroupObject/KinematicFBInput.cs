/*
 * Pairs a kinematic FB signature with one of its primitive-typed inputs and derives the
 * parameter's unit and initial value text on demand.
 */
using System.Diagnostics;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
	// This type is effectively an implementation detail of KinematicFBUtils - so hide it.
	[DebuggerDisplay ("{Signature.OrgName}.{Variable.OrgName}")]
	internal class KinematicFBInput : IKinematicFBInput
	{
		public KinematicFBInput (ISignature2 s, IVariable v)
		{
			m_sig = s;
			m_var = v;
		}


		#region IKinematicFBInput

		public ISignature2 Signature
		{
			get { return m_sig; }
		}

		public IVariable Variable
		{
			get { return m_var; }
		}

		/// <summary>
		/// The unit comes from KinParamUnitAttribute on the variable. Without the attribute it is
		/// an empty string.
		/// </summary>
		public string Unit
		{
			get
			{
				if (KinParamUnitAttribute.TryGetValue (m_var, out string stUnit))
				{
					return stUnit;
				}
				return "";
			}
		}

		public string InitialValue
		{
			get
			{
				// See if there is an explicit initial value
				ILiteralValue litValOrNull = CH.DetermineInitialValue (LibH.GetProjectById (Signature.LibraryPath).Handle, Signature, Variable);
				if (litValOrNull != null)
				{
					return CH.LiteralValueToString (litValOrNull);
				}
				return "";
			}
		}

		#endregion

		#region Data

		private ISignature2 m_sig;
		private IVariable m_var;

		#endregion
	}
}
