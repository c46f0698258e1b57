// Stand-in for the host IDE platform: a wizard page control whose input the host validates.
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Views
{
    public interface IValidateableControl
    {
        bool Validate(ref string stMessage, ref Control failedControl);
    }
}
