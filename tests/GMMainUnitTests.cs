using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Host;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMMainUnit.CPUIO;
using Lorvolin.GMProgrammer.GMMainUnit.HSC;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMMainUnitTests
    {
        /// <summary>
        /// The caller owns the returned frame and must dispose it, so every test wraps it in a
        /// using block. The project is always named "Machine" and is built through the File menu.
        /// </summary>
        private static IDeviceObject NewUnit(out GMMainForm frame, string name)
        {
            frame = MainWindowTests.StartHost();
            frame.Show();
            return MainWindowTests.Device(MainWindowTests.NewProjectFromTheMenu(frame, "Machine"), name);
        }

        [Fact]
        public void CPUIOPageShowsTheHostParameterAndWritesTheChangedSettingIntoItsOwnElement()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "CPU_IO");
            using (frame)
            {
                CPUIOPage page = MainWindowTests.OpenDevicePage<CPUIOPage>(frame, unit);

                var grid = (PropertyGrid)page.Controls.Find("PropertyGrid", true).Single();
                var settings = (CPUIOParameter)grid.SelectedObject;
                // This checks that the page shows the value already held by the host parameter
                // before anything is edited.
                Assert.Equal((CPUIOParameter.InputTimeConstantType)2, settings.ExUnitCfg_t_InCnst);

                GridItem root = grid.SelectedGridItem;
                // The selected item can sit at any depth, so walk up to the root. The property
                // rows are two levels below it, under their category nodes.
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                    .Single(i => i.PropertyDescriptor?.Name == "ExUnitCfg_t_Select_Ch0_Out01");
                // Setting the property from code does not raise PropertyValueChanged. The grid's
                // protected handler is therefore called directly, with the previous value
                // TCIO_VALUE_Ch0Out01_0 as the old value.
                settings.ExUnitCfg_t_Select_Ch0_Out01 = CPUIOParameter.Ch0Out01Type.TCIO_VALUE_Ch0Out01_1;
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, CPUIOParameter.Ch0Out01Type.TCIO_VALUE_Ch0Out01_0) });

                // Only the changed setting's own element takes "1". The neighbouring Reserved and
                // Ch0_Out00 elements keep "0".
                Assert.Equal("1", MainWindowTests.Element(unit, "ExUnitCfg_t_Select_Ch0_Out01").Value);
                Assert.Equal("0", MainWindowTests.Element(unit, "ExUnitCfg_t_Reserved").Value);
                Assert.Equal("0", MainWindowTests.Element(unit, "ExUnitCfg_t_Select_Ch0_Out00").Value);

                Assert.Equal(3 + 13, page.GetPrintParamSet().Count);
            }
        }

        [Fact]
        public void FilePrintShowsTheSelectedPagesPrintoutInThePreview()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "CPU_IO");
            using (frame)
            {
                MainWindowTests.OpenDevicePage<CPUIOPage>(frame, unit);
                var file = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "File");
                // The item states are read only after the drop-down has been opened.
                file.ShowDropDown();
                ToolStripItem print = file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Print...");
                Assert.True(print.Enabled);
                Bitmap[] pages = null;
                // The handler is registered before the click because the dialog is shown during
                // PerformClick. The pages are cloned so the checks do not depend on the dialog
                // after Close.
                MainWindowTests.WhenShown<HostPrintPreviewDialog>(dialog =>
                {
                    pages = dialog.Pages.Select(p => (Bitmap)p.Clone()).ToArray();
                    dialog.Close();
                });

                print.PerformClick();

                // The parameter lines are drawn in black from the top margin on.
                Bitmap first = Assert.Single(pages);
                // This passes if any pixel in the band y = 100..199, x = 100..699 is not white.
                Assert.Contains(Enumerable.Range(100, 100), y => Enumerable.Range(100, 600).Any(x => first.GetPixel(x, y).ToArgb() != Color.White.ToArgb()));
            }
        }

        [Fact]
        public void HSCPageListsTheParametersByTheirGroupsAndWritesTheEditedValue()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "CPU_HSC");
            using (frame)
            {
                // The HSC page is reached only through IPrintableEx, so it is cast to UserControl
                // to search its child controls.
                var page = (UserControl)MainWindowTests.OpenDevicePage<IPrintableEx>(frame, unit);

                var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                Assert.Equal(new[] { "Channel 0", "Channel 1" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Selecting a group node fills the grid with that group's parameters. Column 0
                // holds the name and column 1 the value.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Comparison");
                Assert.Equal("Comparison function", grid.Rows[0].Cells[0].Value);

                // Editing the cell writes straight into the element of the selected channel.
                // Channel 1's element keeps "0".
                grid.Rows[0].Cells[1].Value = "2";

                Assert.Equal("2", MainWindowTests.Element(unit, "Ch0_CmpFunc").Value);
                Assert.Equal("0", MainWindowTests.Element(unit, "Ch1_CmpFunc").Value);
                Assert.IsType<HSCPrintPainter>(((IPrintableEx)page).CreatePrintPainter(0, 0));
            }
        }

        [Fact]
        public void HSCPageMarksAValueOutsideTheElementsRangeAndDoesNotStoreIt()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "CPU_HSC");
            using (frame)
            {
                var page = (UserControl)MainWindowTests.OpenDevicePage<IPrintableEx>(frame, unit);
                var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                DataGridViewCell cell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "CounterUpLimit").Cells[1];

                // 99999999999 is above Int32.MaxValue. The element keeps 2147483647 and the cell
                // carries an error text.
                cell.Value = "99999999999";
                Assert.Equal("2147483647", MainWindowTests.Element(unit, "Ch0_CounterUpLimit").Value);
                Assert.NotEmpty(cell.ErrorText);

                // The valid value runs second to show that storing it also clears the error set
                // just before.
                cell.Value = "100000";
                Assert.Equal("100000", MainWindowTests.Element(unit, "Ch0_CounterUpLimit").Value);
                Assert.Empty(cell.ErrorText);
            }
        }

        [Fact]
        public void LongValuesPrintTheirFurtherPiecesInTheirOwnColumn()
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, "CPU_HSC");
            using (frame)
            {
                IDataElement counter = MainWindowTests.Element(unit, "Ch0_CounterType");
                // Both strings are set before the page opens so the printout is built from them.
                // DefaultValue has no setter here, so its backing field is written by reflection.
                counter.Value = new string('v', 1010);
                typeof(HostDataElement).GetField("<DefaultValue>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(counter, new string('d', 1010));
                IPrintableEx page = MainWindowTests.OpenDevicePage<IPrintableEx>(frame, unit);

                var rows = (List<List<string>>)typeof(HSCPrintPainter).GetField("printContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page.CreatePrintPainter(0, 0));
                // The first row of the element holds the first 20 characters of the value (column
                // 2) and of the default (column 3).
                int row = rows.FindIndex(r => r.Count == 6 && r[2] == new string('v', 20) && r[3] == new string('d', 20));
                Assert.All(rows.Skip(2), r => Assert.Equal(6, r.Count));
                // 1010 characters make 51 pieces of 20, the last one 10 long. The value's 50
                // further pieces fill rows row+1..row+50, each alone in column 2.
                Assert.Equal(new[] { "", "", new string('v', 20), "", "", "" }, rows[row + 1]);
                // The default's further pieces start only after the value's, at row+51, each alone
                // in column 3.
                Assert.Equal(new[] { "", "", "", new string('d', 20), "", "" }, rows[row + 51]);
            }
        }

        [Theory]
        [InlineData("CPU_IO", "CPUIOPage")]
        [InlineData("CPU_HSC", "HSCPage")]
        [InlineData("CPU_PWM", null)]
        public void EachMainUnitModuleGetsItsOwnPage(string name, string pageType)
        {
            IDeviceObject unit = NewUnit(out GMMainForm frame, name);
            using (frame)
            {
                // CPU_PWM gets no page, so the type name is null.
                Assert.Equal(pageType, MainWindowTests.OpenDevice(frame, unit).Pages.SingleOrDefault()?.GetType().Name);
            }
        }
    }
}
