using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using Deployment.Common;
using Deployment.Statistics.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GMProgrammer.Tests
{
    public class DeploymentStatisticsTests
    {
        /// <summary>
        /// A historical scheduler, so the periodic write runs only when a test advances the clock.
        /// </summary>
        private sealed class TestEnvironment : IEnvironment
        {
            public IFileSystem FileSystem { get; } = new FileSystem();
            public ILogger Logger { get; } = NullLogger.Instance;
            public IScheduler Scheduler { get; } = new HistoricalScheduler();
        }

        private static StatisticsService NewService(TestEnvironment environment, string folder, params (string, string)[] settings)
        {
            // The folder is added as the path of the first storage, next to whatever name the
            // settings give it.
            var configuration = new Microsoft.Extensions.Configuration.ConfigurationBuilder()
                .AddInMemoryCollection(settings.Select(s => new KeyValuePair<string, string>(s.Item1, s.Item2)))
                .AddInMemoryCollection(new[] { new KeyValuePair<string, string>("storages:0:path", folder) })
                .Build();
            return new StatisticsService(configuration, _ => { }, environment);
        }

        /// <summary>
        /// Only a path. Whether the folder exists afterwards shows whether the service wrote
        /// anything.
        /// </summary>
        private static string NewFolder() => Path.Combine(Path.GetTempPath(), "stats" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The section names "Stats" and the storage is "stats", so these tests expect storage
        /// names to match regardless of case.
        /// </summary>
        private static readonly (string, string)[] Configured = { ("StatisticsService:storage", "Stats"), ("storages:0:name", "stats") };

        [Fact]
        public void StopWritesOneObjectWithOneLinePerDownload() => Task.Run(async () =>
        {
            string folder = NewFolder();
            var service = NewService(new TestEnvironment(), folder, Configured);
            await service.StartAsync(CancellationToken.None);
            service.AddDownload("setup", "main", "GM", "2.1", "GM Programmer");
            service.AddDownload("package", "proxy", "Lib", "1.0", "Library");
            await service.StopAsync(CancellationToken.None);

            string file = Assert.Single(Directory.GetFiles(folder));
            // The object is named by a time stamp with underscores in the time, which keeps it a
            // valid Windows file name.
            Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d_\d\d_\d\d$", Path.GetFileName(file));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.Matches(@"^setup\|main\|GM\|2\.1\|GM Programmer\|\d{4}-\d\d-\d\dT\d\d_\d\d_\d\d$", lines[0]);
            Assert.StartsWith("package|proxy|Lib|1.0|Library|", lines[1]);
        }).GetAwaiter().GetResult();

        [Fact]
        public void PeriodWritesBufferAndStopWritesNothingMore() => Task.Run(async () =>
        {
            string folder = NewFolder();
            var environment = new TestEnvironment();
            var service = NewService(environment, folder, Configured);
            await service.StartAsync(CancellationToken.None);
            service.AddDownload("setup", "main", "GM", "2.1", "GM Programmer");
            ((HistoricalScheduler)environment.Scheduler).AdvanceBy(TimeSpan.FromMinutes(30));
            // The periodic write is not awaited by the scheduler: wait until its object holds its line.
            for (int i = 0; i < 50 && !(Directory.Exists(folder) && Directory.GetFiles(folder).Any(f => new FileInfo(f).Length > 0)); i++)
                await Task.Delay(100);

            // Thirty minutes wrote the buffered line. The stop then finds the buffer empty and
            // writes no second object.
            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.Single(File.ReadAllLines(file));
            await service.StopAsync(CancellationToken.None);
            Assert.Single(Directory.GetFiles(folder));
        }).GetAwaiter().GetResult();

        [Fact]
        public void WithoutSectionOrMatchingStorageTheServiceIsInactive() => Task.Run(async () =>
        {
            // With no section, or with a section naming an undefined storage, the service stays
            // inactive and never creates the folder.
            foreach (var settings in new[] { new[] { ("storages:0:name", "stats") }, new[] { ("StatisticsService:storage", "other"), ("storages:0:name", "stats") } })
            {
                string folder = NewFolder();
                var service = NewService(new TestEnvironment(), folder, settings);
                await service.StartAsync(CancellationToken.None);
                service.AddDownload("setup", "main", "GM", "2.1", "GM Programmer");
                await service.StopAsync(CancellationToken.None);
                Assert.False(Directory.Exists(folder));
            }
        }).GetAwaiter().GetResult();

        [Fact]
        public void MissingStorageNamesAreRefused() => Task.Run(async () =>
        {
            // Refused at start, not at construction: a section without a storage name, and a
            // storage entry without a name.
            await Assert.ThrowsAsync<ConfigurationErrorsException>(() =>
                NewService(new TestEnvironment(), NewFolder(), ("StatisticsService:other", "x"), ("storages:0:name", "stats")).StartAsync(CancellationToken.None));
            await Assert.ThrowsAsync<ConfigurationErrorsException>(() =>
                NewService(new TestEnvironment(), NewFolder(), ("StatisticsService:storage", "stats")).StartAsync(CancellationToken.None));
        }).GetAwaiter().GetResult();
    }
}
