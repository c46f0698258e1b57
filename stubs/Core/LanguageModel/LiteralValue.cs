// Stand-in for the host IDE platform: a constant value: signed or unsigned integer, float, boolean or string.
using System;

namespace _3S.ElreVia.Core.LanguageModel
{
    public class LiteralValue : ILiteralValue
    {
        private readonly object value;

        private LiteralValue(KindOfLiteral kind, object value)
        {
            KindOf = kind;
            this.value = value;
        }

        public static LiteralValue CreateSignedInteger(long lValue)
        {
            return new LiteralValue(KindOfLiteral.SignedInteger, lValue);
        }

        public static LiteralValue CreateUnsignedInteger(ulong ulValue)
        {
            return new LiteralValue(KindOfLiteral.UnsignedInteger, ulValue);
        }

        public static LiteralValue CreateFloat(double dValue)
        {
            return new LiteralValue(KindOfLiteral.Float, dValue);
        }

        public static LiteralValue CreateBool(bool bValue)
        {
            return new LiteralValue(KindOfLiteral.Bool, bValue);
        }

        public static LiteralValue CreateString(string stValue)
        {
            return new LiteralValue(KindOfLiteral.String, stValue);
        }

        public KindOfLiteral KindOf { get; }

        public long SignedLong => (long)value;

        public ulong UnsignedLong => (ulong)value;

        public double Float => (double)value;

        public bool Bool => (bool)value;

        public string String => (string)value;

        public void GetSignedLong(out long lValue)
        {
            lValue = SignedLong;
        }

        public void GetUnsignedLong(out ulong ulValue)
        {
            ulValue = UnsignedLong;
        }

        public override string ToString()
        {
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
