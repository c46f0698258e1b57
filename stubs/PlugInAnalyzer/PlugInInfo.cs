// Stand-in for the plug-in analyzer library's description of one analysed plug-in file.
using System;

namespace ELREVIA.APPlugInAnalyzer
{
    public class PlugInInfo
    {
        public string Name { get; set; }

        public Version Version { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The SHA-256 of the file in hexadecimal, when asked for.
        /// </summary>
        public string Hash { get; set; }
    }
}
