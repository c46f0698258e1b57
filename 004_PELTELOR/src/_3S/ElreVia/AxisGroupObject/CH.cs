/*
 * Answers questions about function block and interface signatures in the language model, and
 * produces initial and default values for variables. BaseFBs walks a signature's base chain.
 * ExtendsFB and ImplementsInterface test that chain, or the interface set, for a named POU whose
 * library path parses to a given title and vendor. DetermineInitialValue evaluates a variable's
 * initializer and falls back to DefaultValue when there is none or evaluation throws.
 * LiteralValueToString renders the result as text. Most lookups build an evaluation context
 * through PCU from a project handle and a signature.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AxisGroupObject
{
	internal static class CH
	{
		/// <summary>
		/// Lazily yields the signature itself first, then each base in turn until GetBaseSignature
		/// returns null, so the order is derived to base. A null argument yields nothing.
		/// </summary>
		public static IEnumerable<ISignature2> BaseFBs (ISignature2 sig)
		{
			ISignature2 s = sig;
			while (s != null)
			{
				yield return s;
				s = APEnvironment.LanguageModelMgr.GetBaseSignature (s);
			}
		}

		/// <summary>
		/// The interface name must match, and the library may carry either the current or the old
		/// vendor string, so both vendor spellings are accepted.
		/// </summary>
		public static bool ImplementsInterface (ISignature2 sig, string stLibTitle, string stLibVendor, string stLibVendorOld, string stInterfaceName)
		{
			return Fun.Exists (AllInterfaces (sig), delegate (ISignature2 s)
				{
					return IsInterface (s, stLibTitle, stLibVendor, stLibVendorOld, stInterfaceName);
				}
			);
		}

		private static bool IsInterface (ISignature2 s, string stLibTitle, string stLibVendor, string stLibVendorOld, string stInterfaceName)
		{
			return s.POUType == Operator.Interface
				&& LibH.StrEqCI (s.OrgName, stInterfaceName)
				&& (LibraryEquals (s.LibraryPath, stLibTitle, stLibVendor)
					|| LibraryEquals (s.LibraryPath, stLibTitle, stLibVendorOld));
		}

		/// <summary>
		/// Because BaseFBs includes sig itself, an FB counts as extending itself. Unlike
		/// ImplementsInterface, only one vendor is accepted here.
		/// </summary>
		public static bool ExtendsFB (ISignature2 sig, string stLibTitle, string stLibVendor, string stFBName)
		{
			return Fun.Exists (BaseFBs (sig), delegate (ISignature2 s)
				{
					return IsFB (s, stLibTitle, stLibVendor, stFBName);
				}
			);
		}

		private static bool IsFB (ISignature2 s, string stLibTitle, string stLibVendor, string stFBName)
		{
			return s.POUType == Operator.FunctionBlock
				&& LibH.StrEqCI (s.OrgName, stFBName)
				&& LibraryEquals (s.LibraryPath, stLibTitle, stLibVendor);
		}


		/// <summary>
		/// The library version is parsed but ignored, so any version of the titled library matches.
		/// Returns false when the display name cannot be parsed.
		/// </summary>
		public static bool LibraryEquals (string stLibPath, string stLibTitle, string stLibVendor)
		{
			string stTitle, stVersion, stVendor;
			return APEnvironment.LibraryLoader.ParseDisplayName (stLibPath, out stTitle, out stVersion, out stVendor)
				&& LibH.StrEqCI (stLibTitle, stTitle) && LibH.StrEqCI (stLibVendor, stVendor);
		}

		private static IEnumerable<ISignature2> AllInterfaces (ISignature2 sig)
		{
			return APEnvironment.LanguageModelMgr.GetAllInterfaces (sig);
		}


		/// <summary>
		/// Any exception from evaluating the initializer is swallowed, and the type default is used
		/// instead. The result can still be null for types DefaultValue does not cover.
		/// </summary>
		public static ILiteralValue DetermineInitialValue (int nProj, ISignature2 sig, IVariable var)
		{
			if (var.Initial != null)
			{
				IPreCompileUtilities6 pcu = CH.PCU;
				IEvaluationContext iContext = pcu.GetContextFromSignature (nProj, sig);
				IConstantEvaluator constantEvaluator = pcu.CreateConstantEvaluator (iContext);
				try
				{
					return constantEvaluator.Evaluate (var.Initial);
				}
				catch
				{
					return DefaultValue (nProj, sig, var.Type);
				}
			}
			else
			{
				return DefaultValue (nProj, sig, var.Type);
			}
		}

		public static string LiteralValueToString (ILiteralValue lv)
		{
			switch (lv.KindOf)
			{
				case KindOfLiteral.Bool:
					return lv.Bool ? "TRUE" : "FALSE";
				case KindOfLiteral.Float:
					// "R" with the invariant culture gives round-trip text with a '.' decimal
					// point regardless of the UI locale, e.g. 1.5 becomes "1.5".
					return lv.Float.ToString ("R", NumberFormatInfo.InvariantInfo);
				case KindOfLiteral.SignedLong:
					return lv.SignedLong.ToString (NumberFormatInfo.InvariantInfo);
				case KindOfLiteral.UnsignedLong:
					return lv.UnsignedLong.ToString (NumberFormatInfo.InvariantInfo);
				case KindOfLiteral.String:
					return lv.String;
				default:
					Debug.Assert (false, "Unknown kind of literal value");
					return "<ERROR-INVALID-LITERAL>";
			}
		}

		public static bool IsEnumType (int nProjRef, ISignature sigRef, IType t)
		{
			return GetEnumSig (nProjRef, sigRef, t) != null;
		}

		/// <summary>
		/// Resolves the type by its string form in the referring signature's context and keeps the
		/// hit only if IsEnumSig accepts it, so non-enum types give null.
		/// </summary>
		public static ISignature2 GetEnumSig (int nProjRef, ISignature sigRef, IType t)
		{
			IPreCompileUtilities6 pcu = CH.PCU;
			IEvaluationContext context = pcu.GetContextFromSignature (nProjRef, sigRef);
			ISignature2 tSig = pcu.FindTypeSignature2 (context, t.ToString ());
			if (tSig != null && !IsEnumSig (tSig))
				tSig = null;
			return tSig;
		}

		public static bool IsEnumSig (ISignature sig)
		{
			return sig != null && sig.POUType == Operator.Enum && sig.GetFlag (SignatureFlag.Integer);
		}


		/// <summary>
		/// Only the primary project uses the application GUID. For any other project a context is
		/// created relative to the primary project's handle, and gdApp is not passed.
		/// </summary>
		private static IEvaluationContext GetContext (int nProj, Guid gdApp, Guid gdObj)
		{
			int nProjPrimaryHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
			if (nProj == nProjPrimaryHandle)
			{
				return PCU.CreateContext (gdApp, gdObj);
			}
			else
			{
				return CH.PCU.CreateContext2 (nProj, nProjPrimaryHandle, gdObj);
			}
		}

		/// <summary>
		/// Picks the enum literal that evaluates to 0, signed or unsigned, and returns its name. If
		/// none does, the first declared literal is used. For example, {A:=5, B:=0} gives "B",
		/// while {A:=1, B:=2} gives "A". Literals whose value fails to evaluate are skipped.
		/// </summary>
		private static string GetEnumDefaultLiteralValue (int nProjRef, ISignature sigRef, IType t)
		{
			ISignature2 tSig = GetEnumSig (nProjRef, sigRef, t);
			// tSig will be null if not found
			// tSig.Constant will be empty if the enum is empty
			if (tSig == null || tSig.Constant.Length == 0)
			{
				return "";
			}
			IPreCompileUtilities6 pcu = CH.PCU;
			IEvaluationContext context = pcu.GetContextFromSignature (nProjRef, tSig);
			IConstantEvaluator constantEvaluator = pcu.CreateConstantEvaluator (context);
			IVariable idfcnEnumLiteralWithMinVal = null;
			foreach (IVariable idfcn in tSig.Constant)
			{
				ILiteralValue idfcnVal = null;
				try
				{
					idfcnVal = constantEvaluator.Evaluate (idfcn.Initial);
				}
				catch
				{
					// bad try so value stays null
				}
				if (idfcnVal != null)
				{
					// The first zero-valued literal wins because of the break, so a later
					// duplicate zero is never chosen.
					if ((idfcnVal.KindOf == KindOfLiteral.SignedLong && idfcnVal.SignedLong == 0)
						|| (idfcnVal.KindOf == KindOfLiteral.UnsignedLong && idfcnVal.UnsignedLong == 0))
					{
						idfcnEnumLiteralWithMinVal = idfcn;
						break;
					}
				}
			}

			// If idfcnEnumLiteralWithMinVal is null up to this point then there is no explicitly set zero for the current enum
			// Set it to the first literal
			if (idfcnEnumLiteralWithMinVal == null)
			{
				idfcnEnumLiteralWithMinVal = tSig.Constant [0];
			}

			return idfcnEnumLiteralWithMinVal.OrgName;
		}

		/// <summary>
		/// Enums are tested first, so an enum default is the literal's name as a string rather than
		/// a number. Every numeric class that is not real gets an unsigned 0. Any other class gives
		/// null.
		/// </summary>
		public static Core.LanguageModel.ILiteralValue DefaultValue (int nProjRef, ISignature sigRef, IType t)
		{
			ITypeInfo iTypeInfo = APEnvironment.LanguageModelMgr.TypeInfo;
			if (IsEnumType (nProjRef, sigRef, t))
				return LiteralValue.CreateString (GetEnumDefaultLiteralValue (nProjRef, sigRef, t));
			else if (iTypeInfo.IsBoolean (t.Class))
				return LiteralValue.CreateBool (false);
			else if (iTypeInfo.IsReal (t.Class))
				return LiteralValue.CreateFloat (0.0);
			else if (iTypeInfo.IsNumber (t.Class))
				return LiteralValue.CreateUnsignedInteger (0L);
			else if (iTypeInfo.IsString (t.Class))
				return LiteralValue.CreateString ("");
			else
				return null;
		}
		
		/// <summary>
		/// Cast on every access. If PreCompileUtils does not implement IPreCompileUtilities6, the
		/// cast throws InvalidCastException.
		/// </summary>
		public static IPreCompileUtilities6 PCU
		{
			get { return (IPreCompileUtilities6) APEnvironment.LanguageModelUtilities.PreCompileUtils; }
		}
	}
}
