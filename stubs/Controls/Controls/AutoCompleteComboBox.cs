// Stand-in for the host IDE platform: a combo box that completes the typed text from its items.
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Controls
{
    public class AutoCompleteComboBox : ComboBox
    {
        public AutoCompleteComboBox()
        {
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            AutoCompleteSource = AutoCompleteSource.ListItems;
        }
    }
}
