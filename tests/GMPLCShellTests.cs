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
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMPLCShell;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMPLCShellTests
    {

        /// <summary>
        /// Already completed when returned. The reply text rides along so EndExecuteShellCommand
        /// can read it back, and no wait handle is needed.
        /// </summary>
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
            /// <summary>
            /// Keyed by the exact command text. A command missing here yields a null reply, which
            /// EndExecuteShellCommand turns into the "unknown command" failure.
            /// </summary>
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
            /// <summary>
            /// Every command in send order, including the "getcmdlist" queries the page makes on
            /// its own.
            /// </summary>
            public readonly List<string> Sent = new List<string>();
            public Exception ConnectFailure;

            public bool IsConnected { get; private set; }

            /// <summary>
            /// With ConnectFailure set, the throw leaves IsConnected as it was.
            /// </summary>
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

            /// <summary>
            /// The callback runs before this returns, so the caller sees a result completed
            /// synchronously.
            /// </summary>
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

        /// <summary>
        /// Reply to "getcmdlist", CRLF separated. Of these six, the tests expect only
        /// "resetprgorg", "status" and "dpt-get" to be offered.
        /// </summary>
        private const string CommandList = "resetprgorg\r\nresetprgcold\r\nresetprg\r\nstatus\r\nmem\r\ndpt-get";

        /// <summary>The shell page of the controller, as a double click on it in the project tree opens it.</summary>
        private static Control ShellPage(GMMainForm frame, string id = "16A9 0007", string name = "Device")
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            MainWindowTests.AddDevice(project, 4102, id);
            frame.Show();
            return MainWindowTests.OpenDevice(frame, MainWindowTests.Device(project, name)).Pages.SingleOrDefault(p => p.PageName == Resources.PlcShellPageName)?.Control;
        }

        private static void Enter(Control page, string command)
        {
            Control combo = page.Controls.Find("commandComboBox", true).Single();
            combo.Text = command;
            // OnKeyPress is protected, so it is invoked by reflection to type Enter into the combo
            // box, which runs the command.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { new KeyPressEventArgs('\r') });
        }

        private static string Output(Control page) => page.Controls.Find("commandOutputTextBox", true).Single().Text;

        private static string[] Messages(Severity severity) => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == severity).Select(m => m.Text).ToArray();

        [Fact]
        public void ShellPageOfAGM1CPUReportsThatNoControllerIsConnected()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Control page = ShellPage(frame);

                Enter(page, "status");
                page.Controls.Find("selectStandardCommandButton", true).Cast<Button>().Single().PerformClick();

                // Enter and the standard-command button together must leave exactly one error and
                // one information message, both "not connected".
                Assert.Equal(new[] { Resources.PlcShellErr_NotConnected }, Messages(Severity.Error));
                Assert.Equal(new[] { Resources.PlcShellErr_NotConnected }, Messages(Severity.Information));
                Assert.Equal(string.Empty, Output(page));
            }
        }

        /// <summary>
        /// A lowercase id still gets the page, but the connector named "CPU_IO" does not.
        /// </summary>
        [Theory]
        [InlineData("16a9 0002", "Device", true)]
        [InlineData("16A9 0007", "CPU_IO", false)]
        public void OnlyTheCPUConnectorOfAGM1CPUGetsTheShell(string id, string name, bool shown)
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Assert.Equal(shown, ShellPage(frame, id: id, name: name) != null);
            }
        }

        [Fact]
        public void ShellConnectsSendsTheCommandAndShowsTheReplyButKeepsDeniedCommandsBack()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // "dpt-get" answers with an empty string, not null, so it counts as executed.
                // "nosuch" has no entry and fails.
                var shell = new ShellDevice { Replies = { ["getcmdlist"] = CommandList, ["status"] = "running", ["dpt-get"] = "" } };
                Control page = ShellPage(frame, id: "16A9 0001");
                // Swaps the page's private device for the fake. The page must already exist, which
                // ShellPage ensures.
                page.GetType().GetField("onlineDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, shell);

                Enter(page, "status");
                Enter(page, "mem");
                Enter(page, "dpt-get");
                Enter(page, "nosuch");

                Assert.True(shell.IsConnected);
                // The list is fetched again before each command. "mem" is in the list but held
                // back, so it is never sent. "nosuch" is not in the list at all and is still sent.
                Assert.Equal(new[] { "getcmdlist", "status", "getcmdlist", "getcmdlist", "dpt-get", "getcmdlist", "nosuch" }, shell.Sent);
                // Each command is echoed, then its reply, with "----" between entries. The
                // held-back "mem" gets an empty reply block, and the failing "nosuch" gets nothing
                // at all. Carriage returns are dropped before comparing.
                Assert.Equal("status\n\nrunning\n\n----\nmem\n\n\n----\ndpt-get\n\n" + Resources.PlcShell_CommandExecuted + "\n", Output(page).Replace("\r", ""));
                Assert.Equal(new[] { string.Format(Resources.PlcShellErr_ExecuteCommandFailed, "unknown command") }, Messages(Severity.Error));
                // lastCommands keeps the allowed part of the last list, in the controller's order.
                Assert.Equal(new[] { "resetprgorg", "status", "dpt-get" }, (string[])page.GetType().GetField("lastCommands", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page));
            }
        }

        [Fact]
        public void ALoginThatIsToBeHandledSilentlyShowsNoErrorAndSendsNothing()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // The true flag marks a failure to be handled silently. The second attempt, with
                // false, must report its message.
                var shell = new ShellDevice { ConnectFailure = new InteractiveLoginFailedException("cancelled", true) };
                Control page = ShellPage(frame, id: "16A9 0001");
                page.GetType().GetField("onlineDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, shell);

                Enter(page, "status");
                shell.ConnectFailure = new InteractiveLoginFailedException("Login refused", false);
                Enter(page, "status");

                // Connect failed both times, so not even "getcmdlist" goes out.
                Assert.Empty(shell.Sent);
                Assert.Equal(new[] { "Login refused" }, Messages(Severity.Error));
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
                    // Pumps pending window messages so the dialog has loaded its list before the
                    // asserts.
                    Application.DoEvents();

                    Assert.Equal(new[] { "resetprgorg", "status", "dpt-get" }, dialog.BrowserCommands);
                    Assert.Equal(dialog.BrowserCommands, dialog.Controls.Find("standardCommandsListBox", true).Cast<ListBox>().Single().Items.Cast<string>());
                    // The list is queried once only, and the dialog disconnects afterwards.
                    Assert.Equal(new[] { "getcmdlist" }, shell.Sent);
                    Assert.False(shell.IsConnected);
                }
            }
        }
    }
}
