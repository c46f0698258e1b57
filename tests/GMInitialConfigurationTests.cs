using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMInitialConfiguration;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMInitialConfigurationTests
    {
        // The host SoftMotion axis editor's pages keep their error providers in private fields.
        private class BasicPage : UserControl
        {
            private ErrorProvider epSWLimitNeg = new ErrorProvider(), epSWLimitPos = new ErrorProvider(), epPositionPeriod = new ErrorProvider();
        }

        private class ScalingSettings : UserControl
        {
            private ErrorProvider epInc = new ErrorProvider(), epMotorTurns1 = new ErrorProvider(), epMotorTurns2 = new ErrorProvider(),
                epGearOutput1 = new ErrorProvider(), epGearOutput2 = new ErrorProvider(), epUnits = new ErrorProvider();
        }

        private static Control Add(Control parent, Control child, string name, string text = null)
        {
            child.Name = name;
            child.Text = text ?? child.Text;
            parent.Controls.Add(child);
            return child;
        }

        private static TestConnector NewAxis(string cpuId = "16A9 0007", string axisId = "16A9 0009")
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, cpuId, "1.0.0.0"), "Device", out Guid cpu));
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, cpu, new GMObjectsHelper.DeviceIdentification(1027, axisId, "1.0.0.0"), "Test", out Guid axis));
            var connector = new TestConnector { Device = (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, axis).Object, ModuleType = 1027 };
            connector.Parameters.AddRange(new[] { 1L, 2L, 11L, 12L }.Select(id => new TestElement(null, "0") { Id = id }));
            return connector;
        }

        /// <summary>The device editor's way: the best-scoring registered connector editor factory makes the connector's editor.</summary>
        private static IConnectorEditor OpenEditor(TestConnector axis, out int match)
        {
            IConnectorEditorFactory factory = ComponentManager.Singleton.PlugInCache.GetTypesFast(typeof(IConnectorEditorFactory).FullName, null)
                .Select(g => ComponentManager.Singleton.CreateInstance<IConnectorEditorFactory>(g)).OrderByDescending(f => f.GetMatch(axis.Device, axis)).First();
            match = factory.GetMatch(axis.Device, axis);
            IConnectorEditor editor = match < 0 ? null : factory.Create(axis.Device, axis, null);
            if (editor != null)
            {
                editor.ConnectorEditorFrame = axis;
                editor.Reload();
            }
            return editor;
        }

        /// <summary>
        /// Opens the axis (object "Test") in front, laid out as the host SoftMotion axis editor with
        /// the initial configuration tab, and selects the tab with the given tag suffix.
        /// </summary>
        private static Control OpenAxisEditor(GMMainForm frame, TestConnector axis, InitialConfigPage page, string selected)
        {
            var view = (Control)frame.OpenEditorView(axis.Device.MetaObject, TypeGuidAttribute.FromType(typeof(TestEditorViewFactory)).Guid);
            var tabs = (TabControl)Add(Add(view, new Panel(), "_pnlVerticalTabControl"), new TabControl(), "_tabControl");
            Func<string, Control> tab = tag => { var p = new TabPage { Tag = tag }; tabs.TabPages.Add(p); return p; };
            Control basic = Add(tab("_3S.ElreVia.DeviceEditorSoftMotion.BasicPage"), new BasicPage(), "BasicPage");
            Control axisType = Add(basic, new GroupBox(), "gbAxisType");
            Add(axisType, new RadioButton(), "rbRotary");
            Add(axisType, new RadioButton { Checked = true }, "rbLinear");
            Add(Add(axisType, new GroupBox(), "gbLinearSettings"), new TextBox(), "tbSWLimitNeg", "-1");
            Add(axisType.Controls["gbLinearSettings"], new TextBox(), "tbSWLimitPos", "1");
            Add(Add(axisType, new GroupBox(), "gbRotarySettings"), new TextBox(), "tbPositionPeriod", "360");
            Control scaling = Add(Add(Add(tab("_3S.ElreVia.DeviceEditorSoftMotion.ScalingMappingPage"), new UserControl(), "ScalingMappingPage"), new Panel(), "layoutRows"), new Panel(), "tlScaling");
            Add(Add(scaling, new GroupBox(), "gbMotorType"), new RadioButton { Checked = true }, "rbRotary");
            Add(scaling.Controls["gbMotorType"], new RadioButton(), "rbLinear");
            Control full = Add(Add(scaling, new GroupBox(), "gbScaling"), new ScalingSettings(), "m_scalingSettingsFull");
            Control linear = Add(scaling.Controls["gbScaling"], new ScalingSettings(), "m_scalingSettingsLinear");
            foreach (string box in new[] { "tbInc", "tbMotorTurns1", "tbMotorTurns2", "tbGearOutput1", "tbGearOutput2", "tbUnits" })
            {
                Add(full, new TextBox(), box, "1");
            }
            Add(linear, new TextBox(), "tbInc", "1");
            Add(linear, new TextBox(), "tbUnits", "1");
            tab(typeof(InitialConfigPage).FullName).Controls.Add(page);
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => ((string)p.Tag).EndsWith(selected));
            return view;
        }

        private static TextBox Box(Control view, string container, string box) => (TextBox)view.Controls.Find(container, true)[0].Controls.Find(box, true)[0];

        private static string Error(Control view, string container, string box)
        {
            Control page = view.Controls.Find(container, true)[0];
            var provider = (ErrorProvider)page.GetType().GetField("ep" + box.Substring(2), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            return provider.GetError(Box(view, container, box));
        }

        [Fact]
        public void DeviceEditorGetsTheInitialConfigurationTabOfAGM1PAxisWhichWritesTheAxisParameters()
        {
            using (MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                axis.GetParameter(1).Value = "2";
                axis.GetParameter(2).Value = "true";

                var page = Assert.IsType<InitialConfigPage>(OpenEditor(axis, out int match).Pages.Single());

                Assert.Equal(200, match);
                Assert.Equal(Resources.InitialConfigPage_Title, page.PageName);
                Assert.Equal(2, page.DecimalPlaces);
                var noHoming = (CheckBox)page.Controls["chkNoHomingRequiredAxis"];
                Assert.True(noHoming.Checked);
                noHoming.Checked = false;
                Assert.Equal("FALSE", axis.GetParameter(2).Value);
                ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex = 3;
                Assert.Equal("3", axis.GetParameter(1).Value);
            }
        }

        [Fact]
        public void OnlyAGM1PAxisConnectorGetsTheTab()
        {
            using (MainWindowTests.StartHost())
            {
                // Other drives get the SoftMotion drive editor (part 001), without the tab.
                Assert.IsNotType<InitialConfigPage>(OpenEditor(NewAxis(cpuId: "16A9 0002"), out int match).Pages.Single());
                Assert.IsNotType<InitialConfigPage>(OpenEditor(NewAxis(axisId: "16A9 0601"), out match).Pages.Single());
                Assert.IsNotType<InitialConfigPage>(OpenEditor(new TestConnector { Device = NewAxis().Device, ModuleType = 1026 }, out match).Pages.Single());
            }
        }

        [Fact]
        public void WatcherWritesTheScalingOfTheAxisEditorInFrontIntoTheAxisParameters()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                axis.GetParameter(1).Value = "3";
                var page = (InitialConfigPage)OpenEditor(axis, out int _).Pages.Single();
                frame.Show();
                Application.DoEvents();
                Control view = OpenAxisEditor(frame, axis, page, "ScalingMappingPage");
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "1048576";
                Box(view, "m_scalingSettingsFull", "tbUnits").Text = "360";

                var watch = Stopwatch.StartNew();
                while (axis.GetParameter(11).Value == "0" && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                }

                Assert.Equal("16384", axis.GetParameter(11).Value);
                Assert.Equal((5625 / 1000.0).ToString(), axis.GetParameter(12).Value);
            }
        }

        [Fact]
        public void SoftLimitsMustDifferAndFitIn38BitsOfInternalUnits()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                Control view = OpenAxisEditor(frame, axis, (InitialConfigPage)OpenEditor(axis, out int _).Pages.Single(), "BasicPage");
                Box(view, "BasicPage", "tbSWLimitPos").Text = "274877906.943";
                Assert.True(MotionAxisParameter.CheckSoftLimit(3));

                Box(view, "BasicPage", "tbSWLimitPos").Text = "274877906.944";
                Assert.False(MotionAxisParameter.CheckSoftLimit(3));
                Assert.Equal(Resources.MSG_SOFTLIMIT_OUTOFRANGE, Error(view, "BasicPage", "tbSWLimitPos"));
                Assert.True(MotionAxisParameter.CheckSoftLimit(2));
                Assert.Equal(string.Empty, Error(view, "BasicPage", "tbSWLimitPos"));

                Box(view, "BasicPage", "tbSWLimitPos").Text = "-1";
                Assert.False(MotionAxisParameter.CheckSoftLimit(0));
                Assert.Equal(Resources.MSG_SOFTLIMIT_SAMEVALUE, Error(view, "BasicPage", "tbSWLimitNeg"));

                ((RadioButton)view.Controls.Find("gbAxisType", true)[0].Controls["rbRotary"]).Checked = true;
                Assert.True(MotionAxisParameter.CheckSoftLimit(0));
            }
        }

        [Fact]
        public void ScalingProductsMustFitInt32AndTheirRatio32767()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                Control view = OpenAxisEditor(frame, axis, (InitialConfigPage)OpenEditor(axis, out int _).Pages.Single(), "ScalingMappingPage");
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "2147483647";
                Box(view, "m_scalingSettingsFull", "tbMotorTurns2").Text = "2";
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_NUMERATOR_OVERLIMIT, Error(view, "m_scalingSettingsFull", "tbGearOutput2"));

                Box(view, "m_scalingSettingsFull", "tbMotorTurns2").Text = "1";
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "1048576";
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_RATIO_OVERLIMIT2, Error(view, "m_scalingSettingsFull", "tbUnits"));

                Box(view, "m_scalingSettingsFull", "tbUnits").Text = "100000";
                Assert.False(MotionAxisParameter.CheckScalingFactor(6, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_DENOMINATOR_OVERLIMIT, Error(view, "m_scalingSettingsFull", "tbMotorTurns1"));

                ((RadioButton)view.Controls.Find("gbMotorType", true)[0].Controls["rbLinear"]).Checked = true;
                Box(view, "m_scalingSettingsLinear", "tbUnits").Text = "100000";
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT1, Error(view, "m_scalingSettingsLinear", "tbInc"));
            }
        }

        [Fact]
        public void ConfirmedDecimalPlacesClearTheSoftLimitThatNoLongerFits()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                TestConnector axis = NewAxis();
                var page = (InitialConfigPage)OpenEditor(axis, out int _).Pages.Single();
                Control view = OpenAxisEditor(frame, axis, page, "BasicPage");
                Box(view, "BasicPage", "tbSWLimitPos").Text = "300000";

                ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex = 6;

                Assert.Equal("6", axis.GetParameter(1).Value);
                Assert.Equal("0", axis.GetParameter(11).Value);
                Assert.Equal(string.Empty, Box(view, "BasicPage", "tbSWLimitPos").Text);
                Assert.Equal(string.Empty, Error(view, "BasicPage", "tbSWLimitPos"));
                Assert.Equal("-1", Box(view, "BasicPage", "tbSWLimitNeg").Text);
            }
        }
    }
}
