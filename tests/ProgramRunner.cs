using System;
using System.Diagnostics;
using System.IO;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Starts the built program (bin/GM.exe under Mono) with arguments and collects what it prints.
    /// </summary>
    internal static class ProgramRunner
    {
        public static string ProgramPath => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin", "GM.exe"));

        public static Process Start(string arguments, bool redirectInput = false)
        {
            // The program path is quoted so a folder with spaces stays one argument to mono.
            var info = new ProcessStartInfo("mono", "\"" + ProgramPath + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = redirectInput,
            };
            // Each start keeps its options in an application-data folder of its own: it begins with the defaults.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Path.GetTempPath(), "GMProgrammer.Tests." + Guid.NewGuid().ToString("N"));
            return Process.Start(info);
        }

        public static (int ExitCode, string Output, string Error) Run(string arguments, string input = null)
        {
            using (Process process = Start(arguments, input != null))
            {
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    // Closing standard input tells the program that its input has ended.
                    process.StandardInput.Close();
                }
                // Both streams are read asynchronously before waiting. Otherwise a full pipe could
                // block the program while WaitForExit waits for it.
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                // 120000 ms is two minutes. A program still running then is killed and the run
                // fails.
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException("GM.exe " + arguments + " did not end.");
                }
                // The per-run options folder is read back from StartInfo so it can be removed.
                string appData = process.StartInfo.EnvironmentVariables["XDG_CONFIG_HOME"];
                if (Directory.Exists(appData))
                {
                    Directory.Delete(appData, true);
                }
                return (process.ExitCode, output.Result, error.Result);
            }
        }
    }
}
