using System;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Reads and writes the BOOL host parameters of a connector ("TRUE"/"FALSE", or a number).
    /// </summary>
    internal class ParamAccessor
    {
        private readonly IParameterSet m_params;

        public ParamAccessor(IParameterSet parameters)
        {
            m_params = parameters;
        }

        public bool Contains(long lParameterId)
        {
            return m_params.Contains(lParameterId);
        }

        public void SetBool(long lParameterId, bool bValue)
        {
            m_params.GetParameter(lParameterId).Value = bValue ? "TRUE" : "FALSE";
        }

        /// <summary>
        /// TRUE (any case) or a number other than 0 is true; anything else, an empty value too, is false.
        /// </summary>
        public static bool ToBool(string stValue)
        {
            string stTrimmed = (stValue ?? "").Trim();
            return stTrimmed.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || (long.TryParse(stTrimmed, out long lValue) && lValue != 0);
        }
    }
}
