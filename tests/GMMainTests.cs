using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Licensing;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMMainTests
    {
        private const string GMProfile = "GM Programmer V2.1.1.0";
        private const string WelvarexProfile = "WELVAREX Lite for GM V2.1.1.0";

        [Fact]
        public void ConsoleStartRunsTheEngineAndReportsOnTheConsole()
        {
            // The profile name has spaces, so it is quoted inside the command line.
            var result = ProgramRunner.Run("--noUI --profile=\"" + GMProfile + "\"");

            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Messages: Information: Console ready: profile " + GMProfile, result.Error);
        }

        [Fact]
        public void ConsoleStartWithoutProfileAsksForOneAndEndsWithExitCode1()
        {
            var result = ProgramRunner.Run("--noUI");

            Assert.Equal(1, result.ExitCode);
            Assert.Contains(Resources.PleaseSpecifyAProfile, result.Error);
        }

        [Fact]
        public void ConsoleStartRefusesAProfileThatIsNotInstalled()
        {
            var result = ProgramRunner.Run("--noUI --profile=\"Other V1.0\"");

            Assert.Equal(1, result.ExitCode);
            Assert.Contains(string.Format(Resources.InvalidProfile, "Other V1.0"), result.Error);
        }

        [Fact]
        public void ExecuteCommandRunsTheCommandItsBatchWordsNameAndAnUnknownOneEndsWithExitCode1()
        {
            // 049's "softmotion enable" gets the rest as its argument and reports that no project is open.
            var found = ProgramRunner.Run("--noUI --profile=\"" + GMProfile + "\" --executecommand=\"softmotion enable Device\"");
            var unknown = ProgramRunner.Run("--noUI --profile=\"" + GMProfile + "\" --executecommand=\"softmotion frobnicate Device\"");

            // The command is found and runs, so the exit code is 0 even though it reports that no
            // project is open. Only a command that isn't registered gives 1.
            Assert.Equal(0, found.ExitCode);
            Assert.Contains("Enabling SoftMotion takes the name of the root device as its only argument, and needs an open project.", found.Error);
            Assert.Equal(1, unknown.ExitCode);
            Assert.Contains("No command is registered for \"softmotion frobnicate Device\".", unknown.Error);
        }

        [Fact]
        public void WindowedStartOpensTheMainWindowWithTheProfilesProductName()
        {
            using (Process process = ProgramRunner.Start("--profile=\"" + WelvarexProfile + "\""))
            {
                try
                {
                    string windows = string.Empty;
                    // Polls once a second, up to 120 times, so about two minutes. xwininfo -root
                    // -tree prints each window's name in double quotes, so the quotes make this
                    // match the whole title.
                    for (int i = 0; i < 120 && !windows.Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\""); i++)
                    {
                        Thread.Sleep(1000);
                        // Fails at once if the process ended, instead of waiting out the remaining
                        // polls.
                        Assert.False(process.HasExited, "GM.exe ended before its window opened.");
                        windows = ListWindows();
                    }
                    Assert.Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\"", windows);
                }
                finally
                {
                    // The process is killed if it is still running, so no window or process
                    // outlives the test.
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
        }

        [Fact]
        public void ConsolePromptsReadNumberedAnswersFromStandardInput()
        {
            // Console.In and Console.Out belong to the whole process, so both are restored in the
            // finally.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                // "7" is not a valid answer, so it is reported and the prompt asks again. The "1"
                // that follows answers No.
                Console.SetIn(new StringReader("7\n1\n"));
                Console.SetOut(output);

                PromptResult result = new ConsoleMessageService(false).Prompt("Save the project?", PromptChoice.YesNo, PromptResult.Yes);

                Assert.Equal(PromptResult.No, result);
                Assert.Contains(string.Format(Resources.PromptInvalidInput, "7", 1), output.ToString());

                // The only item of a multi-select prompt is picked by its index 0.
                Console.SetIn(new StringReader("0\n\n"));
                new ConsoleMessageService(false).Prompt("Remove?", new object[] { "Axis1" }, PromptChoice.OKCancel, PromptResult.OK, out bool[] selection);

                Assert.Equal(new[] { true }, selection);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
        }

        [Fact]
        public void SilentConsolePromptsAnswerWithTheDefault()
        {
            // A silent service returns the given default without reading standard input.
            Assert.Equal(PromptResult.Cancel, new ConsoleMessageService(true).Prompt("Stop?", PromptChoice.OKCancel, PromptResult.Cancel));
        }

        [Fact]
        public void NoLicenceIsFoundForAProtectedPlugIn()
        {
            var plugIn = new PlugInInformation { Title = "Motion", LicenseProtectionData = new[] { "CodeMeter", "1001,1002", "7", "fk", "s5c", "AllowNetwork" } };

            // Without a licence present, CheckLicense returns false for a plug-in that declares
            // protection data.
            Assert.False(new LicensingInitializationReporter().CheckLicense(plugIn));
        }

        [Fact]
        public void ConsoleReporterListsTheMissingLicencesAndLetsTheStartGoOn()
        {
            TextWriter oldError = Console.Error;
            var error = new StringWriter();
            try
            {
                Console.SetError(error);
                var plugIns = new[]
                {
                    new PlugInInformation { Title = "Motion", Description = "Axes", Company = "Lorvolin", LicenseProtectionData = new[] { "CodeMeter", "1001,1002", "7", "fk", "s5c" } },
                    new PlugInInformation { Title = "Other", Description = "Scheme", Company = "Lorvolin", LicenseProtectionData = new[] { "Dongle2" } },
                };

                // The console reporter returns true, so the start goes on after listing what is
                // missing.
                Assert.True(new NoUiLicensingInitializationReporter().ReportMissingLicenses(plugIns));

                // The line shows title, company and description, followed by the 1001 and 7
                // entries of the protection data.
                Assert.Contains("Motion (Lorvolin): Axes [1001:7]", error.ToString());
                // A scheme it does not know is reported by name together with the plug-in's
                // description.
                Assert.Contains(string.Format(Resources.UnknownLicenseSchemeX0, "Dongle2", "Scheme"), error.ToString());
            }
            finally
            {
                Console.SetError(oldError);
            }
        }

        [Fact]
        public void SkipUnlicensedPlugInsReporterNeverGoesOnWithMissingLicences()
        {
            var plugIn = new PlugInInformation { Title = "Motion", LicenseProtectionData = new[] { "CodeMeter", "1001", "7", "fk", "s5c" } };

            // Unlike the console reporter, this one returns false, so the start does not go on.
            Assert.False(new SkipUnlicensedPluginsLicensingInitializationReporter().ReportMissingLicenses(new[] { plugIn }));
        }

        [Fact]
        public void ExitInTheMissingLicenceDialogEndsTheStartAndTheUnlicensedPlugInStaysOut()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Licence" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // A plug-in that declares licence protection, as a protected part of the program would.
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Protected"), AssemblyBuilderAccess.Save, folder);
                assembly.SetCustomAttribute(new CustomAttributeBuilder(typeof(LicenseProtectionAttribute).GetConstructors()[0], new object[] { new[] { "CodeMeter", "1001", "7", "fk", "s5c" } }));
                TypeBuilder type = assembly.DefineDynamicModule("Protected", "Protected.dll").DefineType("Protected.PlugIn", TypeAttributes.Public);
                // The GUID given to the type here is the one looked up in the cache below; change
                // both together.
                type.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeGuidAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "{0A4E3C61-5D2B-4C8E-9F17-2B6D8E0C4A11}" }));
                type.CreateType();
                assembly.Save("Protected.dll");
                var cache = new PlugInCache();
                // With a using declaration the host is disposed at the end of the try block,
                // before the finally deletes the folder.
                using var frame = MainWindowTests.StartHost();
                // The handler is set up before Initialize, which shows the missing licence dialog;
                // clicking Exit there is what makes Initialize return false.
                MainWindowTests.WhenShown<MissingLicenseDialog>(dialog => dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Exit").PerformClick());

                // Initialize reads the folder the assembly was saved to, so the plug-in with
                // licence protection is the only one it finds.
                Assert.False(cache.Initialize(folder, new LicensingInitializationReporter()));
                // The type was never loaded, so nothing with its GUID is in the cache.
                Assert.Null(cache.GetType(new Guid("{0A4E3C61-5D2B-4C8E-9F17-2B6D8E0C4A11}")));
            }
            finally
            {
                Directory.Delete(folder, true);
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
