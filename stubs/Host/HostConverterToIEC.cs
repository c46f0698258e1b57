// Stand-in for the host IDE platform: writes numbers and booleans as IEC literal text.
using System;
using System.Globalization;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.Host
{
    public class HostConverterToIEC : IConverterToIEC
    {
        public string GetReal(object value, TypeClass typeClass)
        {
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
        }

        public string GetInteger(object value, TypeClass typeClass)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public string GetBoolean(bool value)
        {
            return value ? "TRUE" : "FALSE";
        }
    }
}
