// Stand-in for the host IDE platform: the main window of a stand-alone visual tool.
using System.Collections.Generic;
using System.Windows.Forms;

namespace _3S.ElreVia.VisualToolsUtilities
{
    public class MainFormBase : Form
    {
        public object ControlAndModel { get; set; }

        public List<string> PickList { get; } = new List<string>();
    }
}
