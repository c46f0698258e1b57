// Stand-in for the host IDE platform: a scanner of IEC 61131-3 text: identifiers, keywords, numbers and signs.
using System;
using System.Collections.Generic;
using System.Globalization;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostScanner : ILMScanner
    {
        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "PROGRAM", "END_PROGRAM", "FUNCTION", "END_FUNCTION", "FUNCTION_BLOCK", "END_FUNCTION_BLOCK", "METHOD", "END_METHOD",
            "PROPERTY", "END_PROPERTY", "ACTION", "END_ACTION", "INTERFACE", "END_INTERFACE", "TYPE", "END_TYPE", "STRUCT", "END_STRUCT",
            "VAR", "VAR_INPUT", "VAR_OUTPUT", "VAR_IN_OUT", "VAR_GLOBAL", "VAR_EXTERNAL", "VAR_TEMP", "VAR_STAT", "VAR_INST", "VAR_CONFIG",
            "END_VAR", "CONSTANT", "RETAIN", "PERSISTENT", "AT", "IF", "THEN", "ELSIF", "ELSE", "END_IF", "CASE", "OF", "END_CASE", "FOR", "TO",
            "BY", "DO", "END_FOR", "WHILE", "END_WHILE", "REPEAT", "UNTIL", "END_REPEAT", "EXIT", "CONTINUE", "RETURN", "JMP", "AND", "OR",
            "XOR", "NOT", "MOD", "AND_THEN", "OR_ELSE", "TRUE", "FALSE", "ARRAY", "POINTER", "REFERENCE", "STRING", "WSTRING", "BOOL", "BYTE",
            "WORD", "DWORD", "LWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT", "LINT", "ULINT", "REAL", "LREAL", "TIME", "LTIME",
            "DATE", "TIME_OF_DAY", "TOD", "DATE_AND_TIME", "DT", "ANY", "EXTENDS", "IMPLEMENTS", "THIS", "SUPER", "ABSTRACT", "FINAL",
            "PUBLIC", "PRIVATE", "PROTECTED", "INTERNAL", "NEW", "__NEW", "__DELETE",
        };

        private readonly string text;
        private int position;

        internal HostScanner(string stText)
        {
            text = stText ?? string.Empty;
        }

        public void GetNext(out IToken token)
        {
            token = Scan(out int length);
            position += length;
        }

        public int Match(TokenType type, bool bConsume, out IToken token)
        {
            token = Scan(out int length);
            if (token.Type != type || length == 0)
            {
                return 0;
            }
            if (bConsume)
            {
                position += length;
            }
            return length;
        }

        public void GetInteger(IToken token, out ulong ulValue, out bool bSigned, out Operator typePrefix, out bool bOverflow)
        {
            bSigned = false;
            typePrefix = Operator.None;
            bOverflow = !ulong.TryParse(((HostToken)token).Text.Replace("_", ""), NumberStyles.None, CultureInfo.InvariantCulture, out ulValue);
        }

        public void GetReal(IToken token, out double dValue, out Operator typePrefix, out bool bOverflow)
        {
            typePrefix = Operator.None;
            dValue = double.Parse(((HostToken)token).Text.Replace("_", ""), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            bOverflow = double.IsInfinity(dValue);
        }

        /// <summary>
        /// IEC 61131-3 comments, string literals, based literals such as 16#FF, real exponents and
        /// two-character operators such as := are not recognised here. They come out split or as
        /// one-character Other tokens; for example, 1.5E3 gives a Float and then the identifier E3.
        /// </summary>
        private IToken Scan(out int length)
        {
            int start = position;
            while (start < text.Length && char.IsWhiteSpace(text[start]))
            {
                start++;
            }
            if (start >= text.Length)
            {
                length = start - position;
                return new HostToken(TokenType.Other, string.Empty, start);
            }
            int end = start;
            TokenType type;
            char first = text[start];
            if (char.IsLetter(first) || first == '_')
            {
                while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                {
                    end++;
                }
                type = Keywords.Contains(text.Substring(start, end - start)) ? TokenType.Keyword : TokenType.Identifier;
            }
            else if (char.IsDigit(first))
            {
                while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '_'))
                {
                    end++;
                }
                type = TokenType.Integer;
                if (end + 1 < text.Length && text[end] == '.' && char.IsDigit(text[end + 1]))
                {
                    end++;
                    while (end < text.Length && (char.IsDigit(text[end]) || text[end] == '_'))
                    {
                        end++;
                    }
                    type = TokenType.Float;
                }
            }
            else
            {
                end++;
                type = first == '+' || first == '-' ? TokenType.ArSign : TokenType.Other;
            }
            length = end - position;
            return new HostToken(type, text.Substring(start, end - start), start);
        }
    }
}
