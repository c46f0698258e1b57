using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupEditor
{
	/// <summary>
	/// A kinematics function block as the editor shows it: its inputs (the parameters), its axes,
	/// and whether it is a position kinematics that may carry a tool kinematics.
	/// </summary>
	internal class KinematicFB
	{
		private readonly IKinematicFB m_kfb;

		public KinematicFB(IKinematicFB kfb)
		{
			m_kfb = kfb;
			inputs = kfb.Inputs.Select(input => new KinematicFBInput(input)).ToList();
		}

		/// <summary>
		/// The parameters in the order of their ids: the inputs of the base blocks first.
		/// </summary>
		public readonly IList<KinematicFBInput> inputs;

		public ISignature2 Signature
		{
			get { return m_kfb.Signature; }
		}

		public IList<string> AxisNames
		{
			get { return m_kfb.AxisNames; }
		}

		public bool IsPositionKinematics()
		{
			return m_kfb.IsPositionKinematics;
		}

		public string GetQualifiedName(int nProj, Guid gdApp)
		{
			return m_kfb.GetQualifiedName(nProj, gdApp);
		}
	}

	/// <summary>
	/// One parameter input of a kinematics function block.
	/// </summary>
	internal class KinematicFBInput
	{
		private readonly IKinematicFBInput m_input;

		public KinematicFBInput(IKinematicFBInput input)
		{
			m_input = input;
		}

		public IVariable Variable
		{
			get { return m_input.Variable; }
		}

		public string InitialValue
		{
			get { return m_input.InitialValue; }
		}

		public string Unit
		{
			get { return m_input.Unit; }
		}
	}

	/// <summary>
	/// Finds the kinematics function blocks of an application through the axis group object's
	/// kinematics lookup.
	/// </summary>
	internal static class ScanLanguageModel
	{
		/// <summary>
		/// Null when no kinematics function block has the name.
		/// </summary>
		public static KinematicFB FindKinematicFB(Guid gdApp, string stFBName, IKinematicFBUtils2 utils)
		{
			IKinematicFB kfb = utils.FindKinematicFB(gdApp, stFBName);
			return kfb == null ? null : new KinematicFB(kfb);
		}

		public static IEnumerable<KinematicFB> LookupAllKinematics(int nProj, Guid gdApp, IKinematicFBUtils2 utils)
		{
			return Lookup(nProj, gdApp, utils, utils.KinematicInterfaceName);
		}

		public static IEnumerable<KinematicFB> LookupToolKinematics(int nProj, Guid gdApp, IKinematicFBUtils2 utils)
		{
			return Lookup(nProj, gdApp, utils, utils.ToolKinematicInterfaceName);
		}

		static IEnumerable<KinematicFB> Lookup(int nProj, Guid gdApp, IKinematicFBUtils2 utils, string stInterfaceName)
		{
			return utils.LookupKinematics(nProj, gdApp, stInterfaceName).Select(kfb => new KinematicFB(kfb)).ToList();
		}
	}
}
