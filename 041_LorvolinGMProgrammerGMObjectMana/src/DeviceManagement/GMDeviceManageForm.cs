using System;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMObjectManagement;

namespace Lorvolin.GMProgrammer.GMCommand
{
    /// <summary>
    /// Lists the child devices of the device selected in the navigator, with their names and models,
    /// and adds a device chosen in the device catalogue: a drive below the RTEX master, a unit below
    /// the unit configuration.
    /// </summary>
    public class GMDeviceManageForm : Form
    {
        private readonly ListView deviceList = new ListView();
        private readonly Button addButton = new Button();
        private readonly Button closeButton = new Button();
        private readonly IMetaObject target;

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

            addButton.Text = GMCommon.Properties.Resources.APPEND_DEVICE_FUNCTION_NAME_ADD + "...";
            addButton.Dock = DockStyle.Bottom;
            addButton.Click += (s, e) => AddDevice();

            closeButton.Text = "OK";
            closeButton.Dock = DockStyle.Bottom;
            closeButton.DialogResult = DialogResult.OK;
            AcceptButton = closeButton;

            Controls.Add(deviceList);
            Controls.Add(addButton);
            Controls.Add(closeButton);

            target = GMStructuredViewHelper.GetSelectedNode()?.GetObjectToRead();
            addButton.Enabled = target != null;
            FillList();
        }

        private void FillList()
        {
            deviceList.Items.Clear();
            ISVNode node = target == null ? null : GMStructuredViewHelper.GetNode(target.ProjectHandle, target.ObjectGuid);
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

        /// <summary>
        /// The RTEX master takes the drive chosen in the catalogue's select mode, which only decides
        /// the description and name; the unit configuration takes a unit through the catalogue's
        /// append mode, which adds it itself.
        /// </summary>
        private void AddDevice()
        {
            bool bRtexMaster = GMObjectsHelper.CheckDeviceIdentification(target, SpecifiedObject.RtexMaster);
            using (GMAppendDeviceForm form = new GMAppendDeviceForm(target, bRtexMaster ? FunctionMode.Select : FunctionMode.Append))
            {
                if (form.ShowDialog(this) == DialogResult.OK && bRtexMaster && form.DecideDeviceDescription != null)
                {
                    GMCommonUtil.AddNewDevice(target.ProjectHandle, target.ObjectGuid, form.DecideDeviceDescription.DeviceIdentification, form.DecideDeviceName, out Guid _);
                }
            }
            FillList();
        }
    }
}
