using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// One process data channel of a fieldbus drive: its object (index:subindex or channel:idn),
    /// the variable or address mapped to it and that variable's type.
    /// </summary>
    class IoChannel
    {
        public string sObject;
        public string sMappedVar;
        public string sMapVarType;

        /// <summary>
        /// A channel is active when something is mapped to it.
        /// </summary>
        public bool IsActive()
        {
            return !string.IsNullOrEmpty(sMappedVar);
        }

        /// <summary>
        /// The first mapped variable (without its library prefix), or else the IEC address.
        /// </summary>
        protected static string GetMappedVar(string iecAddress, IEnumerable<string> mappedVars)
        {
            string mappedVar = mappedVars?.FirstOrDefault(v => !string.IsNullOrEmpty(v));
            return mappedVar != null ? DevHelpers.FormatMappedVar(mappedVar) : iecAddress;
        }
    }
}
