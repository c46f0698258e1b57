// Stand-in for the plug-in analyzer library's result: the plug-ins of one bundle (package).
using System.Collections.Generic;

namespace ELREVIA.APPlugInAnalyzer
{
    public class PlugInBundle
    {
        public List<PlugInInfo> PlugIns { get; set; } = new List<PlugInInfo>();
    }
}
