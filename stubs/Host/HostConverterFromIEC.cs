// Stand-in for the host IDE platform: reads IEC literal text as numbers.
using System;
using System.Globalization;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostConverterFromIEC : IConverterFromIEC
    {
        public void GetReal(string stText, out object value, out TypeClass typeClass)
        {
            value = double.Parse(stText.Replace("_", ""), NumberStyles.Float, CultureInfo.InvariantCulture);
            typeClass = TypeClass.LReal;
        }

        public void GetInteger(string stText, out object value, out TypeClass typeClass)
        {
            value = long.Parse(stText.Replace("_", ""), NumberStyles.Integer, CultureInfo.InvariantCulture);
            typeClass = TypeClass.LInt;
        }

        public bool GetBoolean(string stText)
        {
            return bool.Parse(stText.Trim('\0', ' '));
        }
    }
}
