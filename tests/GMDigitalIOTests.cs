using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO;
using Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO;
using Lorvolin.GMProgrammer.GMDigitalIO.SerialCom;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMDigitalIOTests
    {
        private static IConnectorEditorFactory Factory()
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Single(g => g == new Guid("{039BD6DF-3189-4D4E-82B5-D27D43C2BB26}"));
            return ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
        }

        private static TestConnector UnitConnector(string id, int moduleType, params TestElement[] parameters)
        {
            var device = (IDeviceObject)ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDDEVICEOBJECTFACTORY).Create("40000", id, "1.0.0.0");
            var connector = new TestConnector { Device = device, ModuleType = moduleType };
            connector.Parameters.AddRange(parameters);
            return connector;
        }

        private static IConnectorEditor CreateEditor(TestConnector connector)
        {
            IConnectorEditor editor = Factory().Create(connector.Device, connector, null);
            editor.ConnectorEditorFrame = connector;
            editor.Reload();
            return editor;
        }

        [Fact]
        public void FactoryPicksTheEditorByUnitAndOnlyForTheUnitsOwnModuleType()
        {
            using (MainWindowTests.StartHost())
            {
                IConnectorEditorFactory factory = Factory();
                var cases = new (string Id, int ModuleType, string Editor)[]
                {
                    ("16A9 0200", 50020, "DigitalIO"),
                    ("16a9 0207", 50024, "DigitalIO"),
                    ("16A9 0202", 50020, null),
                    ("16A9 0801", 0xC36D, "SerialCom"),
                    ("16A9 0400", 0xC369, "AnalogPulseIO"),
                    ("16A9 0400", 0xC36D, null),
                    ("16A9 0801", 0xC369, null),
                };
                foreach (var c in cases)
                {
                    TestConnector connector = UnitConnector(c.Id, c.ModuleType);
                    IConnectorEditor editor = factory.Create(connector.Device, connector, null);
                    Assert.Equal(c.Editor, editor?.GetType().Namespace.Split('.').Last());
                    Assert.Equal(editor == null ? -1 : 200, factory.GetMatch(connector.Device, connector));
                }
            }
        }

        [Fact]
        public void DigitalIOPageShowsTheInputTimeConstantWritesTheChoiceAndPrintsIt()
        {
            using (MainWindowTests.StartHost())
            {
                var inputTimeConstant = new TestElement("ExUnitCfg_t_InCnst", "2");
                TestConnector connector = UnitConnector("16A9 0206", 50023,
                    new TestElement("ExUnitCfg", null, new TestElement("ExUnitCfg_t_Reserved", "7"), inputTimeConstant) { Id = GMProgrammerDefine.PARAMETERIDAGM1XY64D2T1 });
                using (IConnectorEditor editor = CreateEditor(connector))
                {
                    var page = Assert.IsType<DGIOPage>(editor.Pages.Single());
                    Assert.Equal(Resources.TEXP_TITLE_PAGE_NAME_32IN32OUT, page.PageName);
                    var combo = page.Controls.OfType<ComboBox>().Single();
                    Assert.Equal(2, combo.SelectedIndex);

                    combo.SelectedIndex = 5;
                    ((Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO.ConnectorEditor)editor).Save(true);
                    Assert.Equal("5", inputTimeConstant.Value);

                    Assert.Equal(new[] { Resources.TCIO_DISPLAY_NAME_INPUT_TIME_CONSTANT + ":", Resources.TCIO_VALUE_InputTimeConstant_5 }, page.GetParamForPrinter());
                    Assert.IsType<DGIOPrintPainter>(((IPrintableEx)page).CreatePrintPainter(0, 0));
                }
            }
        }

        [Fact]
        public void SerialComPageWritesTheCategorysChoicesButRefusesFullDuplexOnInterfaceTwo()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                var serialInterface = new TestElement("AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface", "1") { Values = new[] { "1", "2" } };
                var duplex = new TestElement("AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode", "0") { Values = new[] { "0", "1" } };
                TestConnector connector = UnitConnector("16A9 0801", 0xC36D,
                    new TestElement("SerialCfg", null, new TestElement("Port", null, serialInterface, duplex)) { Id = 2200011001L });
                using (IConnectorEditor editor = CreateEditor(connector))
                {
                    var page = Assert.IsType<SerialComPage>(editor.Pages.Single());
                    form.Controls.Add(page.Control);
                    form.Show();
                    Assert.Equal("Serial_Com " + Resources.TEXP_TITLE_PAGE_NAME_UNIT, page.PageName);

                    var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                    typeof(SerialComPage).GetField("treeClickButton", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, MouseButtons.Left);
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "Port");
                    var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                    Assert.Equal(new[] { serialInterface.Identifier, duplex.Identifier }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((IDataElement)r.Tag).Identifier));

                    grid[1, 0].Value = "2";
                    Assert.Equal("2", serialInterface.Value);

                    grid[1, 1].Value = "1";
                    Assert.Equal("0", duplex.Value);
                    Assert.Equal(Resources.SERIALCOM_DUPLEXMODE_NOT_SUPPORTED, grid[1, 1].ErrorText);
                }
            }
        }

        [Fact]
        public void AnalogPageRefusesAnOffsetOutOfRangeAndWritesAValidOne()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                var offset = new TestElement("ExUnitCfgPrm_t_OffsetValue", "0");
                TestConnector connector = UnitConnector("16A9 0400", 0xC369,
                    new TestElement("AnalogCfg", null, new TestElement("CH0", null,
                        new TestElement("ExUnitCfgPrm_t_ConversionEnable", "0") { Values = new[] { "0", "1" } },
                        new TestElement("ExUnitCfgPrm_t_InputRange", "0") { Values = new[] { "0", "1", "2", "3", "4", "5", "6" } },
                        new TestElement("ExUnitCfgPrm_t_AveragingProcess", "0") { Values = new[] { "0", "1", "2", "3" } },
                        offset)) { Id = 2200007001L });
                using (IConnectorEditor editor = CreateEditor(connector))
                {
                    var page = Assert.IsType<AnalogPluseIOPage>(editor.Pages.Single());
                    form.Controls.Add(page.Control);
                    form.Show();

                    var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                    typeof(AnalogPluseIOPage).GetField("treeClickButton", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, MouseButtons.Left);
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "CH0");
                    var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                    Assert.Equal(4, grid.RowCount);

                    MethodInfo validating = typeof(AnalogPluseIOPage).GetMethod("GridParameterCellValidating", BindingFlags.NonPublic | BindingFlags.Instance);
                    Action<string> type = text => validating.Invoke(page, new object[] { grid, Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { 1, 3, text }, null) });
                    type("5000");
                    Assert.Equal(string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, -3000, 3000), grid[1, 3].ErrorText);
                    Assert.Equal("0", offset.Value);

                    type("-2500");
                    Assert.Equal(string.Empty, grid[1, 3].ErrorText);
                    grid[1, 3].Value = "-2500";
                    Assert.Equal("-2500", offset.Value);
                }
            }
        }
    }
}
