// Stand-in for the host IDE platform: the dialog of File > Extract Archive: the archive items offered, to check, and the device repository the device descriptions go to.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.ProjectArchive;

namespace _3S.ElreVia.Host
{
    public class ExtractProjectArchiveAdvancedDialog : Form
    {
        private readonly CheckedListBox itemsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly ComboBox deviceComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };

        public ExtractProjectArchiveAdvancedDialog(string stProjectPath, IEnumerable<IProjectArchiveItem> items)
        {
            Text = "Extract Archive";
            Width = 460;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            foreach (IProjectArchiveItem item in items)
            {
                itemsList.Items.Add(new ListItem(item), item.Category.SelectByDefault);
            }
            deviceComboBox.Items.Add("Device repository");
            deviceComboBox.SelectedIndex = 0;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(itemsList);
            Controls.Add(deviceComboBox);
            Controls.Add(new Label { Text = "Project: " + stProjectPath, Dock = DockStyle.Top, AutoSize = false, Height = 24 });
            Controls.Add(buttons);
        }

        public IEnumerable<IProjectArchiveItem> SelectedItems => itemsList.CheckedItems.Cast<ListItem>().Select(i => i.Item).ToList();

        private class ListItem
        {
            public ListItem(IProjectArchiveItem item)
            {
                Item = item;
            }

            public IProjectArchiveItem Item { get; }

            public override string ToString()
            {
                return Item.Category.Name + ": " + Item.Category.GetArchiveItemDisplayName(Item.ItemId);
            }
        }
    }
}
