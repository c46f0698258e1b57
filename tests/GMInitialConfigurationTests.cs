using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Host;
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
        // The basic page of the SoftMotion axis editor (not in this repository) keeps its error providers in private fields.
        private class BasicPage : UserControl
        {
            /// <summary>
            /// Error looks up these fields by name, "ep" followed by the text box name without its
            /// "tb", so the names must keep that pattern.
            /// </summary>
            private ErrorProvider epSWLimitNeg = new ErrorProvider(), epSWLimitPos = new ErrorProvider(), epPositionPeriod = new ErrorProvider();
        }

        private static Control Add(Control parent, Control child, string name, string text = null)
        {
            child.Name = name;
            child.Text = text ?? child.Text;
            parent.Controls.Add(child);
            return child;
        }

        /// <summary>
        /// With the default IDs the axis gets the initial configuration page. The other tests
        /// change one ID to show it is then missing.
        /// </summary>
        private static IDeviceObject NewAxis(string cpuId = "16A9 0007", string axisId = "16A9 0009")
        {
            IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, Guid.Empty, new GMObjectsHelper.DeviceIdentification(4102, cpuId, "1.0.0.0"), "Device", out Guid cpu));
            Assert.True(GMCommonUtil.AddNewDevice(project.Handle, cpu, new GMObjectsHelper.DeviceIdentification(1027, axisId, "1.0.0.0"), "Test", out Guid axis));
            return (IDeviceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, axis).Object;
        }

        private static IParameter Parameter(IDeviceObject axis, long id) => axis.Connectors.Single().HostParameterSet.GetParameter(id);

        /// <summary>
        /// Opens the axis (object "Test") in front in the device editor, where the SoftMotion drive
        /// editor's scaling and mapping tab (part 001) stands beside the initial configuration tab,
        /// adds the SoftMotion basic tab, and selects the tab with the given tag suffix.
        /// </summary>
        private static Control OpenAxisEditor(GMMainForm frame, IDeviceObject axis, string selected)
        {
            HostDeviceEditor view = MainWindowTests.OpenDevice(frame, axis);
            var tabs = (TabControl)view.Controls.Find("_tabControl", true).Single();
            // Each new page's tag is a type name. A tab is selected by the end of its tag.
            Func<string, Control> tab = tag => { var p = new TabPage { Tag = tag }; tabs.TabPages.Add(p); return p; };
            Control basic = Add(tab("_3S.ElreVia.DeviceEditorSoftMotion.BasicPage"), new BasicPage(), "BasicPage");
            Control axisType = Add(basic, new GroupBox(), "gbAxisType");
            Add(axisType, new RadioButton(), "rbRotary");
            Add(axisType, new RadioButton { Checked = true }, "rbLinear");
            // The nesting and control names are the ones the checks look up by name, so they must
            // not change. Add returns the child, so the inner Add puts the text box inside the new
            // group box.
            Add(Add(axisType, new GroupBox(), "gbLinearSettings"), new TextBox(), "tbSWLimitNeg", "-1");
            Add(axisType.Controls["gbLinearSettings"], new TextBox(), "tbSWLimitPos", "1");
            Add(Add(axisType, new GroupBox(), "gbRotarySettings"), new TextBox(), "tbPositionPeriod", "360");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(p => ((string)p.Tag).EndsWith(selected));
            return view;
        }

        // Answers the next message box as a user would, with the button of that text.
        private static void Answer(string button) => MainWindowTests.WhenShown<Form>(box => box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick(), f => f.GetType().Name == "MessageBoxForm");

        private static InitialConfigPage Page(Control view) => ((HostDeviceEditor)view).Pages.OfType<InitialConfigPage>().Single();

        /// <summary>
        /// Controls.Find searches recursively, and [0] takes the first match, so each container
        /// name must be unique in the view.
        /// </summary>
        private static TextBox Box(Control view, string container, string box) => (TextBox)view.Controls.Find(container, true)[0].Controls.Find(box, true)[0];

        private static string Error(Control view, string container, string box)
        {
            Control page = view.Controls.Find(container, true)[0];
            // For example, "tbSWLimitPos" gives the field "epSWLimitPos", looked up on the control
            // named by container.
            var provider = (ErrorProvider)page.GetType().GetField("ep" + box.Substring(2), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            return provider.GetError(Box(view, container, box));
        }

        [Fact]
        public void DeviceEditorGetsTheInitialConfigurationTabOfAGM1PAxisWhichWritesTheAxisParameters()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject axis = NewAxis();
                Parameter(axis, 1).Value = "2";
                Parameter(axis, 2).Value = "true";

                var page = MainWindowTests.OpenDevicePage<InitialConfigPage>(frame, axis);

                Assert.Equal(Resources.InitialConfigPage_Title, page.PageName);
                // Parameter 1 holds the decimal places and parameter 2 the no-homing flag. A combo
                // index equals the number of decimal places, so index 3 writes "3".
                Assert.Equal(2, page.DecimalPlaces);
                var noHoming = (CheckBox)page.Controls["chkNoHomingRequiredAxis"];
                Assert.True(noHoming.Checked);
                noHoming.Checked = false;
                // Unchecking writes the value in upper case, "FALSE", even though the parameter
                // was set as "true".
                Assert.Equal("FALSE", Parameter(axis, 2).Value);
                Assert.Equal(("No homing required", "BOOL"), (Parameter(axis, 2).VisibleName, Parameter(axis, 2).BaseType));
                ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex = 3;
                Assert.Equal("3", Parameter(axis, 1).Value);
            }
        }

        [Fact]
        public void OnlyAGM1PAxisConnectorGetsTheTab()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // Other drives get the SoftMotion drive editor (part 001), without the tab.
                Assert.Equal(new[] { "ScalingMappingPage" }, MainWindowTests.OpenDevice(frame, NewAxis(cpuId: "16A9 0002")).Pages.Select(p => p.GetType().Name));
                Assert.Empty(MainWindowTests.OpenDevice(frame, NewAxis(axisId: "16A9 0601")).Pages);
            }
        }

        [Fact]
        public void WatcherWritesTheScalingOfTheAxisEditorInFrontIntoTheAxisParameters()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject axis = NewAxis();
                Parameter(axis, 1).Value = "3";
                frame.Show();
                Application.DoEvents();
                Control view = OpenAxisEditor(frame, axis, "ScalingMappingPage");
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "1048576";
                Box(view, "m_scalingSettingsFull", "tbUnits").Text = "360";

                var watch = Stopwatch.StartNew();
                // The watcher writes in the background. This loop pumps messages until parameter
                // 11 leaves "1", or 5 seconds pass; on timeout the assertions below fail.
                while (Parameter(axis, 11).Value == "1" && watch.ElapsedMilliseconds < 5000)
                {
                    Application.DoEvents();
                }

                // 1048576 increments to 360 units at 3 decimal places is 1048576 : 360000.
                // Dividing both by 64 gives 16384 : 5625, and 5625 is written back as 5.625.
                Assert.Equal("16384", Parameter(axis, 11).Value);
                Assert.Equal((5625 / 1000.0).ToString(), Parameter(axis, 12).Value);
            }
        }

        [Fact]
        public void SoftLimitsMustDifferAndFitIn38BitsOfInternalUnits()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Control view = OpenAxisEditor(frame, NewAxis(), "BasicPage");
                Box(view, "BasicPage", "tbSWLimitPos").Text = "274877906.943";
                // With 3 decimal places, 274877906.943 is 274877906943 internal units, which is
                // 2^38 - 1 and fits. 274877906.944 is 2^38, one too many.
                Assert.True(MotionAxisParameter.CheckSoftLimit(3));

                Box(view, "BasicPage", "tbSWLimitPos").Text = "274877906.944";
                Assert.False(MotionAxisParameter.CheckSoftLimit(3));
                Assert.Equal(Resources.MSG_SOFTLIMIT_OUTOFRANGE, Error(view, "BasicPage", "tbSWLimitPos"));
                // At 2 decimal places the same text is 27487790694.4 units, which fits, and the
                // check clears the error it set before.
                Assert.True(MotionAxisParameter.CheckSoftLimit(2));
                Assert.Equal(string.Empty, Error(view, "BasicPage", "tbSWLimitPos"));

                Box(view, "BasicPage", "tbSWLimitPos").Text = "-1";
                // Both limits are now -1, so the check fails, and the error is set on the negative
                // limit.
                Assert.False(MotionAxisParameter.CheckSoftLimit(0));
                Assert.Equal(Resources.MSG_SOFTLIMIT_SAMEVALUE, Error(view, "BasicPage", "tbSWLimitNeg"));

                ((RadioButton)view.Controls.Find("gbAxisType", true)[0].Controls["rbRotary"]).Checked = true;
                // The limits are checked only for a linear axis. A rotary axis passes with equal
                // limits.
                Assert.True(MotionAxisParameter.CheckSoftLimit(0));
            }
        }

        [Fact]
        public void ScalingProductsMustFitInt32AndTheirRatio32767()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                Control view = OpenAxisEditor(frame, NewAxis(), "ScalingMappingPage");
                // 2147483647 × 2 no longer fits Int32, so the numerator check fails. The error is
                // shown on the gear output box.
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "2147483647";
                Box(view, "m_scalingSettingsFull", "tbMotorTurns2").Text = "2";
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_NUMERATOR_OVERLIMIT, Error(view, "m_scalingSettingsFull", "tbGearOutput2"));

                Box(view, "m_scalingSettingsFull", "tbMotorTurns2").Text = "1";
                Box(view, "m_scalingSettingsFull", "tbInc").Text = "1048576";
                // The error moves to the units box, which here reports the ratio limit.
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_RATIO_OVERLIMIT2, Error(view, "m_scalingSettingsFull", "tbUnits"));

                Box(view, "m_scalingSettingsFull", "tbUnits").Text = "100000";
                // The decimal places scale the units: 100000 × 10^6 = 10^11, beyond
                // Int32.MaxValue, so the denominator check fails. That error is shown on
                // tbMotorTurns1.
                Assert.False(MotionAxisParameter.CheckScalingFactor(6, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_DENOMINATOR_OVERLIMIT, Error(view, "m_scalingSettingsFull", "tbMotorTurns1"));

                ((RadioButton)view.Controls.Find("gbMotorType", true)[0].Controls["rbLinear"]).Checked = true;
                Box(view, "m_scalingSettingsLinear", "tbInc").Text = "1";
                Box(view, "m_scalingSettingsLinear", "tbUnits").Text = "100000";
                Assert.False(MotionAxisParameter.CheckScalingFactor(0, out double _, out double _));
                Assert.Equal(Resources.MSG_SCALING_LINEAR_RATIO_OVERLIMIT1, Error(view, "m_scalingSettingsLinear", "tbInc"));
            }
        }

        [Fact]
        public void DecimalPlacesConfirmedWithYesClearTheSoftLimitThatNoLongerFitsAndNoKeepsThem()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                IDeviceObject axis = NewAxis();
                Control view = OpenAxisEditor(frame, axis, "BasicPage");
                InitialConfigPage page = Page(view);
                // At 6 decimal places, 300000 is 3 × 10^11 units, more than 2^38, so it no longer
                // fits. Confirming with Yes clears this limit, while -1 (-10^6 units) stays.
                Box(view, "BasicPage", "tbSWLimitPos").Text = "300000";
                ((ISilencableMessageService)SystemInstances.Engine.MessageService).Silent = false;

                // The answer is set up before the change of decimal places that raises the message
                // box.
                Answer("Yes");
                ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex = 6;

                Assert.Equal("6", Parameter(axis, 1).Value);
                // Parameter 11 keeps "1", since only the decimal places changed.
                Assert.Equal("1", Parameter(axis, 11).Value);
                Assert.Equal(string.Empty, Box(view, "BasicPage", "tbSWLimitPos").Text);
                Assert.Equal(string.Empty, Error(view, "BasicPage", "tbSWLimitPos"));
                Assert.Equal("-1", Box(view, "BasicPage", "tbSWLimitNeg").Text);

                Box(view, "BasicPage", "tbSWLimitPos").Text = "3000000";
                // Answering No keeps the decimal places at 6, both in the parameter and in the
                // combo box, and keeps the limit text.
                Answer("No");
                ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex = 5;
                Assert.Equal("6", Parameter(axis, 1).Value);
                Assert.Equal(6, ((ComboBox)page.Controls["cobDecimalPlaces"]).SelectedIndex);
                Assert.Equal("3000000", Box(view, "BasicPage", "tbSWLimitPos").Text);
            }
        }
    }
}
