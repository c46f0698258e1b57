using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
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
        public void WindowedStartOpensTheMainWindowWithTheProfilesProductName()
        {
            using (Process process = ProgramRunner.Start("--profile=\"" + WelvarexProfile + "\""))
            {
                try
                {
                    string windows = string.Empty;
                    for (int i = 0; i < 120 && !windows.Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\""); i++)
                    {
                        Thread.Sleep(1000);
                        Assert.False(process.HasExited, "GM.exe ended before its window opened.");
                        windows = ListWindows();
                    }
                    Assert.Contains("\"" + Resources.COMMON_PRODUCT_NAME_WELVAREX + "\"", windows);
                }
                finally
                {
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
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader("7\n1\n"));
                Console.SetOut(output);

                PromptResult result = new ConsoleMessageService(false).Prompt("Save the project?", PromptChoice.YesNo, PromptResult.Yes);

                Assert.Equal(PromptResult.No, result);
                Assert.Contains(string.Format(Resources.PromptInvalidInput, "7", 1), output.ToString());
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
            Assert.Equal(PromptResult.Cancel, new ConsoleMessageService(true).Prompt("Stop?", PromptChoice.OKCancel, PromptResult.Cancel));
        }

        [Fact]
        public void NoLicenceIsFoundForAProtectedPlugIn()
        {
            var plugIn = new PlugInInformation { Title = "Motion", LicenseProtectionData = new[] { "CodeMeter", "1001,1002", "7", "fk", "s5c", "AllowNetwork" } };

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

                Assert.True(new NoUiLicensingInitializationReporter().ReportMissingLicenses(plugIns));

                Assert.Contains("Motion (Lorvolin): Axes [1001:7]", error.ToString());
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

            Assert.False(new SkipUnlicensedPluginsLicensingInitializationReporter().ReportMissingLicenses(new[] { plugIn }));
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
