// Stand-in for the host IDE platform: a page of the options dialog.
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Options
{
    public interface IOptionEditor
    {
        OptionRoot OptionRoot { get; }

        string Name { get; }

        string Description { get; }

        Icon SmallIcon { get; }

        Icon LargeIcon { get; }

        Control CreateControl();

        bool Save(Control control, ref string stMessage, ref Control failedControl);
    }
}
