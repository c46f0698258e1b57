// Stand-in for the host IDE platform: a tab of the security screen.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Security
{
    public interface ISecurityScreenTab
    {
        string TabName { get; }
        Control TabControl { get; }
        void Notify(SecurityScreenNotification notification);
    }
}
