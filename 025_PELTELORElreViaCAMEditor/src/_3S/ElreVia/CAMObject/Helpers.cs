/*
 * Turns an IEC literal into a double using the language model's IEC converter, trying a real
 * conversion first and then an integer one.
 */
namespace _3S.ElreVia.CAMObject
{
    using _3S.ElreVia.CAMEditor;
    using _3S.ElreVia.Core.LanguageModel;
    using System;

    internal static class Helpers
    {
        public static bool IECStringToDouble(string value, out double iecValue)
        {
            // Integer parsing runs only when the real conversion fails. If both fail, the result
            // is false and iecValue is 0.0.
            return TryGetReal(value, out iecValue) || TryGetInteger(value, out iecValue);
        }

        private static bool TryGetInteger(string value, out double iecValue)
        {
            try
            {
                TypeClass typeClass;
                object var;
                APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetInteger(value, out var, out typeClass);
                iecValue = Convert.ToDouble(var);
                return true;
            } 
            catch
            {
                iecValue = 0.0;
                return false;
            }
        }
        
        private static bool TryGetReal(string value, out double iecValue)
        {
            try
            {
                TypeClass typeClass;
                object var;
                APEnvironment.LanguageModelMgr.GetConverterFromIEC().GetReal(value, out var, out typeClass);
                iecValue = Convert.ToDouble(var);
                return true;
            } 
            catch
            {
                iecValue = 0.0;
                return false;
            }
        }

    }
}
