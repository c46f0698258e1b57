// Stand-in for the plug-in analyzer library: reads each plug-in assembly's name and version
// from its file without loading it, and optionally hashes the file.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging;

namespace ELREVIA.APPlugInAnalyzer
{
    public class PlugInAnalyzer
    {
        private readonly PlugInAnalyzerEnvironment _environment;
        private readonly ILogger _logger;

        public PlugInAnalyzer(PlugInAnalyzerEnvironment environment, ILogger logger)
        {
            _environment = environment ?? throw new ArgumentNullException(nameof(environment));
            _logger = logger;
        }

        /// <summary>
        /// A file that is no assembly is skipped with a warning when skipInvalidFiles is set,
        /// else it throws BadImageFormatException.
        /// </summary>
        public PlugInBundle AnalyzePlugInBundle(IEnumerable<string> plugInFilePaths, bool skipInvalidFiles, bool computeHashes)
        {
            var bundle = new PlugInBundle();
            foreach (var path in plugInFilePaths)
            {
                AssemblyName name;
                try
                {
                    name = AssemblyName.GetAssemblyName(path);
                }
                catch (BadImageFormatException e) when (skipInvalidFiles)
                {
                    _logger?.LogWarning($"{path} is no plug-in: {e.Message}");
                    continue;
                }
                var plugIn = new PlugInInfo { Name = name.Name, Version = name.Version, FileName = _environment.FileSystem.Path.GetFileName(path) };
                if (computeHashes)
                    using (var file = _environment.FileSystem.File.OpenRead(path))
                    using (var sha256 = SHA256.Create())
                        plugIn.Hash = BitConverter.ToString(sha256.ComputeHash(file)).Replace("-", "").ToLowerInvariant();
                bundle.PlugIns.Add(plugIn);
            }
            return bundle;
        }
    }
}
