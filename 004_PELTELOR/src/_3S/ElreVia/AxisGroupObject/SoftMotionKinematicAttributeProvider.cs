/*
 * Registers four SoftMotion kinematics attributes and checks their values. sm_kin_libdoc on
 * functions must carry no value, sm_kin_axes on functions needs a non-empty comma-separated list,
 * sm_kin_param_unit on variables accepts any value, and sm_kin_param_range on variables needs an
 * interval such as [0 .. 10] or ]-inf .. 2.5[. Range parsing scans each bound with the
 * language-model scanner and converts integer or real tokens into literal values through TypeH.
 * ParamRange holds the result and renders it back. Static TryGetValue helpers read and parse
 * values from signatures and variables.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Compiler;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.AxisGroupObject
{
    [TypeGuid("{6CAC44C7-1367-4031-B3C9-6FB968832D9E}")]
    class SoftMotionKinematicAttributeProvider : IAttributeProvider
    {
        #region IAttributeProvider Members

        /// <summary>
        /// Builds a new array of attribute instances on every access.
        /// </summary>
        public IEnumerable<IAttribute> ProvidedAttributes
        {
            get
            {
                return new IAttribute[]
                {
                    new KinLibDocAttribute(),
                    new KinAxesAttribute(),
                    new KinParamUnitAttribute(),
					new KinParamRangeAttribute()
                };
            }
        }

        #endregion
    }

    class KinLibDocAttribute : ICheckedAttribute
    {
        #region ISignatureAttribute Members

        public string Name => SName;

        public AttributeScope Scope => AttributeScope.Function;

        public string Description => Strings.Attribute_KinLibDoc_Desc;

        public Version RequiredCompilerVersion => null;

        #endregion

        #region ICheckedAttribute Members

        /// <summary>
        /// Null or empty values pass; any other text is rejected.
        /// </summary>
        public bool CheckValue(string value, AttributeScope scope, ISignature signature, IVariable variable, out string error)
        {
            if(!string.IsNullOrEmpty(value))
            {
                error = Strings.Error_KinLibDoc_ExpectedNoValue;
                return false;
            }
            error = "";
            return true;
        }

        #endregion

        public static readonly string SName = "sm_kin_libdoc";
    }

    class KinAxesAttribute : ICheckedAttribute
    {
        #region ISignatureAttribute Members

        public string Name => SName;

        public AttributeScope Scope => AttributeScope.Function;

        public string Description => Strings.Attribute_KinAxes_Desc;

        public Version RequiredCompilerVersion => null;

        #endregion

        #region Helper functions

        /// <summary>
        /// Gives false with names null when the attribute is missing or empty on the signature.
        /// </summary>
        public static bool TryGetValue(ISignature sig, out IList<string> names)
        {
            names = null;
            string stVal = sig.GetAttributeValue(SName);
            return !string.IsNullOrEmpty(stVal) && TryParse(stVal, out names);
        }

        /// <summary>
        /// Empty entries are dropped and entries are not trimmed. For example, "x,,y" gives
        /// ["x","y"], "x, y" gives "x" and " y", and "," gives an empty list and so false.
        /// </summary>
        public static bool TryParse(string stValue, out IList<string> names)
        {
            names = null;
            if (string.IsNullOrEmpty(stValue))
            {
                return false;
            }
            names = ParseList(stValue, ',');
            return names.Count > 0;
        }

        private static string[] ParseList(string stValue, params char[] delim)
        {
            return stValue.Split(delim, System.StringSplitOptions.RemoveEmptyEntries);
        }
        #endregion

        #region ICheckedAttribute Members

        public bool CheckValue(string value, AttributeScope scope, ISignature signature, IVariable variable, out string error)
        {
            IList<string> names;
            if (!TryParse(value, out names))
            {
                error = Strings.Error_KinAxes_ExpectedCommaSeparatedList;
                return false;
            }
            error = "";
            return true;
        }

        #endregion

        public static readonly string SName = "sm_kin_axes";
    }

    class KinParamUnitAttribute : ICheckedAttribute
    {
        #region ISignatureAttribute Members

        public string Name => SName;

        public AttributeScope Scope => AttributeScope.Variable;

        public string Description => Strings.Attribute_KinParamUnit_Desc;

        public Version RequiredCompilerVersion => null;

        #endregion

        #region Helper methods

        /// <summary>
        /// stUnit receives the raw value even when false is returned, that is, when it is null or
        /// empty.
        /// </summary>
        public static bool TryGetValue(IVariable var, out string stUnit)
        {
            stUnit = var.GetAttributeValue(SName);
            return !string.IsNullOrEmpty(stUnit);
        }

        #endregion

        #region ICheckedAttribute Members

        /// <summary>
        /// Any value, including none, is accepted.
        /// </summary>
        public bool CheckValue(string value, AttributeScope scope, ISignature signature, IVariable variable, out string error)
        {
            error = "";
            return true;
        }

        #endregion

        public static readonly string SName = "sm_kin_param_unit";
    }

    class KinParamRangeAttribute : ICheckedAttribute
    {
        #region  ISignatureAttribute  Members

        public string Name => SName;

        public AttributeScope Scope => AttributeScope.Variable;

        public string Description => Strings.Attribute_KinParamRange_Desc;

        public Version RequiredCompilerVersion => null;

        #endregion

        #region ICheckedAttribute Members

        /// <summary>
        /// The error message is formatted with the rejected value.
        /// </summary>
        public bool CheckValue(string value, AttributeScope scope, ISignature signature, IVariable variable, out string error)
        {
            ParamRange tmp;
            if (!TryParseRange(value, out tmp))
            {
                error = string.Format(Strings.Err_InvalidRangeSyntax_1, value);
                return false;
            }
            error = "";
            return true;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// False with rng null when the attribute is absent; false as well when it is present but
        /// does not parse.
        /// </summary>
        public static bool TryGetValue(IVariable var, out ParamRange rng)
        {
            string stv = var.GetAttributeValue(SName);
            if (stv != null)
            {
                return TryParseRange(stv, out rng);
            }
            else
            {
                rng = null;
                return false;
            }
        }

        /// <summary>
        /// Worked trace for "]0 .. 2.5]": after trimming, a bracket is at index 0 and at the last
        /// index, and ".." is found. The lower text "0 " becomes an integer literal and the upper
        /// text " 2.5" a float. The opening ']' makes the lower bound exclusive and the closing ']'
        /// keeps the upper one inclusive.
        /// </summary>
        static bool TryParseRange(string stRange, out ParamRange rng)
        {
            rng = null;
            string trimed = stRange.Trim();
            var delim = new char[] { '[', ']' };
            // IndexOfAny accepts either bracket, so an opening ']' counts as the start of the
            // range; the ".." search takes the first occurrence.
            int nIndexOpeningSingle = trimed.IndexOfAny(delim);
            int nIndexClosingSingle = trimed.LastIndexOfAny(delim);
            int nindexOfDotDot = trimed.IndexOf("..");
            // The text must start and end with a bracket and contain "..", otherwise it is
            // rejected.
            if (nIndexOpeningSingle != 0 || nIndexClosingSingle != trimed.Length - 1 || nindexOfDotDot == -1)
            {
                return false;
            }

            ILiteralValue lowLit = null;
            ILiteralValue upLit = null;
            if (!TryParseExtLit(trimed.Substring(nIndexOpeningSingle + 1, nindexOfDotDot - (nIndexOpeningSingle + 1)), out lowLit))
            {
                return false;
            }
            if (!TryParseExtLit(trimed.Substring(nindexOfDotDot + 2, nIndexClosingSingle - (nindexOfDotDot + 2)), out upLit))
            {
                return false;
            }

            // A bracket facing away from the value marks an exclusive bound: ']' at the start, '['
            // at the end.
            bool bLowExclusive = trimed[nIndexOpeningSingle] == ']';
            bool bUpExclusive = trimed[nIndexClosingSingle] == '[';
            // An infinite bound, which is a null literal, must be exclusive: "[-inf .. 0]" fails
            // while "]-inf .. 0]" passes.
            if ((null == lowLit && !bLowExclusive) || //Lower != -inf
                (null == upLit && !bUpExclusive)) // Upper != +inf
                return false;
            rng = new ParamRange(lowLit, bLowExclusive, upLit, bUpExclusive);
            return true;
        }

        /// <summary>
        /// "+inf" or "-inf", in any letter case, succeed with a null literal. Otherwise a leading
        /// '+' or '-' token is consumed and the next token must be an integer or real; any other
        /// arithmetic sign fails.
        /// </summary>
        public static bool TryParseExtLit(string stExp, out ILiteralValue lv)
        {
            var trimmed = stExp.Trim();
            if (LibH.StrEqCI(trimmed, "+inf") || LibH.StrEqCI(trimmed, "-inf"))
            {
                lv = null;
                return true;
            }
            IScanner scanner = APEnvironment.LanguageModelMgr.CreateScanner(trimmed, false, false, false, false);
            IToken t;
            scanner.GetNext(out t);
            bool bSign = false;
            if (t.Type == TokenType.ArSign)
            {
                // The sign text is cut from the source using the token's column and length.
                string st = trimmed.Substring(t.SourceColumn, t.Length);
                if (st == "-")
                    bSign = true;
                else if (st == "+")
                    bSign = false;
                else
                {
                    lv = null;
                    return false;
                }
                scanner.GetNext(out t);
            }
            return TryConvertTokenToLiteral(scanner, t, bSign, out lv);
        }

        /// <summary>
        /// Only integer and float tokens convert; anything else gives false with a null literal.
        /// </summary>
        static bool TryConvertTokenToLiteral(IScanner scanner, IToken t, bool bSign, out ILiteralValue lv)
        {
            switch (t.Type)
            {
                case (TokenType.Integer):
                    return ConvertIntegerLit(scanner, t, bSign, out lv);
                case (TokenType.Float):
                    return ConvertRealLit(scanner, t, bSign, out lv);
                default:
                    lv = null;
                    return false;
            }
        }

        /// <summary>
        /// An overflowing integer gives false. For example, "-5" has bSign true and no type prefix,
        /// so it becomes UnknownNonFloat and then the signed literal -5, while "5" becomes the
        /// unsigned literal 5.
        /// </summary>
        static bool ConvertIntegerLit(IScanner scanner, IToken t, bool bSign, out ILiteralValue lv)
        {
            ulong res;
            bool bSigned;
            Operator op;
            bool bOverflow;
            scanner.GetInteger(t, out res, out bSigned, out op, out bOverflow);
            if (bOverflow)
            {
                lv = null;
                return false;
            }
            TypeClass tSuggested = TypeH.DetermineTypeClass(bSign || bSigned, res, op);
            lv = TypeH.GetIntegralVal(bSign || bSigned, res, tSuggested);
            return true;
        }

        static bool ConvertRealLit(IScanner scanner, IToken t, bool bSign, out ILiteralValue lv)
        {
            double re;
            Operator op;
            bool bOverflow;
            scanner.GetReal(t, out re, out op, out bOverflow);
            if (bOverflow)
            {
                lv = null;
                return false;
            }
            // The sign is applied by negating the parsed double.
            lv = LiteralValue.CreateFloat(bSign ? -re : re);
            return true;
        }
        #endregion

        public static readonly string SName = "sm_kin_param_range";
    }

    static class TypeH
    {
        /// <summary>
        /// Maps the scanner's typed-literal operator to a type class, with no operator meaning
        /// UnknownNonFloat. Any other operator throws.
        /// </summary>
        public static TypeClass DetermineTypeClass(bool bNegative, ulong ulVal, Operator op)
        {
            switch (op)
            {
                case Operator.None:
                    return TypeClass.UnknownNonFloat;
                case Operator.SInt: return TypeClass.SInt;
                case Operator.USInt: return TypeClass.USInt;
                case Operator.Int: return TypeClass.Int;
                case Operator.UInt: return TypeClass.UInt;
                case Operator.DInt: return TypeClass.DInt;
                case Operator.UDInt: return TypeClass.UDInt;
                case Operator.LInt: return TypeClass.LInt;
                case Operator.ULInt: return TypeClass.ULInt;
                case Operator.Byte: return TypeClass.Byte;
                case Operator.Word: return TypeClass.Word;
                case Operator.DWord: return TypeClass.DWord;
                case Operator.LWord: return TypeClass.LWord;
            }
            throw new Exception("Invalid operator");
        }

        /// <summary>
        /// A negative value whose magnitude is exactly 2^63 maps straight to long.MinValue, because
        /// negating (long)ulVal would overflow. Other magnitudes above long.MaxValue make the
        /// checked conversion throw OverflowException. A type class that is neither signed,
        /// unsigned nor UnknownNonFloat throws.
        /// </summary>
        public static ILiteralValue GetIntegralVal(bool bNegative, ulong ulVal, TypeClass tc)
        {
            if (IsSignedIntegral(tc) || (tc == TypeClass.UnknownNonFloat && bNegative))
            {
                long temp;
                if (bNegative && ulVal == 9223372036854775808)
                {
                    temp = long.MinValue;
                }
                else if (bNegative)
                {
                    temp = checked(-(long)ulVal);
                }
                else
                {
                    temp = checked((long)ulVal);
                }
                return LiteralValue.CreateSignedInteger(temp);
            }
            else if (IsUnsignedIntegral(tc))
            {
                return LiteralValue.CreateUnsignedInteger(ulVal);
            }
            throw new Exception("Invalid type class");
        }

        public static bool IsSignedIntegral(TypeClass tc)
        {
            switch (tc)
            {
                case TypeClass.SInt:
                case TypeClass.DInt:
                case TypeClass.Int:
                case TypeClass.LInt:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// UnknownNonFloat counts as unsigned here, so an untyped non-negative integer becomes an
        /// unsigned literal.
        /// </summary>
        public static bool IsUnsignedIntegral(TypeClass tc)
        {
            switch (tc)
            {
                case TypeClass.Byte:
                case TypeClass.Word:
                case TypeClass.DWord:
                case TypeClass.LWord:
                case TypeClass.USInt:
                case TypeClass.UDInt:
                case TypeClass.UInt:
                case TypeClass.ULInt:
                case TypeClass.UnknownNonFloat:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Bounds of a parsed range; a null Lower or Upper stands for an infinite bound.
    /// </summary>
    class ParamRange
    {
        public ParamRange(ILiteralValue lw,bool blwExclusive,ILiteralValue up, bool bupExclusive)
        {
            Lower = lw;
            LowerExclusive = blwExclusive;
            Upper = up;
            UpperExclusive = bupExclusive;
        }

        public ILiteralValue Lower { get; private set; }
        
        public ILiteralValue Upper { get; private set; }
        
        public bool LowerExclusive { get; private set; }

        public bool UpperExclusive { get; private set; }

        /// <summary>
        /// Rebuilds the bracket notation, writing a null bound as "-inf" or "+inf". For example, a
        /// null exclusive lower bound with an inclusive upper bound renders as "]-inf .. " followed
        /// by the upper literal and "]".
        /// </summary>
        public override string ToString()
        {
            return (LowerExclusive ? "]" : "[") +
                   ExtLitToSTring(Lower, true) + " .. " + ExtLitToSTring(Upper, false) +
                   (UpperExclusive ? "[" : "]");
        }

        private string ExtLitToSTring(ILiteralValue lv, bool bLow)
        {
            if (null == lv)
                return (bLow ? "-" : "+") + "inf";
            return CH.LiteralValueToString(lv);
        }
    }
}
