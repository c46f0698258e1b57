// Stand-in for the host IDE platform: the device catalogue control; the stand-in's repository has no device descriptions, so the catalogue lists none and nothing can be selected.
using System;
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
        public HostDeviceCatalogue()
        {
            var options = new FlowLayoutPanel { Name = "flowLayoutPanel1", Dock = DockStyle.Bottom, Height = 28 };
            options.Controls.Add(new CheckBox { Text = "Group by category", AutoSize = true });
            options.Controls.Add(new CheckBox { Text = "Display all versions", AutoSize = true });
            options.Controls.Add(new CheckBox { Text = "Display outdated versions", AutoSize = true });
            Controls.Add(new TreeTableView { Name = "_devicesView", Dock = DockStyle.Fill });
            Controls.Add(options);
            Controls.Add(new TextBox { Name = "_tbSearch", Dock = DockStyle.Top });
            Controls.Add(new ComboBox { Name = "_vendorComboBox", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList });
            Controls.Add(new Label { Name = "_vendorLabel", Text = "Vendor:", Dock = DockStyle.Top });
        }

        public event EventHandler SelectionChanged;

        public event EventHandler CatalogueTreeDoubleClick;

        public Control Control => this;

        public IDeviceDescription SelectedDevice => null;

        public IDeviceIdentification[] SelectedDeviceIds { get; set; } = new IDeviceIdentification[0];

        public IDeviceIdentification Context { get; set; }

        public IDeviceIdentification[] AllowOnly { get; set; }

        public AddDeviceContext AddDeviceContext { get; set; }

        public IDeviceCatalogueFilter Filter { get; set; }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
        }

        public IDeviceCatalogueFilter CreateChildConnectorFilter(string[] interfaces)
        {
            return new HostChildConnectorFilter(interfaces);
        }
    }
}
