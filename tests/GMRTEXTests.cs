using System;
using System.Collections;
using System.Collections.Generic;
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
        private class Parameter : IParameter
        {
            public long Id { get; set; }
            public string Value { get; set; }
            public string VisibleName => "P" + (Id - Constants.HomingMethod);
            public ChannelType ChannelType => ChannelType.None;
            public AccessRight GetAccessRight(bool bOnline) => AccessRight.None;
            public string Identifier => VisibleName;
            public string DefaultValue => null;
            public string Unit => null;
            public string Description => null;
            public bool HasBaseType => false;
            public string BaseType => null;
            public bool HasSubElements => false;
            public IDataElementCollection SubElements => null;
            public bool IsEnumeration => false;
            public bool IsRangeType => false;
            public string MinValue => null;
            public string MaxValue => null;
            public string GetTypeString() => null;
        }

        /// <summary>The RTEX axis connector with its homing parameters, as the device editor hands it to its connector editors.</summary>
        private class Axis : IConnector, IParameterSet, IConnectorEditorFrame
        {
            public readonly Dictionary<long, Parameter> Parameters = new Dictionary<long, Parameter>();
            public IDeviceObject Device;
            public int ModuleType { get; set; } = Constants.A5NModuleType;
            public IParameterSet HostParameterSet => this;
            public IDeviceObject GetDeviceObject() => Device;
            public int ConnectorId => 0;
            public ConnectorRole ConnectorRole => ConnectorRole.Child;
            public string Interface => null;
            public string VisibleInterfaceName => null;
            public bool Contains(long lParameterId) => Parameters.ContainsKey(lParameterId);
            public IParameter GetParameter(long lParameterId) => Parameters[lParameterId];
            public IEnumerator GetEnumerator() => Parameters.Values.GetEnumerator();
            public IConnector GetConnector(int nConnectorId, bool bToModify = false) => this;
            public IDeviceObject GetAssociatedDeviceObject(bool bToModify) => Device;
            public event EventHandler OnlineStateChanged { add { } remove { } }
        }

        /// <summary>An A5N axis under a GM controller; method DOG_1, direction, trigger and time as given.</summary>
        private static Axis NewAxis(string id = "16A9 5020", string direction = "1")
        {
            var axis = new Axis { Device = MainWindowTests.AddDevice(SystemInstances.Engine.Projects.CreateProject("Machine.project", true), Constants.A5NModuleType, id) };
            string[] values = { "0", "100", "10", "1000", "1000", "0", direction, "17", "5000", "30.5" };
            for (int i = 0; i < values.Length; i++)
            {
                axis.Parameters.Add(Constants.HomingMethod + i, new Parameter { Id = Constants.HomingMethod + i, Value = values[i] });
            }
            return axis;
        }

        /// <summary>The device editor's way: the registered connector editor factory makes the connector's editor.</summary>
        private static IConnectorEditor OpenEditor<TFactory>(Axis axis, out int match)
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
                Axis axis = NewAxis();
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
                    Assert.Equal("5", axis.Parameters[Constants.HomingMethod].Value);
                    Assert.Equal("250", axis.Parameters[Constants.HomeTargetSpeed].Value);
                    Assert.Equal("30.5", axis.Parameters[Constants.HomeTorqueThreshold].Value);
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
                Axis other = NewAxis();
                other.ModuleType = Constants.A6NModuleType;
                Assert.Null(OpenEditor<HomingEditorFactory>(other, out match));

                Axis axis = NewAxis(direction: "0");
                using (var editor = (HomingPageEditor)OpenEditor<HomingEditorFactory>(axis, out match))
                {
                    Assert.False(editor.Page.Grid.Enabled);
                    ItemData speed = editor.Page.Parameter.GetItemData(Constants.HomeTargetSpeed);
                    Assert.True(speed.SetText("7"));
                    editor.Save(true);
                    Assert.Equal("100", axis.Parameters[Constants.HomeTargetSpeed].Value);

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
                Axis axis = NewAxis("16A9 5021");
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
