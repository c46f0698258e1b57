using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMObjectManagement;

namespace Lorvolin.GMProgrammer.GMCommand
{
    /// <summary>
    /// Lists the child devices of the device selected in the navigator, with their names and models.
    /// </summary>
    public class GMDeviceManageForm : Form
    {
        private readonly ListView deviceList = new ListView();
        private readonly Button closeButton = new Button();

        public GMDeviceManageForm()
        {
            Text = GMCommon.Properties.Resources.COMMAND_NAME_DEVICE_MANAGE;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 300);

            deviceList.View = View.Details;
            deviceList.FullRowSelect = true;
            deviceList.Dock = DockStyle.Fill;
            deviceList.Columns.Add(string.Empty, 200);
            deviceList.Columns.Add(string.Empty, 200);

            closeButton.Text = "OK";
            closeButton.Dock = DockStyle.Bottom;
            closeButton.DialogResult = DialogResult.OK;
            AcceptButton = closeButton;

            Controls.Add(deviceList);
            Controls.Add(closeButton);

            ISVNode node = GMStructuredViewHelper.GetSelectedNode();
            if (node != null)
            {
                foreach (ISVNode child in node.Children)
                {
                    IMetaObject childObject = child.GetObjectToRead();
                    if (childObject?.Object is ISlotDeviceObject)
                    {
                        ChildDeviceUnit unit = new ChildDeviceUnit(deviceList.Items.Count + 1, childObject);
                        deviceList.Items.Add(new ListViewItem(new string[] { childObject.Name, unit.Model }));
                    }
                    else if (childObject?.Object is IDeviceObject device)
                    {
                        deviceList.Items.Add(new ListViewItem(new string[] { childObject.Name, device.DeviceInfo?.Name ?? GMCommon.Properties.Resources.DEVICE_MANAGEMENT_TEXT_EMPTY }));
                    }
                }
            }
        }
    }
}
