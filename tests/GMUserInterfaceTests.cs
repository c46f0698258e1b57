using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceCommunicationEditor;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMUserInterfaceTests
    {
        private static IOEMCustomizationProvider Provider() => ComponentManager.Singleton.CreateInstances<IOEMCustomizationProvider>().Single();

        [Fact]
        public void WelvarexCommandInTheGMMenuStartsTheProgramWithTheWelvarexProfile()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // PIDs that existed before the click, so only processes started by the command
                // count.
                var before = new HashSet<int>(Process.GetProcesses().Select(p => p.Id));
                ToolStripMenuItem menu = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == Resources.GMCategoryText);
                menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Resources.LBL_STD_COMMAND_WELVAREX).PerformClick();
                List<Process> started = null;
                try
                {
                    // Polls once a second for up to 120 s until a new child of this process exists
                    // and a window with the product name appears.
                    for (int i = 0; i < 120 && (started == null || started.Count == 0 || !ListWindows().Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\"")); i++)
                    {
                        Thread.Sleep(1000);
                        started = Process.GetProcesses().Where(p => !before.Contains(p.Id) && ParentId(p.Id) == Process.GetCurrentProcess().Id).ToList();
                    }
                    // /proc cmdline separates arguments with NUL bytes, so this requires the
                    // profile to be a separate argument right after the executable.
                    Assert.Contains(started, p => File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("GM.exe\0--profile=" + GMProgrammerDefine.PROFILENAMEWELVAREX));
                    // xwininfo prints window names in double quotes, hence the quoting.
                    Assert.Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\"", ListWindows());
                }
                finally
                {
                    // Kills any started process still running, so it does not outlive the test
                    // even when an assertion fails.
                    started?.Where(p => !p.HasExited).ToList().ForEach(p => p.Kill());
                }
            }
        }

        [Fact]
        public void CommunicationEditorGetsTheVendorImagesForModulesAndController()
        {
            using (MainWindowTests.StartHost())
            {
                ICustomImageProvider provider = ComponentManager.Singleton.CreateInstances<ICustomImageProvider>().Single();

                foreach (CustomImageType type in new[] { CustomImageType.GRAPHICMODULE, CustomImageType.GATEWAYMODULE, CustomImageType.ONLINECONTROLLER })
                {
                    Assert.IsType<Bitmap>(provider.GetCustomImageOrIcon(type, null));
                }
            }
        }

        [Fact]
        public void OEMProviderGivesTheProductAndItsHostSettings()
        {
            using (MainWindowTests.StartHost())
            {
                IOEMCustomizationProvider provider = Provider();

                // A null section addresses top-level values such as the product name and icon.
                Assert.True(provider.HasValue(null, "ProductName"));
                Assert.Equal(Resources.COMMON_PRODUCT_NAME, provider.GetValue(null, "ProductName"));
                Assert.IsType<Icon>(provider.GetValue(null, "Icon"));
                Assert.True(provider.HasValue("Security", "DisableProjectFileIntegrity"));
                Assert.Equal(true, provider.GetValue("Security", "DisableProjectFileIntegrity"));
                Assert.Equal("GMP.chm", provider.GetValue("OnlineHelp", "ChmName"));
                Assert.Equal(false, provider.GetValue("PlcLogicObject", "AutomaticallyCreateApplicationObject"));
                // An unknown key is reported as absent, and its value is null rather than an
                // exception.
                Assert.False(provider.HasValue("Security", "Other"));
                Assert.Null(provider.GetValue("Security", "Other"));

                // The host's OEM settings are the provider's.
                IOEMCustomization oem = ((IEngine3)SystemInstances.Engine).OEMCustomization;
                Assert.Equal(Resources.COMMON_PRODUCT_PATH_COMPONENT, oem.ProductPathComponent);
                Assert.Equal("GMP.chm", oem.GetStringValue("OnlineHelp", "ChmName"));
                Assert.False(oem.HasValue("Security", "Other"));
            }
        }

        [Fact]
        public void OnlyTheSupportedCompilerVersionStaysListed()
        {
            using (MainWindowTests.StartHost())
            {
                IOEMCustomizationProvider provider = Provider();

                Assert.True(provider.HasValue("LanguageModelManager", "ExtendedMapVersion:3.5.21.10"));
                Assert.Equal("3.5.21.10", provider.GetValue("LanguageModelManager", "ExtendedMapVersion:3.5.21.10"));
                Assert.False(provider.HasValue("LanguageModelManager", "ExtendedMapVersion:3.5.21.0"));
                Assert.False(provider.HasValue("LanguageModelManager", "ExtendedMapVersion:latest"));
                Assert.Null(provider.GetValue("LanguageModelManager", "ExtendedMapVersion:latest"));
            }
        }

        [Fact]
        public void OnlyBlacklistedOptionEditorsAreHidden()
        {
            using (MainWindowTests.StartHost())
            {
                IOEMCustomizationProvider provider = Provider();

                // Only editors whose GUID is listed are hidden. A key built from any other GUID is
                // absent.
                Assert.True(provider.HasValue("Frame", "DisplayOptionEditor_" + GMProgrammerGuidDefine.GUIDSOFTMOTIONOPTIONEDITOR));
                Assert.False(provider.HasValue("Frame", "DisplayOptionEditor_" + Guid.NewGuid()));
            }
        }

        private static int ParentId(int pid)
        {
            try
            {
                string stat = File.ReadAllText("/proc/" + pid + "/stat");
                // The command name in stat is wrapped in parentheses and may contain spaces or
                // ')', so parsing starts after the last ')'. Skipping ") " leaves the state in
                // field 0 and the parent PID in field 1.
                return int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            }
            catch (IOException)
            {
                // The process ended before its stat file was read. -1 never matches a PID, so it
                // is simply ignored.
                return -1;
            }
        }

        private static string ListWindows()
        {
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }
    }
}
