using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Host;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMPLCShell;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMPLCShellTests
    {

        private class EditorFrame : IConnectorEditorFrame
        {
            public IDeviceObject Device;

            public IConnector GetConnector(int nConnectorId, bool bToModify = false) => null;

            public IDeviceObject GetAssociatedDeviceObject(bool bToModify) => Device;

            public event EventHandler OnlineStateChanged { add { } remove { } }
        }

        private class Reply : IAsyncResult
        {
            public object AsyncState { get; set; }
            public string Text;
            public bool IsCompleted => true;
            public bool CompletedSynchronously => true;
            public System.Threading.WaitHandle AsyncWaitHandle => null;
        }

        /// <summary>A controller whose shell answers from a table and records what it was sent.</summary>
        private class ShellDevice : IOnlineDevice9, IPLCShellServiceHandler
        {
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
            public readonly List<string> Sent = new List<string>();
            public Exception ConnectFailure;

            public bool IsConnected { get; private set; }

            public void SharedConnect(object connectObject) => IsConnected = ConnectFailure == null ? true : throw ConnectFailure;

            public void SharedDisconnect(object connectObject) => IsConnected = false;

            public void Connect() => SharedConnect(null);

            public void Disconnect() => SharedDisconnect(null);

            public IDirectoryFunctionService CreateDirFunctionService() => throw new NotSupportedException();

            public object CreateFileUpload(Stream stream, string stRemoteFileName) => throw new NotSupportedException();

            public IFileDownload CreateFileDownload(Stream stream, string stDestinationPath) => throw new NotSupportedException();

            public IPLCShellServiceHandler CreatePLCShellServiceHandler() => this;

            public ITaggedServiceWriter CreateService(long lServiceGroup, int usCommand) => throw new NotSupportedException();

            public IServiceReader ExecuteService(ITaggedServiceWriter writer) => throw new NotSupportedException();

            public IAsyncResult BeginExecuteService(ITaggedServiceWriter writer, AsyncCallback callback, object state) => throw new NotSupportedException();

            public IServiceReader EndExecuteService(IAsyncResult result) => throw new NotSupportedException();

            public IAsyncResult BeginExecuteShellCommand(AsyncCallback callback, object asyncState, string stCommand)
            {
                Sent.Add(stCommand);
                var reply = new Reply { AsyncState = asyncState, Text = Replies.TryGetValue(stCommand, out string text) ? text : null };
                callback?.Invoke(reply);
                return reply;
            }

            public string EndExecuteShellCommand(IAsyncResult asyncResult) => ((Reply)asyncResult).Text ?? throw new InvalidOperationException("unknown command");

            public void CancelCommand(IAsyncResult asyncResult)
            {
            }
        }

        private const string CommandList = "resetprgorg\r\nresetprgcold\r\nresetprg\r\nstatus\r\nmem\r\ndpt-get";

        private static IDeviceObject AddDevice(int type, string id)
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            return MainWindowTests.AddDevice(project, type, id);
        }

        private static IConnectorEditorFactory Factory()
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Single(g => g == new Guid("{6514318E-D6CA-4C75-8F53-F05C317E8FE6}"));
            return ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
        }

        /// <summary>The shell page of the CPU connector, as the device editor gets it from the factory.</summary>
        private static Control ShellPage(IConnectorEditor editor, IDeviceObject device)
        {
            editor.ConnectorEditorFrame = new EditorFrame { Device = device };
            editor.Reload();
            IEditorPage page = editor.Pages.Single();
            Assert.Equal(Resources.PlcShellPageName, page.PageName);
            return page.Control;
        }

        private static void Enter(Control page, string command)
        {
            Control combo = page.Controls.Find("commandComboBox", true).Single();
            combo.Text = command;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { new KeyPressEventArgs('\r') });
        }

        private static string Output(Control page) => page.Controls.Find("commandOutputTextBox", true).Single().Text;

        private static string[] Messages(Severity severity) => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == severity).Select(m => m.Text).ToArray();

        [Fact]
        public void ShellPageOfAGM1CPUReportsThatNoControllerIsConnected()
        {
            using (MainWindowTests.StartHost())
            {
                IDeviceObject device = AddDevice(4102, "16A9 0007");
                IConnectorEditorFactory factory = Factory();
                Assert.Equal(200, factory.GetMatch(device, new TestConnector { ModuleType = 256 }));
                using (IConnectorEditor editor = factory.Create(device, new TestConnector { ModuleType = 256 }, null))
                {
                    Control page = ShellPage(editor, device);

                    Enter(page, "status");
                    page.Controls.Find("selectStandardCommandButton", true).Cast<Button>().Single().PerformClick();

                    Assert.Equal(new[] { Resources.PlcShellErr_NotConnected }, Messages(Severity.Error));
                    Assert.Equal(new[] { Resources.PlcShellErr_NotConnected }, Messages(Severity.Information));
                    Assert.Equal(string.Empty, Output(page));
                }
            }
        }

        [Theory]
        [InlineData(4102, "16a9 0002", 256, true)]
        [InlineData(4102, "16A9 0007", 257, false)]
        [InlineData(4102, "16A9 0003", 256, false)]
        [InlineData(4097, "16A9 0001", 256, false)]
        public void OnlyTheCPUConnectorOfAGM1CPUGetsTheShell(int type, string id, int moduleType, bool matched)
        {
            using (MainWindowTests.StartHost())
            {
                IDeviceObject device = AddDevice(type, id);
                var connector = new TestConnector { ModuleType = moduleType };

                Assert.Equal(matched ? 200 : -1, Factory().GetMatch(device, connector));
                Assert.Equal(matched, Factory().Create(device, connector, null) != null);
            }
        }

        [Fact]
        public void ShellConnectsSendsTheCommandAndShowsTheReplyButKeepsDeniedCommandsBack()
        {
            using (MainWindowTests.StartHost())
            {
                IDeviceObject device = AddDevice(4102, "16A9 0001");
                var shell = new ShellDevice { Replies = { ["getcmdlist"] = CommandList, ["status"] = "running", ["dpt-get"] = "" } };
                using (IConnectorEditor editor = Factory().Create(device, new TestConnector { ModuleType = 256 }, null))
                {
                    Control page = ShellPage(editor, device);
                    page.GetType().GetField("onlineDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, shell);

                    Enter(page, "status");
                    Enter(page, "mem");
                    Enter(page, "dpt-get");
                    Enter(page, "nosuch");

                    Assert.True(shell.IsConnected);
                    Assert.Equal(new[] { "getcmdlist", "status", "getcmdlist", "getcmdlist", "dpt-get", "getcmdlist", "nosuch" }, shell.Sent);
                    Assert.Equal("status\n\nrunning\n\n----\nmem\n\n\n----\ndpt-get\n\n" + Resources.PlcShell_CommandExecuted + "\n", Output(page).Replace("\r", ""));
                    Assert.Equal(new[] { string.Format(Resources.PlcShellErr_ExecuteCommandFailed, "unknown command") }, Messages(Severity.Error));
                    Assert.Equal(new[] { "resetprgorg", "status", "dpt-get" }, (string[])page.GetType().GetField("lastCommands", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page));
                }
            }
        }

        [Fact]
        public void ALoginThatIsToBeHandledSilentlyShowsNoErrorAndSendsNothing()
        {
            using (MainWindowTests.StartHost())
            {
                IDeviceObject device = AddDevice(4102, "16A9 0001");
                var shell = new ShellDevice { ConnectFailure = new InteractiveLoginFailedException("cancelled", true) };
                using (IConnectorEditor editor = Factory().Create(device, new TestConnector { ModuleType = 256 }, null))
                {
                    Control page = ShellPage(editor, device);
                    page.GetType().GetField("onlineDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, shell);

                    Enter(page, "status");
                    shell.ConnectFailure = new InteractiveLoginFailedException("Login refused", false);
                    Enter(page, "status");

                    Assert.Empty(shell.Sent);
                    Assert.Equal(new[] { "Login refused" }, Messages(Severity.Error));
                }
            }
        }

        [Fact]
        public void CommandPickerListsTheControllersCommandsWithoutTheDeniedOnesAndDisconnects()
        {
            using (MainWindowTests.StartHost())
            {
                var shell = new ShellDevice { Replies = { ["getcmdlist"] = CommandList } };
                using (var dialog = new SelectStandardCommandDialog(true, shell))
                {
                    dialog.Initialize(Resources.PlcShellInsertStandardCommand, null);
                    dialog.Show();
                    Application.DoEvents();

                    Assert.Equal(new[] { "resetprgorg", "status", "dpt-get" }, dialog.BrowserCommands);
                    Assert.Equal(dialog.BrowserCommands, dialog.Controls.Find("standardCommandsListBox", true).Cast<ListBox>().Single().Items.Cast<string>());
                    Assert.Equal(new[] { "getcmdlist" }, shell.Sent);
                    Assert.False(shell.IsConnected);
                }
            }
        }
    }
}
