/*
 * Scans precompiled signatures for function blocks that carry KinLibDocAttribute and implement a
 * named interface of the transformation library. It then turns each hit into a KinematicFB with
 * its parameter inputs. LookupKinematics searches the given project and its visible libraries.
 * FindKinematicFB resolves one name in an application's precompile context. Both paths share
 * IsKinematicFBSignature and AnalyzeKinematicFB, so a found FB has the same shape whichever way it
 * was reached.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	internal static class ScanLanguageModel
	{
		#region Strings with special meaning

		/// <summary>
		/// These title, vendor and interface names are compared with library display names and
		/// signature names. Two vendor constants exist because either vendor string is accepted for
		/// the library.
		/// </summary>
		public const string TRAFO_LIB_TITLE = "SM3_Transformation";
		public const string VENDOR_3S = "PELTELOR - Smart Software Solutions GmbH";
		public const string VENDOR_CDS = "ELREVIA";
		public const string INTERFACE_KINEMATIC = "MC_KIN_REF_SM3";
		public const string INTERFACE_POSITION_KINEMATIC = "ISMPositionKinematics";
		public const string INTERFACE_TOOL_KINEMATIC = "ISMToolKinematics";

		#endregion

		// Returns all kinematic FBs of the project and its visible libraries that implement the given interface
		public static IEnumerable<IKinematicFB> LookupKinematics (int nProj, Guid gdApp, string stInterfaceName)
		{
			IPreCompileUtilities6 pcu = CH.PCU;
			IProject loadedProject = LibH.GetProjectFromHandle (nProj);
			// The loaded project comes first, when there is one, followed by the libraries visible
			// to gdApp. Results are produced lazily as the caller enumerates.
			IEnumerable<IProject> projects = Fun.Join (EnumMaybe (loadedProject), LibH.GetVisibleLibraries (nProj, gdApp));
			foreach (IProject proj in projects)
			{
				IEnumerable<ISignature2> fbSigs = FindAllKinematicFBs (proj, stInterfaceName);
				if (!Fun.IsEmpty (fbSigs))
				{
					foreach (ISignature2 sig in fbSigs)
					{
						IKinematicFB fbKinemOrNull = AnalyzeKinematicFB (proj, sig);
						if (fbKinemOrNull != null)
						{
							yield return fbKinemOrNull;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives a sequence of zero or one element, so a null project is simply left out of the
		/// join.
		/// </summary>
		private static IEnumerable<T> EnumMaybe<T> (T t) where T : class
		{
			if (t != null)
				yield return t;
		}

		// Dig out the inputs for a sure FB
		private static IKinematicFB AnalyzeKinematicFB (IProject proj, ISignature2 sig)
		{
			// Find kinematic parameters - which are the inputs of all the extended blocks with a primitive type
			var inputs = new List<IKinematicFBInput> ();
			// Base chain reversed: the most basic FB's inputs come first, then each derived
			// block's. For example, if B extends A, A's parameters precede B's.
			foreach (ISignature2 fb in Fun.Reversed (CH.BaseFBs (sig)))
			{
				foreach (IVariable v in Fun.Filter (v => IsKinParam (proj.Handle, fb, v), fb.Inputs))
				{
					inputs.Add (new KinematicFBInput (fb, v));
				}
			}
			return new KinematicFB (proj.Handle, sig, inputs);
		}

		/// <summary>
		/// Only inputs with a non-null, primitive type count as parameters. Structured or FB-typed
		/// inputs are left out.
		/// </summary>
		private static bool IsKinParam (int nProj, ISignature s, IVariable v)
		{
			// kin parameter is of type UINT, DINT, REAL, ...
			return (v.Type != null) && CH.PCU.IsPrimitiveType (v.Type);
		}

		private static IEnumerable<ISignature2> FindAllKinematicFBs (IProject proj, string stInterfaceName)
		{
			IPreCompileContext cxt;
			// The primary project uses the precompile context for the empty GUID. A library uses
			// its own context, looked up by project Id.
			if (proj.Primary)
			{
				cxt = APEnvironment.LanguageModelMgr.GetPrecompileContext (System.Guid.Empty);
			}
			else
			{
				cxt = APEnvironment.LanguageModelMgr.GetLibraryPrecompileContext (proj.Id);
			}
			foreach (ISignature sig in cxt.AllSignatures)
			{
				if (IsKinematicFBSignature (sig, stInterfaceName))
				{
					yield return (ISignature2)sig;
				}
			}
		}


		/// <summary>
		/// A signature that is not an ISignature2 fails the first check, which keeps the later cast
		/// in FindKinematicFB valid.
		/// </summary>
		public static bool IsKinematicFBSignature (ISignature sig, string stInterfaceName)
		{
			ISignature2 fbSig = sig as ISignature2;
			return fbSig != null
				&& fbSig.POUType == Operator.FunctionBlock
				&& fbSig.HasAttribute (KinLibDocAttribute.SName)
				&& CH.ImplementsInterface (fbSig, TRAFO_LIB_TITLE, VENDOR_CDS, VENDOR_3S, stInterfaceName);
		}


		// Try to find the FB given its name
		public static IKinematicFB FindKinematicFB (Guid gdApp, string stFBName)
		{
			IPreCompileContext pcc = APEnvironment.LanguageModelMgr.GetPrecompileContext (gdApp);
			if (pcc == null)
				return null;

			IIdentifierInfo [] aInfo = null;
			try
			{
				// Lookup errors are swallowed and treated like no match.
				aInfo = pcc.GetIdentifierInfo (Guid.Empty, stFBName);
			}
			catch (Exception)
			{
			}
			// The name must resolve to exactly one identifier. An ambiguous name gives null, just
			// like an unknown one.
			if (aInfo == null || aInfo.Length == 0 || aInfo.Length > 1)
				return null;

			// Any FB that implements the base kinematic interface is accepted here, not only
			// position or tool kinematics.
			if (!IsKinematicFBSignature (aInfo [0].Signature, INTERFACE_KINEMATIC))
			{
				return null;
			}

			ISignature2 sig = (ISignature2)aInfo [0].Signature;
			IProject proj = LibH.GetProjectBySignature (sig);
			return AnalyzeKinematicFB (proj, sig);
		}
	}
}
