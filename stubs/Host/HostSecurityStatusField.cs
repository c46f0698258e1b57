// Stand-in for the host IDE platform: the status-bar field that shows the security state of the project (no user is logged in).
using System.Drawing;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{7F529261-8933-454F-83FC-F9C1DC17E13A}")]
    public class HostSecurityStatusField : IStatusField
    {
        public string Text => "Security: no user";

        public Color BackColor => SystemColors.Control;

        public Color ForeColor => SystemColors.ControlText;

        public int Width => 120;

        public ICommand DoubleClickCommand => null;
    }
}
