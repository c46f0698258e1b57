using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMMainUnit.CPUIO;
using Lorvolin.GMProgrammer.GMMainUnit.HSC;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMMainUnitTests
    {
        private static IConnectorEditor CreateEditor(int type, string id, int moduleType, TestConnector connector)
        {
            connector.Device = (IDeviceObject)ComponentManager.Singleton.CreateInstance<IObjectFactory>(GMProgrammerGuidDefine.GUIDDEVICEOBJECTFACTORY).Create(type.ToString(), id, "1.0.0.0");
            connector.ModuleType = moduleType;
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Single(g => g == new Guid("{EFB9B901-FE46-42A4-A080-FE4871720D97}"));
            var factory = ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
            IConnectorEditor editor = factory.Create(connector.Device, connector, null);
            Assert.Equal(editor == null ? -1 : 200, factory.GetMatch(connector.Device, connector));
            if (editor != null)
            {
                editor.ConnectorEditorFrame = connector;
            }
            return editor;
        }

        private static TestConnector CPUIOConnector()
        {
            var elements = new[] { new TestElement("ExUnitCfg_t_Reserved", "7"), new TestElement("ExUnitCfg_t_InCnst", "2") }
                .Concat(Enumerable.Range(0, 4).Select(i => new TestElement("ExUnitCfg_t_Select_Ch0_In0" + i, "0")))
                .Concat(Enumerable.Range(0, 8).Select(i => new TestElement("ExUnitCfg_t_Select_Ch0_Out0" + i, "0")));
            var parameter = new TestElement("ExUnitCfg", null, elements.ToArray()) { Id = 2200001001L };
            var connector = new TestConnector { Parameters = { parameter } };
            connector.Writable = connector;
            return connector;
        }

        [Fact]
        public void CPUIOPageShowsTheHostParameterAndWritesTheChangedSettingIntoItsOwnElement()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                TestConnector connector = CPUIOConnector();
                using (IConnectorEditor editor = CreateEditor(40000, "16A9 0100", 50012, connector))
                {
                    editor.Reload();
                    var page = Assert.IsType<CPUIOPage>(editor.Pages.Single());
                    form.Controls.Add(page.Control);
                    form.Show();

                    var grid = (PropertyGrid)page.Controls.Find("PropertyGrid", true).Single();
                    var settings = (CPUIOParameter)grid.SelectedObject;
                    Assert.Equal((CPUIOParameter.InputTimeConstantType)2, settings.ExUnitCfg_t_InCnst);

                    GridItem root = grid.SelectedGridItem;
                    while (root.Parent != null)
                    {
                        root = root.Parent;
                    }
                    GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>())
                        .Single(i => i.PropertyDescriptor?.Name == "ExUnitCfg_t_Select_Ch0_Out01");
                    settings.ExUnitCfg_t_Select_Ch0_Out01 = CPUIOParameter.Ch0Out01Type.TCIO_VALUE_Ch0Out01_1;
                    typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, CPUIOParameter.Ch0Out01Type.TCIO_VALUE_Ch0Out01_0) });

                    List<TestElement> elements = connector.Parameters[0].Children;
                    Assert.Equal("1", elements.Single(e => e.Identifier == "ExUnitCfg_t_Select_Ch0_Out01").Value);
                    Assert.Equal("7", elements[0].Value);
                    Assert.Equal("0", elements.Single(e => e.Identifier == "ExUnitCfg_t_Select_Ch0_Out00").Value);

                    Assert.Equal(3 + 13, page.GetPrintParamSet().Count);
                    using (var bitmap = new Bitmap(600, 2000))
                    {
                        Assert.False(page.CreatePrintPainter(0, 0).PrintPage(new PrintContext(bitmap, 2000), out int height));
                        Assert.True(height > 0);
                    }
                }
            }
        }

        [Fact]
        public void HSCPageListsTheVisibleParametersAndWritesTheEditedValueIntoTheWritableConnector()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                var read = new TestElement("Ch0", null, new TestElement("_CounterType", "1"), new TestElement("Compare", null, new TestElement("_CmpFunc", "0"))) { Id = 10 };
                var written = new TestElement("Ch0", null, new TestElement("_CounterType", "1"), new TestElement("Compare", null, new TestElement("_CmpFunc", "0"))) { Id = 10 };
                var connector = new TestConnector { Parameters = { read, new TestElement("Hidden", "0") { Id = 11, Access = AccessRight.None } }, Writable = new TestConnector { Parameters = { written } } };
                using (IConnectorEditor editor = CreateEditor(40000, "16a9 0120", 50014, connector))
                {
                    editor.Reload();
                    var page = (UserControl)editor.Pages.Single().Control;
                    form.Controls.Add(page);
                    form.Show();

                    var tree = (TreeView)page.Controls.Find("CategoryTree", true).Single();
                    var grid = (DataGridView)page.Controls.Find("GridParameter", true).Single();
                    Assert.Equal("Ch0", tree.Nodes.Cast<TreeNode>().Single().Text);
                    Assert.Equal("Compare", tree.Nodes[0].Nodes.Cast<TreeNode>().Single().Text);
                    Assert.Equal("_CounterType", grid.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);

                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    grid.Rows[0].Cells[1].Value = "2";

                    Assert.Equal("2", written.Children[1].Children[0].Value);
                    Assert.Equal("0", read.Children[1].Children[0].Value);
                    Assert.Equal("1", written.Children[0].Value);
                    Assert.IsType<HSCPrintPainter>(((IPrintableEx)page).CreatePrintPainter(0, 0));
                }
            }
        }

        [Fact]
        public void LongValuesPrintTheirFurtherPiecesInTheirOwnColumn()
        {
            using (MainWindowTests.StartHost())
            {
                var parameter = new TestElement("Pattern", new string('v', 1010)) { Id = 1, DefaultValue = new string('d', 1010) };
                var connector = new TestConnector { Parameters = { parameter } };
                using (IConnectorEditor editor = CreateEditor(40000, "16A9 0120", 50014, connector))
                {
                    var painter = new HSCPrintPainter(editor, null);

                    var rows = (List<List<string>>)typeof(HSCPrintPainter).GetField("printContent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(painter);
                    Assert.Equal(2 + 1 + 50 + 50, rows.Count);
                    Assert.All(rows.Skip(3), r => Assert.Equal(6, r.Count));
                    Assert.Equal(new string('v', 20), rows[3][2]);
                    Assert.Equal(new string('d', 20), rows[53][3]);
                    Assert.Equal("", rows[53][2]);
                }
            }
        }

        [Theory]
        [InlineData(40000, "16A9 0100", 50012, typeof(Lorvolin.GMProgrammer.GMMainUnit.CPUIO.ConnectorEditor))]
        [InlineData(40000, "16A9 0120", 50014, typeof(Lorvolin.GMProgrammer.GMMainUnit.HSC.ConnectorEditor))]
        [InlineData(40000, "16A9 0120", 50012, null)]
        [InlineData(40000, "16A9 0100", 50014, null)]
        [InlineData(4102, "16A9 0100", 50012, null)]
        public void EachMainUnitModuleGetsItsEditorOnlyOnTheGM1MainUnit(int type, string id, int moduleType, Type editorType)
        {
            using (MainWindowTests.StartHost())
            {
                IConnectorEditor editor = CreateEditor(type, id, moduleType, new TestConnector());
                Assert.Equal(editorType, editor?.GetType());
                editor?.Dispose();
            }
        }

        private class PrintContext : IPrintContext
        {
            public PrintContext(Bitmap bitmap, int height)
            {
                Graphics = Graphics.FromImage(bitmap);
                ThisPageRect = new Rectangle(0, 0, bitmap.Width, height);
            }

            public Graphics Graphics { get; }

            public Rectangle ThisPageRect { get; }
        }
    }
}
