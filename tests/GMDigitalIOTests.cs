using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Host;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO;
using Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO;
using Lorvolin.GMProgrammer.GMDigitalIO.SerialCom;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMDigitalIOTests
    {
        /// <summary>
        /// The frame is handed back through the out parameter so the caller disposes it; the host
        /// is shown before the unit is added.
        /// </summary>
        private static IDeviceObject NewUnit(out GMMainForm frame, string id)
        {
            frame = MainWindowTests.StartHost();
            frame.Show();
            return MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Machine.project", true), 40000, id);
        }

        [Theory]
        [InlineData("16A9 0200", "DigitalIO")]
        [InlineData("16a9 0207", "DigitalIO")]
        [InlineData("16A9 0202", null)]
        [InlineData("16A9 0801", "SerialCom")]
        [InlineData("16A9 0400", "AnalogPulseIO")]
        [InlineData("16A9 0601", "AnalogPulseIO")]
        public void EachUnitGetsThePageOfItsKind(string id, string kind)
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, id);
            using (frame)
            {
                // The page kind is the last segment of the single page's namespace; null means the
                // unit gets no page at all.
                Assert.Equal(kind, MainWindowTests.OpenDevice(frame, unit).Pages.SingleOrDefault()?.GetType().Namespace.Split('.').Last());
            }
        }

        [Fact]
        public void DigitalIOPageShowsTheInputTimeConstantWritesTheChoiceAndPrintsIt()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "16A9 0206");
            using (frame)
            {
                HostDeviceEditor editor = MainWindowTests.OpenDevice(frame, unit);
                DGIOPage page = MainWindowTests.OpenDevicePage<DGIOPage>(frame, unit);
                Assert.Equal(Resources.TEXP_TITLE_PAGE_NAME_32IN32OUT, page.PageName);
                var combo = page.Controls.OfType<ComboBox>().Single();
                // Index 2 is the input time constant a new unit starts with.
                Assert.Equal(2, combo.SelectedIndex);

                combo.SelectedIndex = 4;
                // The element holds the index as text and must carry the choice once the editor is
                // saved.
                editor.Save(true);

                Assert.Equal("4", MainWindowTests.Element(unit, "ExUnitCfg_t_InCnst").Value);
                Assert.Equal(new[] { Resources.TCIO_DISPLAY_NAME_INPUT_TIME_CONSTANT + ":", Resources.TCIO_VALUE_InputTimeConstant_4 }, page.GetParamForPrinter());
                Assert.IsType<DGIOPrintPainter>(((IPrintableEx)page).CreatePrintPainter(0, 0));
            }
        }

        [Fact]
        public void SerialComPageWritesTheCategorysChoicesButRefusesFullDuplexOnInterfaceTwo()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "16A9 0801");
            using (frame)
            {
                SerialComPage page = MainWindowTests.OpenDevicePage<SerialComPage>(frame, unit);
                Assert.Equal("Serial_Com " + Resources.TEXP_TITLE_PAGE_NAME_UNIT, page.PageName);

                var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                // Set to Left, as after a left click, because the tree node is selected in code
                // below.
                typeof(SerialComPage).GetField("treeClickButton", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, MouseButtons.Left);
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "Port");
                var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                // The first two rows must be the interface and the duplex mode, which the cell
                // writes below rely on.
                Assert.Equal(new[] { "AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface", "AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => ((IDataElement)r.Tag).Identifier));

                // A cell edit writes straight to the device element, without a save.
                grid[1, 0].Value = "2";
                Assert.Equal("2", MainWindowTests.Element(unit, "AGM1NSCS1M1ExUnitCfg_t_SerialCommunicationInterface").Value);

                // Full duplex is refused once interface 2 is set: the element stays "0" and the
                // cell shows the error.
                grid[1, 1].Value = "1";
                Assert.Equal("0", MainWindowTests.Element(unit, "AGM1NSCS1M1ExUnitCfg_t_FullDuplexHalfDuplexMode").Value);
                Assert.Equal(Resources.SERIALCOM_DUPLEXMODE_NOT_SUPPORTED, grid[1, 1].ErrorText);
            }
        }

        [Fact]
        public void AnalogPageRefusesAnOffsetOutOfRangeAndWritesAValidOne()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "16A9 0400");
            using (frame)
            {
                AnalogPluseIOPage page = MainWindowTests.OpenDevicePage<AnalogPluseIOPage>(frame, unit);

                var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                typeof(AnalogPluseIOPage).GetField("treeClickButton", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, MouseButtons.Left);
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "CH0");
                var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                int row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((IDataElement)r.Tag).Identifier == "ExUnitCfgPrm_t_OffsetValue").Index;

                // The private validating handler is invoked with args built through the non-public
                // (column, row, value) constructor, because no real edit happens here.
                MethodInfo validating = typeof(AnalogPluseIOPage).GetMethod("GridParameterCellValidating", BindingFlags.NonPublic | BindingFlags.Instance);
                Action<string> type = text => validating.Invoke(page, new object[] { grid, Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { 1, row, text }, null) });
                // "5000" lies outside -3000..3000 and "-" is not a number, yet both give the same
                // range message.
                foreach (string bad in new[] { "5000", "-" })
                {
                    type(bad);
                    Assert.Equal(string.Format(Resources.MESSAGE_ERROR_INPUT_NUMBER_RANGE, -3000, 3000), grid[1, row].ErrorText);
                }
                // A refused value leaves the element at its initial "0".
                Assert.Equal("0", MainWindowTests.Element(unit, "CH0").SubElements["ExUnitCfgPrm_t_OffsetValue"].Value);

                // An in-range value clears the error, but validating alone does not write it; the
                // cell write after it does.
                type("-2500");
                Assert.Equal(string.Empty, grid[1, row].ErrorText);
                grid[1, row].Value = "-2500";
                Assert.Equal("-2500", MainWindowTests.Element(unit, "CH0").SubElements["ExUnitCfgPrm_t_OffsetValue"].Value);
            }
        }
    }
}
