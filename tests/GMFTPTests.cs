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

            private Fake(Func<string, object[], object> answer) : base(typeof(T)) => this.answer = answer;

            public static T Of(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object[] args = call.Args;
                object result = answer(call.MethodName, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        private class Choice : IEnumerationValue
        {
            public string VisibleName { get; set; }
        }

        private class Parameter : Element, IParameter
        {
            public Parameter(string identifier, params Element[] children) : base(identifier, null, null, children)
            {
            }

            public long Id => long.Parse(Identifier);
            public ChannelType ChannelType => ChannelType.None;
            public IIoMapping IoMapping => null;
            public uint GetBitSize() => 0;
        }

        private class Element : IDataElement6, IEnumerationDataElement, IDataElementCollection
        {
            public readonly List<Element> Children = new List<Element>();

            public Element(string identifier, string baseType, string value, params Element[] children)
            {
                Identifier = identifier;
                BaseType = baseType;
                Value = value;
                Children.AddRange(children);
            }

            public AccessRight GetAccessRight(bool bOnline) => (AccessRight)3;
            public string Identifier { get; }
            public string VisibleName => Identifier;
            public string Value { get; set; }
            public string DefaultValue => "";
            public string Unit => "";
            public string Description => "";
            public bool HasBaseType => BaseType != null;
            public string BaseType { get; }
            public bool HasSubElements => Children.Count > 0;
            public IDataElementCollection SubElements => this;
            public bool IsEnumeration => BaseType == "ENUM";
            public bool IsRangeType => false;
            public string MinValue => null;
            public string MaxValue => null;
            public string GetTypeString() => BaseType;
            public IEnumerationValue EnumerationValue => null;
            public IEnumerationValue[] EnumerationValues => new IEnumerationValue[] { new Choice { VisibleName = "0" }, new Choice { VisibleName = "1" } };
            public string GetValueForEnumeration(IEnumerationValue enumerationValue) => enumerationValue.VisibleName;
            public IEnumerationValue GetEnumerationValue(string stValue, out int nIndex) { nIndex = 0; return null; }
            public int Count => Children.Count;
            public IDataElement this[int nIndex] => Children[nIndex];
            public IDataElement this[string stIdentifier] => Children.FirstOrDefault(c => c.Identifier == stIdentifier);
            public IEnumerator GetEnumerator() => Children.GetEnumerator();
        }

        /// <summary>The CPU connector with the network and FTP parameters, as the device editor hands it to its connector editors.</summary>
        private class Connector : IConnector, IParameterSet, IConnectorEditorFrame
        {
            public readonly List<Parameter> Parameters = new List<Parameter>
            {
                new Parameter("2300000001",
                    new Element("NetworkSettings_t_eth1_NetworkSettings", null, null,
                        new Element("eth1_NetworkSettings_t_eth1_IPAddress", "STRING", "'192.168.1.10'"),
                        new Element("eth1_NetworkSettings_t_eth1_SubnetMask", "STRING", "'255.255.255.0'"),
                        new Element("eth1_NetworkSettings_t_eth1_DefaultGateway", "STRING", "'0.0.0.0'")),
                    new Element("NetworkSettings_t_eth2_NetworkSettings", null, null,
                        new Element("eth2_NetworkSettings_t_eth2_IPAddress", "STRING", "'192.168.2.10'"),
                        new Element("eth2_NetworkSettings_t_eth2_SubnetMask", "STRING", "'255.255.255.0'"),
                        new Element("eth2_NetworkSettings_t_eth2_DefaultGateway", "STRING", "'0.0.0.0'"))),
                new Parameter("2300000002",
                    new Element("FtpSetting_t_FtpEnable", "ENUM", "1"),
                    new Element("FtpSetting_t_FtpDisconnectTime", "UDINT", "600"),
                    new Element("FtpSetting_t_Account", null, null,
                        new Element("FtpAccount_t_UserName", "STRING", "'operator'"),
                        new Element("FtpAccount_t_Password", "STRING", "'Secret123'")),
                    new Element("FtpSetting_t_SslTls", null, null,
                        new Element("SslTls_t_UseSslTls", "ENUM", "0"),
                        new Element("SslTls_t_Password", "STRING", "''"))),
            };

            public Connector Writable;
            public bool Unreadable;
            public IDeviceObject Device;

            public int ModuleType => 256;
            public int ConnectorId => 0;
            public ConnectorRole ConnectorRole => ConnectorRole.Child;
            public string Interface => "Ethernet";
            public string VisibleInterfaceName => "Ethernet";
            public IParameterSet HostParameterSet => this;
            public IDeviceObject GetDeviceObject() => Device;
            public bool Contains(long lParameterId) => Parameters.Any(p => p.Id == lParameterId);
            public IParameter GetParameter(long lParameterId) => Parameters.Single(p => p.Id == lParameterId);
            public IParameter AddParameter(long lParameterId, string stName, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType) => null;
            public IEnumerator GetEnumerator() => Parameters.GetEnumerator();
            public IConnector GetConnector(int nConnectorId, bool bToModify = false) => bToModify ? Writable : Unreadable ? null : this;
            public IDeviceObject GetAssociatedDeviceObject(bool bToModify) => Device;
            public event EventHandler OnlineStateChanged { add { } remove { } }

            public Element Find(string identifier) => Find(Parameters, identifier);

            private static Element Find(IEnumerable<Element> elements, string identifier) =>
                elements.Select(e => e.Identifier == identifier ? e : Find(e.Children, identifier)).FirstOrDefault(e => e != null);
        }

        /// <summary>A controller that takes file downloads and answers the certificate service with a result code.</summary>
        private class Controller
        {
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
                    case "CreateFileDownload": Downloads.Add((string)args[1]); return new FinishedDownload();
                    case "CreateService": return Fake<ITaggedServiceWriter>.Of((n, a) => Fake<IDataNodeWriter>.Of((w, data) => { Written.Add((int)data[0]); return null; }));
                    case "ExecuteService": return Reply();
                    default: throw new NotSupportedException(name);
                }
            });

            /// <summary>A download that is already over before its progress is first asked for.</summary>
            private class FinishedDownload : IFileDownload2
            {
                public IAsyncResult BeginDownload(bool bOverwrite, AsyncCallback callback, object asyncState) => Fake<IAsyncResult>.Of((n, a) => new ManualResetEvent(true));

                public void GetProgress(IAsyncResult asyncResult, out DownloadProgress progress, out long lSizeCompleted, out long lSizeOfJob)
                {
                    progress = DownloadProgress.Completed;
                    lSizeCompleted = lSizeOfJob = 10;
                }

                public void EndDownload(IAsyncResult asyncResult)
                {
                }
            }

            private IServiceReader Reply()
            {
                IServiceHeader header = Fake<IServiceHeader>.Of((n, a) => n == "get_CommandGroup" ? (object)(ushort)390 : (ushort)1);
                IServiceTagReader tag = Fake<IServiceTagReader>.Of((n, a) => n == "get_TagId" ? (object)(ushort)1 : Result);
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
            IOnlineManager online = Fake<IOnlineManager>.Of((name, args) => name == "GetOnlineDevice" ? controller.Device : throw new NotSupportedException(name));
            object factory = ComponentManager.Singleton.InstanceFactory;
            var instances = (Dictionary<Type, object>)factory.GetType().GetField("systemInstances", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(factory);
            instances[typeof(HostOnlineManager)] = online;
        }

        private static IConnectorEditor Editor(string factoryGuid, IDeviceObject device, Connector connector)
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null).Single(g => g == new Guid(factoryGuid));
            var factory = ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
            Assert.Equal(200, factory.GetMatch(device, connector));
            IConnectorEditor editor = factory.Create(device, connector, null);
            editor.ConnectorEditorFrame = connector;
            editor.Reload();
            return editor;
        }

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

                Assert.False(command.Enabled);
                Assert.Empty(Application.OpenForms.OfType<SSLTLSCertManageDialog>());
                Assert.Null(OnlineCommunications.OnlineDevice);
                Assert.Throws<_3S.ElreVia.Core.Commands.BatchTooManyArgumentsException>(() => command.ExecuteBatch(new[] { "x" }));
            }
        }

        [Fact]
        public void FileDownloadThatEndsBetweenPollsSucceedsAndReleasesTheConnection()
        {
            using (MainWindowTests.StartHost())
            {
                AddController();
                var controller = new Controller();
                Reach(controller);
                string file = Path.GetTempFileName();
                try
                {
                    Assert.True(OnlineCommunications.CanConnectDevice());
bool ok = OnlineCommunications.TriggerFileDownload(new FileStream(file, FileMode.Open, FileAccess.Read), "FTP/cert");
                    Assert.Equal(new string[0], Messages(Severity.Error));
Assert.True(ok);

                    Assert.Equal(new[] { Path.Combine("FTP/cert", Path.GetFileName(file)) }, controller.Downloads);
                    Assert.Single(controller.Owners);
                    OnlineCommunications.EndAsync();
                    Assert.Empty(controller.Owners);
                }
                finally
                {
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
                    Call(dialog, "OKButtonClick", null, EventArgs.Empty);

                    Assert.Equal(new[] { 2 }, controller.Written);
                    Assert.Equal(deleted ? new[] { Resources.MESSAGE_INFORMATION_CERT_DELETE } : new string[0], Messages(Severity.Information));
                    Assert.Equal(deleted ? new string[0] : new[] { Resources.MESSAGE_ERROR_CERT_DELETE }, Messages(Severity.Error));
                    Assert.True(deleted ? dialog.IsDisposed : dialog.Controls.Find("OK", true).Single().Enabled);
                }
            }
        }

        [Fact]
        public void ParameterPageShowsTheNetworkAndFtpSettingsChecksTheInputAndWritesItQuoted()
        {
            using (MainWindowTests.StartHost())
            {
                var connector = new Connector { Device = AddController(), Writable = new Connector() };
                using (IConnectorEditor editor = Editor("{CB1968CB-51AA-46BE-B3B4-6F4A4D5FC53E}", connector.Device, connector))
                using (var form = new Form())
                {
                    IEditorPage page = editor.Pages.Single();
                    Assert.Equal(Resources.PLCParameterPageName, page.PageName);
                    form.Controls.Add(page.Control);
                    form.Show();
                    var tree = (TreeView)page.Control.Controls.Find("CategoryTree", true).Single();
                    var grid = (DataGridView)page.Control.Controls.Find("GridParameter", true).Single();
                    Assert.Equal(new[] { "2300000001", "2300000002" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                    Set(page.Control, "treeClickButton", MouseButtons.Left);
                    tree.SelectedNode = tree.Nodes[0].Nodes[1];
                    Assert.Equal(new[] { "1", "600", "operator", "●●●●●●●●●", "0", "" }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[1].Value));

                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    Call(page.Control, "CategoryTreeValidating", tree, new System.ComponentModel.CancelEventArgs());
                    int Row(string identifier) => grid.Rows.Cast<DataGridViewRow>().Single(r => ((IDataElement)r.Tag).Identifier == identifier).Index;
                    int lan1 = Row("eth1_NetworkSettings_t_eth1_IPAddress"), lan2 = Row("eth2_NetworkSettings_t_eth2_IPAddress");
                    void Validate(string input)
                    {
                        Set(page.Control, "flagValid", false);
                        var args = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new object[] { 1, lan2, input }, null);
                        Call(page.Control, "GridParameterCellValidating", grid, args);
                    }
                    foreach (var (input, lan1Error, lan2Error, written) in new[]
                    {
                        ("224.0.0.1", "", Resources.MESSAGE_ERROR_INPUT_IPADRESS_OUTRANGE, "'192.168.2.10'"),
                        ("192.168.1.20", Resources.MESSAGE_ERROR_INPUT_NETWORKADDRESS_SAME, "", "'192.168.2.10'"),
                        ("10.0.0.5", "", "", "'10.0.0.5'"),
                    })
                    {
                        Validate(input);
                        Assert.Equal((lan1Error, lan2Error), (grid[1, lan1].ErrorText, grid[1, lan2].ErrorText));
                        Assert.Equal(written, connector.Writable.Find("eth2_NetworkSettings_t_eth2_IPAddress").Value);
                    }
                    Assert.Equal("'192.168.1.10'", connector.Writable.Find("eth1_NetworkSettings_t_eth1_IPAddress").Value);

                    connector.Writable = null;
                    Validate("10.0.0.6");
                    Assert.Equal(new[] { Resources.MESSAGE_ERROR_PLCPARAMETER_SAVE }, Messages(Severity.Error));
                    connector.Unreadable = true;
                    Validate("224.0.0.1");
                    Assert.Equal("", grid[1, lan2].ErrorText);
                }
            }
        }

        [Fact]
        public void SettingPageWithoutTheDiagnosisLibraryKeepsDeviceDiagnosisOff()
        {
            using (MainWindowTests.StartHost())
            {
                var connector = new Connector { Device = AddController() };
                using (IConnectorEditor editor = Editor("{BE9DEF02-6A23-4B49-87C6-37D14303174D}", connector.Device, connector))
                {
                    IEditorPage page = editor.Pages.Single();
                    var check = (CheckBox)page.Control.Controls.Find("ckkEnableDiagnosis", true).Single();

                    Assert.Equal(Resources.PlcSettingPageName, page.PageName);
                    Assert.False(check.Enabled);
                    check.Checked = true;
                    Assert.False(((IDriverInfo8)((IDeviceObject2)connector.Device).DriverInfo).EnableDiagnosis);
                }
            }
        }
    }
}
