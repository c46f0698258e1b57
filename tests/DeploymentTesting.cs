using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using Deployment.Common;
using Deployment.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// What the tests of the package/repository library share: an environment on the real file
    /// system, new folders, zip archives (made as the README's example makes them) and configurations made from pairs.
    /// </summary>
    internal static class DeploymentTesting
    {
        internal sealed class TestEnvironment : IEnvironment
        {
            public IFileSystem FileSystem { get; } = new FileSystem();
            public ILogger Logger { get; } = NullLogger.Instance;
            /// <summary>
            /// Starts at the current time and moves only when a test advances it. It is settable,
            /// so a test can put in another scheduler.
            /// </summary>
            public IScheduler Scheduler { get; set; } = new HistoricalScheduler(DateTimeOffset.UtcNow);
        }

        /// <summary>
        /// Runs the test on the thread pool and blocks until it ends, so the synchronous test
        /// methods can await.
        /// </summary>
        public static void Run(Func<Task> test) => Task.Run(test).GetAwaiter().GetResult();

        /// <summary>
        /// Builds a unique path but does not create the folder.
        /// </summary>
        public static string NewFolder() => Path.Combine(Path.GetTempPath(), "deployment" + Guid.NewGuid().ToString("N"));

        public static FileSystemStorage NewStorage(out string folder)
        {
            folder = NewFolder();
            return new FileSystemStorage(new FileSystem(), folder);
        }

        /// <summary>
        /// Builds archives the same way the example program does.
        /// </summary>
        public static Stream Zip(params (string Name, object Content)[] entries) => DeploymentExample.Program.Zip(entries);

        public static string ReadText(Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Keys use the configuration's colon separators. Numeric segments such as
        /// "storages:0:name" form list entries.
        /// </summary>
        public static IConfiguration Configuration(params (string Key, string Value)[] settings) =>
            new ConfigurationBuilder().AddInMemoryCollection(settings.Select(s => new KeyValuePair<string, string>(s.Key, s.Value))).Build();
    }
}
