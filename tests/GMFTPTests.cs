using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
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
using Lorvolin.GMProgrammer.GMFTP.SSLTLS;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMFTPTests
    {
        /// <summary>A host interface answered by a function of the member's name and arguments.</summary>
        private class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer;

            /// <summary>
            /// Proxies any interface T; a property getter arrives as "get_" plus the property name.
            /// </summary>
            private Fake(Func<string, object[], object> answer) : base(typeof(T)) => this.answer = answer;

            public static T Of(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                object result = answer(call.MethodName, args);
                // The incoming args go back as the out arguments, so out and ref parameters keep
                // the values the caller passed.
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        /// <summary>A controller that takes file downloads and answers the certificate service with a result code.</summary>
        private class Controller
        {
            /// <summary>
            /// Holds the owners passed to SharedConnect, and the device reads as connected while
            /// any of them remain.
            /// </summary>
            public readonly HashSet<object> Owners = new HashSet<object>();
            public readonly List<string> Downloads = new List<string>();
            public readonly List<int> Written = new List<int>();
            public uint Result;

            public IOnlineDevice3 Device => Fake<IOnlineDevice3>.Of((name, args) =>
            {
                switch (name)
                {
                    case "get_IsConnected": return Owners.Count > 0;
                    case "SharedConnect": Owners.Add(args[0]); return null;
                    case "SharedDisconnect": Owners.Remove(args[0]); return null;
                    case "CreateDirFunctionService": return null;
                    // Records the second argument, the target path of the download.
                    case "CreateFileDownload": Downloads.Add((string)args[1]); return new FinishedDownload();
                    // Every call on the data node writer records its first argument, which must be
                    // an int, in Written.
                    case "CreateService": return Fake<ITaggedServiceWriter>.Of((n, a) => Fake<IDataNodeWriter>.Of((w, data) => { Written.Add((int)data[0]); return null; }));
                    case "ExecuteService": return Reply();
                    // Any member not listed throws, so a test fails if the code under test needs
                    // more of the device than is modelled.
                    default: throw new NotSupportedException(name);
                }
            });

            /// <summary>A download that is already over before its progress is first asked for.</summary>
            private class FinishedDownload : IFileDownload2
            {
                /// <summary>
                /// Every member of the async result answers with an already-signalled wait handle,
                /// so a wait on it returns at once.
                /// </summary>
                public IAsyncResult BeginDownload(bool bOverwrite, AsyncCallback callback, object asyncState) => Fake<IAsyncResult>.Of((n, a) => new ManualResetEvent(true));

                public void GetProgress(IAsyncResult asyncResult, out DownloadProgress progress, out long lSizeCompleted, out long lSizeOfJob)
                {
                    // Reports a finished job (10 of 10) on the very first poll.
                    progress = DownloadProgress.Completed;
                    lSizeCompleted = lSizeOfJob = 10;
                }

                public void EndDownload(IAsyncResult asyncResult)
                {
                }
            }

            private IServiceReader Reply()
            {
                // The header answers 390 for CommandGroup and 1 for every other member; the tag
                // answers 1 for TagId and Result for everything else.
                IServiceHeader header = Fake<IServiceHeader>.Of((n, a) => n == "get_CommandGroup" ? (object)(ushort)390 : (ushort)1);
                IServiceTagReader tag = Fake<IServiceTagReader>.Of((n, a) => n == "get_TagId" ? (object)(ushort)1 : Result);
                // Each call other than the Header getter returns a new enumerator over the single
                // tag.
                return Fake<IServiceReader>.Of((n, a) => n == "get_Header" ? header : (object)((IEnumerable<IServiceTagReader>)new[] { tag }).GetEnumerator());
            }
        }

        private static IDeviceObject AddController()
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            return MainWindowTests.AddDevice(project, 4102, "16A9 0001", "1.3.1.0");
        }

        /// <summary>Lets the online manager find the given controller for every device, as a connected gateway would.</summary>
        private static void Reach(Controller controller)
        {
            // Each GetOnlineDevice call builds a new proxy over the same controller; any other
            // manager call throws.
            IOnlineManager online = Fake<IOnlineManager>.Of((name, args) => name == "GetOnlineDevice" ? controller.Device : throw new NotSupportedException(name));
            object factory = ComponentManager.Singleton.InstanceFactory;
            // Overwrites the HostOnlineManager entry in the factory's private dictionary; a second
            // Reach replaces the first.
            var instances = (Dictionary<Type, object>)factory.GetType().GetField("systemInstances", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(factory);
            instances[typeof(HostOnlineManager)] = online;
        }

        /// <summary>
        /// Only messages of the host category are read, filtered by severity.
        /// </summary>
        private static string[] Messages(Severity severity) => SystemInstances.MessageStorage.GetMessages(HostMessageCategory.Instance).Where(m => m.Severity == severity).Select(m => m.Text).ToArray();

        private static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        [Fact]
        public void CertificateCommandIsInTheOnlineMenuAndWithoutAControllerOpensNoDialog()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                AddController();
                ToolStripItem item = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(i => i.Text == Resources.SSLTLC_CERT_CMD);
                var command = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.Core.Commands.ICommand>(new Guid("{9A03A975-7A42-4590-8849-C25653EAE9D7}"));

                item.PerformClick();

                // With no connected controller, the command is disabled, the click opens no dialog
                // and no online device is left behind.
                Assert.False(command.Enabled);
                Assert.Empty(Application.OpenForms.OfType<SSLTLSCertManageDialog>());
                Assert.Null(OnlineCommunications.OnlineDevice);
                // A batch call with any argument throws.
                Assert.Throws<_3S.ElreVia.Core.Commands.BatchTooManyArgumentsException>(() => command.ExecuteBatch(new[] { "x" }));
            }
        }

        [Fact]
        public void FileDownloadThatEndsBetweenPollsSucceedsAndReleasesTheDeviceItConnected()
        {
            using (MainWindowTests.StartHost())
            {
                AddController();
                var controller = new Controller();
                Reach(controller);
                string file = Path.GetTempFileName();
                try
                {
                    // Connects through the first controller, which leaves one owner registered
                    // there.
                    Assert.True(OnlineCommunications.CanConnectDevice());
                    // The download looks the project's device up again and may get another online device.
                    var target = new Controller();
                    // Pointing the manager at a second controller shows which device the download
                    // itself connects to.
                    Reach(target);
                    bool ok = OnlineCommunications.TriggerFileDownload(new FileStream(file, FileMode.Open, FileAccess.Read), "FTP/cert");
                    Assert.Equal(new string[0], Messages(Severity.Error));
                    Assert.True(ok);

                    // The remote path joins the folder and the temp file's name with the platform
                    // separator, e.g. "FTP/cert" and "tmp1.tmp" give "FTP/cert\tmp1.tmp" on
                    // Windows.
                    Assert.Equal(new[] { Path.Combine("FTP/cert", Path.GetFileName(file)) }, target.Downloads);
                    // The download releases its own connection, but the earlier connection stays
                    // until EndAsync.
                    Assert.Empty(target.Owners);
                    Assert.Single(controller.Owners);
                    OnlineCommunications.EndAsync();
                    Assert.Empty(controller.Owners);
                }
                finally
                {
                    // GetTempFileName creates the file, so it is removed even when an assertion
                    // fails.
                    File.Delete(file);
                }
            }
        }

        [Theory]
        [InlineData(0u, true)]
        [InlineData(5u, false)]
        public void DeletingTheCertificateSendsTheDeleteRequestAndReportsTheControllersAnswer(uint result, bool deleted)
        {
            using (MainWindowTests.StartHost())
            {
                AddController();
                var controller = new Controller { Result = result };
                Reach(controller);
                using (var dialog = new SSLTLSCertManageDialog())
                {
                    ((RadioButton)dialog.Controls.Find("DeleteRadioButton", true).Single()).Checked = true;
                    // The handler is called with a null sender, so it must not rely on the sender.
                    Call(dialog, "OKButtonClick", null, EventArgs.Empty);

                    // Exactly one value, 2, must be written to the service.
                    Assert.Equal(new[] { 2 }, controller.Written);
                    Assert.Equal(deleted ? new[] { Resources.MESSAGE_INFORMATION_CERT_DELETE } : new string[0], Messages(Severity.Information));
                    Assert.Equal(deleted ? new string[0] : new[] { Resources.MESSAGE_ERROR_CERT_DELETE }, Messages(Severity.Error));
                    // A success closes the dialog; after a failure the dialog stays open with OK
                    // enabled.
                    Assert.True(deleted ? dialog.IsDisposed : dialog.Controls.Find("OK", true).Single().Enabled);
                }
            }
        }

        [Fact]
        public void ParameterPageShowsTheNetworkAndFtpSettingsChecksTheInputAndKeepsItQuotedInTheDevice()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject device = AddController();
                frame.Show();
                IEditorPage page = MainWindowTests.OpenDevicePage(frame, device, Resources.PLCParameterPageName);
                var tree = (TreeView)page.Control.Controls.Find("CategoryTree", true).Single();
                var grid = (DataGridView)page.Control.Controls.Find("GridParameter", true).Single();
                Assert.Equal(new[] { "Network settings", "FTP settings" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                Set(page.Control, "treeClickButton", MouseButtons.Left);
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                // Only visible rows count; these are the initial FTP settings values.
                Assert.Equal(new[] { "1", "300", "", "", "0", "" }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[1].Value));

                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // Runs the tree's validating handler after switching back to network settings, as
                // leaving the node would.
                Call(page.Control, "CategoryTreeValidating", tree, new System.ComponentModel.CancelEventArgs());
                int Row(string identifier) => grid.Rows.Cast<DataGridViewRow>().Single(r => ((IDataElement)r.Tag).Identifier == identifier).Index;
                int lan1 = Row("eth1_NetworkSettings_t_eth1_IPAddress"), lan2 = Row("eth2_NetworkSettings_t_eth2_IPAddress");
                foreach (var (input, lan1Error, lan2Error, written) in new[]
                {
                    ("224.0.0.1", "", Resources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE, "'192.168.2.10'"),
                    ("192.168.1.20", Resources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME, "", "'192.168.2.10'"),
                    ("10.0.0.5", "", "", "'10.0.0.5'"),
                })
                {
                    // Reset before each case, so each validation starts from the same flag state.
                    Set(page.Control, "flagValid", false);
                    var args = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new object[] { 1, lan2, input }, null);
                    Call(page.Control, "GridParameterCellValidating", grid, args);
                    Assert.Equal((lan1Error, lan2Error), (grid[1, lan1].ErrorText, grid[1, lan2].ErrorText));
                    // A refused input leaves the earlier value, and stored addresses keep their
                    // single quotes.
                    Assert.Equal(written, MainWindowTests.Element(device, "eth2_NetworkSettings_t_eth2_IPAddress").Value);
                }
                // LAN1 keeps its value through all the cases.
                Assert.Equal("'192.168.1.10'", MainWindowTests.Element(device, "eth1_NetworkSettings_t_eth1_IPAddress").Value);
            }
        }

        [Fact]
        public void SettingPageWithoutTheDiagnosisLibraryKeepsDeviceDiagnosisOff()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject device = AddController();
                IEditorPage page = MainWindowTests.OpenDevice(frame, device).Pages.Single(p => p.PageName == Resources.PlcSettingPageName);
                var check = (CheckBox)page.Control.Controls.Find("ckkEnableDiagnosis", true).Single();

                // Without the diagnosis library the checkbox is disabled, and checking it in code
                // must still leave EnableDiagnosis off in the driver info.
                Assert.False(check.Enabled);
                check.Checked = true;
                Assert.False(((IDriverInfo8)((IDeviceObject2)device).DriverInfo).EnableDiagnosis);
            }
        }
    }
}
