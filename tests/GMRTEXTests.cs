using System;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMRTEX;
using Lorvolin.GMProgrammer.GMRTEX.Commissioning;
using Lorvolin.GMProgrammer.GMRTEX.HomingEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMRTEXTests
    {
        /// <summary>An A5N axis under a GM controller; method DOG_1, direction, trigger and time as given.</summary>
        private static TestConnector NewAxis(string id = "16A9 5020", string direction = "1")
        {
            var axis = new TestConnector { Device = MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Machine.project", true), Constants.A5NModuleType, id), ModuleType = Constants.A5NModuleType };
            string[] values = { "0", "100", "10", "1000", "1000", "0", direction, "17", "5000", "30.5" };
            for (int i = 0; i < values.Length; i++)
            {
                axis.Parameters.Add(new TestElement("P" + i, values[i]) { Id = Constants.HomingMethod + i });
            }
            return axis;
        }

        /// <summary>The device editor's way: the registered connector editor factory makes the connector's editor.</summary>
        private static IConnectorEditor OpenEditor<TFactory>(TestConnector axis, out int match)
        {
            Guid guid = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Single(g => g == TypeGuidAttribute.FromType(typeof(TFactory)).Guid);
            var factory = ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(guid);
            match = factory.GetMatch(axis.Device, axis);
            IConnectorEditor editor = factory.Create(axis.Device, axis, null);
            if (editor != null)
            {
                editor.ConnectorEditorFrame = axis;
                editor.Reload();
            }
            return editor;
        }

        [Fact]
        public void HomingEditorShowsTheParametersOfTheMethodAndWritesTheEdits()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                using (var editor = (HomingPageEditor)OpenEditor<HomingEditorFactory>(axis, out int match))
                {
                    Assert.Equal(200, match);
                    HomingPage page = editor.Page;
                    Assert.Equal(Resources.HomingEditorPageName, editor.Pages.Single().PageName);
                    DataGridView grid = page.Grid;
                    Assert.Equal("DOG_1", grid[1, 0].Value);
                    Assert.Equal("30.5", grid[1, 9].Value);
                    Assert.Equal(new[] { 8, 9 }, Enumerable.Range(0, 10).Where(r => !grid.Rows[r].Visible));

                    Assert.True(page.Parameter.GetItemData(Constants.HomingMethod).SetText("HOME"));
                    grid[1, 0].Value = "HOME";
                    Assert.Equal(new[] { 1, 4, 8, 9 }, Enumerable.Range(0, 10).Where(r => !grid.Rows[r].Visible));
                    Assert.True(page.Parameter.GetItemData(Constants.HomeTargetSpeed).SetText("250"));
                    editor.Save(true);
                    Assert.Equal("5", axis.GetParameter(Constants.HomingMethod).Value);
                    Assert.Equal("250", axis.GetParameter(Constants.HomeTargetSpeed).Value);
                    Assert.Equal("30.5", axis.GetParameter(Constants.HomeTorqueThreshold).Value);
                }
            }
        }

        [Fact]
        public void HomingEditorRejectsWrongDevicesValuesAndStoredSettings()
        {
            using (MainWindowTests.StartHost())
            {
                Assert.Null(OpenEditor<HomingEditorFactory>(NewAxis("16A9 5022"), out int match));
                Assert.Equal(-1, match);
                TestConnector other = NewAxis();
                other.ModuleType = Constants.A6NModuleType;
                Assert.Null(OpenEditor<HomingEditorFactory>(other, out match));

                TestConnector axis = NewAxis(direction: "0");
                using (var editor = (HomingPageEditor)OpenEditor<HomingEditorFactory>(axis, out match))
                {
                    Assert.False(editor.Page.Grid.Enabled);
                    ItemData speed = editor.Page.Parameter.GetItemData(Constants.HomeTargetSpeed);
                    Assert.True(speed.SetText("7"));
                    editor.Save(true);
                    Assert.Equal("100", axis.GetParameter(Constants.HomeTargetSpeed).Value);

                    Assert.False(speed.SetText("-1"));
                    Assert.False(speed.SetText("1.5"));
                    Assert.False(speed.SetText("1000000000000000"));
                    ItemData torque = editor.Page.Parameter.GetItemData(Constants.HomeTorqueThreshold);
                    Assert.True(torque.SetText("99999999999999.9"));
                    Assert.False(torque.SetText("0.25"));
                    ItemData time = editor.Page.Parameter.GetItemData(Constants.HomeLimitTime);
                    Assert.True(time.SetText("4294967295"));
                    Assert.False(time.SetText("4294967296"));
                    Assert.False(editor.Page.Parameter.GetItemData(Constants.HomeTrigRef).SetText("Z_PHASE2"));
                }
            }
        }

        [Fact]
        public void CommissioningTabShowsOnlyTheOfflineNoteWhileNoControllerIsLoggedIn()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis("16A9 5021");
                using (var editor = (CommissioningEditor)OpenEditor<CommissioningEditorFactory>(axis, out int match))
                {
                    Assert.Equal(200, match);
                    Assert.Equal(SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication, editor.GetAppGuid());
                    IEditorPage page = editor.Pages.Single();
                    Assert.Equal(Resources.CommissioningPageName, page.PageName);
                    using (var form = new Form())
                    {
                        form.Controls.Add(page.Control);
                        form.Show();
                        Assert.Equal(new[] { "lblForOffline" }, page.Control.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Name));
                    }
                }
            }
        }
    }
}
