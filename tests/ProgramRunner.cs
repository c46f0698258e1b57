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
            var info = new ProcessStartInfo("mono", "\"" + ProgramPath + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = redirectInput,
            };
            return Process.Start(info);
        }

        public static (int ExitCode, string Output, string Error) Run(string arguments, string input = null)
        {
            using (Process process = Start(arguments, input != null))
            {
                if (input != null)
                {
                    process.StandardInput.Write(input);
                    process.StandardInput.Close();
                }
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException("GM.exe " + arguments + " did not end.");
                }
                return (process.ExitCode, output.Result, error.Result);
            }
        }
    }
}
