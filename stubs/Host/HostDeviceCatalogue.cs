// Stand-in for the host IDE platform: the device catalogue control: the installed device descriptions that its filter and its allowed devices let through, one row each, to select.
using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{44A69FDB-155B-40F1-A6E5-96A3EBE8B3F5}")]
    public class HostDeviceCatalogue : UserControl, IDeviceCatalogue8
    {
        private readonly TreeTableView devicesView = new TreeTableView { Name = "_devicesView", Dock = DockStyle.Fill };
        private readonly ListView devices = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };

        public HostDeviceCatalogue()
        {
            var options = new FlowLayoutPanel { Name = "flowLayoutPanel1", Dock = DockStyle.Bottom, Height = 28 };
            options.Controls.Add(new CheckBox { Text = "Group by category", AutoSize = true });
            options.Controls.Add(new CheckBox { Text = "Display all versions", AutoSize = true });
            options.Controls.Add(new CheckBox { Text = "Display outdated versions", AutoSize = true });
            devices.Columns.Add("Name", 160);
            devices.Columns.Add("Vendor", 140);
            devices.Columns.Add("Version", 70);
            devices.Columns.Add("Description", 240);
            devices.SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            devices.DoubleClick += (s, e) => CatalogueTreeDoubleClick?.Invoke(this, EventArgs.Empty);
            devicesView.Controls.Add(devices);
            Controls.Add(devicesView);
            Controls.Add(options);
            Controls.Add(new TextBox { Name = "_tbSearch", Dock = DockStyle.Top });
            Controls.Add(new ComboBox { Name = "_vendorComboBox", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList });
            Controls.Add(new Label { Name = "_vendorLabel", Text = "Vendor:", Dock = DockStyle.Top });
        }

        public event EventHandler SelectionChanged;

        public event EventHandler CatalogueTreeDoubleClick;

        public Control Control => this;

        public IDeviceDescription SelectedDevice => devices.SelectedItems.Count == 1 ? (IDeviceDescription)devices.SelectedItems[0].Tag : null;

        public IDeviceIdentification[] SelectedDeviceIds
        {
            get => devices.SelectedItems.Cast<ListViewItem>().Select(i => ((IDeviceDescription)i.Tag).DeviceIdentification).ToArray();
            set
            {
                foreach (ListViewItem item in devices.Items)
                {
                    item.Selected = value != null && value.Contains(((IDeviceDescription)item.Tag).DeviceIdentification);
                }
            }
        }

        public IDeviceIdentification Context { get; set; }

        public IDeviceIdentification[] AllowOnly { get; set; }

        public AddDeviceContext AddDeviceContext { get; set; }

        public IDeviceCatalogueFilter Filter { get; set; }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        /// <summary>Lists the descriptions shown in the catalogue that pass the filter and, where devices are named as the only ones allowed, are among them.</summary>
        public void EndUpdate()
        {
            devices.Items.Clear();
            devicesView.Nodes.Clear();
            foreach (HostDeviceDescription description in HostDeviceRepository.Descriptions.Where(d => !d.HideInCatalogue
                && (Filter == null || Filter.Match(d))
                && (AllowOnly == null || AllowOnly.Length == 0 || AllowOnly.Any(a => a != null && a.Type == d.DeviceIdentification.Type
                    && string.Equals(a.Id, d.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)))))
            {
                IDeviceInfo info = description.DeviceInfo;
                devices.Items.Add(new ListViewItem(new[] { info.Name, info.Vendor, description.DeviceIdentification.Version, info.Description }) { Tag = description });
                devicesView.Nodes.Add(new TreeTableViewNode(info.Name, info.Vendor, description.DeviceIdentification.Version, info.Description));
            }
            ResumeLayout();
        }

        public IDeviceCatalogueFilter CreateChildConnectorFilter(string[] interfaces)
        {
            return new HostChildConnectorFilter(interfaces);
        }
    }
}
