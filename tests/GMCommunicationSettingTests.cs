using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMCommunicationSetting;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMCommunicationSettingTests
    {
        private static readonly Guid CommunicationSettingCommandGuid = new Guid("{6192803E-7D90-49C9-8EF2-B8246BE9EC94}");

        private static IDeviceObject NewProject(GMMainForm frame)
        {
            IProject project = MainWindowTests.NewProjectFromTheMenu(frame, "Machine", "16A9 0007");
            return (IDeviceObject)GMObjectsHelper.GetMetaObject(project.Handle, SpecifiedObject.Device).Object;
        }

        /// <summary>
        /// Menus are found by their visible text, and Single throws if the item is missing or
        /// appears twice.
        /// </summary>
        private static ToolStripItem OnlineMenuItem(GMMainForm frame, string name) =>
            frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Online").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name);

        private static IMessage[] Messages() => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance);

        [Fact]
        public void CommunicationSettingIsEnabledForAnActiveApplicationAndWithoutAUSBPortStopsWithAnError()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                ICommand command = SystemInstances.Engine.CommandManager.GetCommand(CommunicationSettingCommandGuid);
                Assert.False(command.Enabled);
                SystemInstances.Engine.Projects.CreateProject("Empty.project", true);
                // A project without a device and an active application keeps the command disabled.
                Assert.False(command.Enabled);
                IDeviceObject device = NewProject(frame);
                Assert.True(command.Enabled);

                // With no USB port the command reports an error and leaves the gateway empty.
                OnlineMenuItem(frame, Resources.CmdName).PerformClick();

                Assert.Contains(Messages(), m => m.Severity == Severity.Error);
                Assert.Equal(Guid.Empty, device.CommunicationSettings.Gateway);
            }
        }

        [Fact]
        public void NetworkScanSaysNoControllerIsConnectedAndLeavesTheCommunicationSettingsAsTheyAre()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                const string NoController = "No controller is connected: no device can be selected.";
                SystemInstances.Engine.Projects.CreateProject("Empty.project", true);
                OnlineMenuItem(frame, Resources.NETWORKSCAN_CMD).PerformClick();
                Assert.Equal(new[] { NoController }, Messages().Select(m => m.Text));

                IDeviceObject device = NewProject(frame);
                OnlineMenuItem(frame, Resources.NETWORKSCAN_CMD).PerformClick();

                // Each scan logs the same message again, so the second scan adds a second entry.
                Assert.Equal(new[] { NoController, NoController }, Messages().Select(m => m.Text));
                Assert.Null(GMCommunicationSetting.GatewayName);
                // A scan that finds nothing leaves the gateway name, the login prompt and the
                // address as they were.
                Assert.True(device.CommunicationSettings.PromptAtLogin);
                Assert.Null(device.CommunicationSettings.Address);
            }
        }

        [Theory]
        [InlineData("1.2.0.0", "1.3.0.0", true, false, 0)]
        [InlineData("1.4.0.0", "1.3.0.0", false, true, 1)]
        [InlineData("1.4.0.0", "1.3.0.0", false, true, 0)]
        public void MismatchDialogAsksForAVersionUpOrOffersTheConversionTheCommandAllows(string firmware, string project, bool olderShown, bool newerShown, int conversionArguments)
        {
            using (MainWindowTests.StartHost())
            using (var dialog = new GMDeviceMismatchMessage())
            {
                // Arguments is static, so every case sets it before the dialog reads it, and no
                // case relies on what another case left behind.
                ProjectEnvironmentCommand.Arguments = new string[conversionArguments];
                dialog.TargetMismatchMessageSetting(new TargetMismatchException2(new HostDeviceIdentification(4102, "16A9 0007", firmware), new HostDeviceIdentification(4102, "16A9 0007", project)));
                dialog.Show();
                Control Find(string name) => dialog.Controls.Find(name, true).Single();

                Assert.Equal(olderShown, Find("msg1Line1").Visible);
                Assert.Equal(newerShown, Find("msg2Line1").Visible);
                Assert.Equal(newerShown, Find("procovert").Visible);
                // The convert button is enabled only when ProjectEnvironmentCommand returns at
                // least one batch argument.
                Assert.Equal(newerShown && conversionArguments != 0, Find("procovert").Visible && Find("procovert").Enabled);
                Assert.Equal(firmware, Find("firmwareVersion").Text);
                Assert.Equal(project, Find("projectVersion").Text);
            }
        }

        [Fact]
        public void GatewayScanAddressIsThePortBigEndianFollowedByTheIPv4Address()
        {
            // The port comes first as two bytes, high byte first, followed by the four bytes of
            // the IPv4 address.
            Assert.Equal(new byte[] { 0x2D, 0xDF, 192, 168, 0, 10 }, GateWaySetting.GetIPAddressAndPortBytes(IPAddress.Parse("192.168.0.10"), GateWaySetting.PORTTCPGATEWAY));
        }
    }

    /// <summary>
    /// This command stands in for the project environment command, and the mismatch dialog asks it
    /// for batch arguments. ExecuteBatch does nothing, so clicking the convert button has no
    /// effect.
    /// </summary>
    [TypeGuid("{3E0B6A52-1C84-4F2B-9A7D-6B1E5C9F0A21}")]
    public class ProjectEnvironmentCommand : ICustomizedStandardCommand
    {
        internal static string[] Arguments = new string[0];

        public Guid OriginalCommandGuid => GMProgrammerGuidDefine.GUIDPROJECTENVIRONMENT;

        /// <summary>
        /// The shared static array is returned as it is, with no copy.
        /// </summary>
        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand) => Arguments;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public Guid GetCategory(ICommand originalCommand) => Guid.Empty;

        public string GetName(ICommand originalCommand) => "Project environment";

        public string GetDescription(ICommand originalCommand) => null;

        public string GetToolTipText(ICommand originalCommand) => null;

        public Icon GetSmallIcon(ICommand originalCommand) => null;

        public Icon GetLargeIcon(ICommand originalCommand) => null;

        public bool GetEnabled(ICommand originalCommand) => true;

        public string[] GetBatchCommand(ICommand originalCommand) => null;

        public bool IsVisible(bool bContextMenu, ICommand originalCommand) => true;

        public void AddedToUI(ICommand originalCommand) { }

        public void RemovedFromUI(ICommand originalCommand) { }

        public void ExecuteBatch(string[] arguments, ICommand originalCommand) { }
    }
}
