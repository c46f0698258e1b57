/*
 * Builds setup repositories from key/value configuration and checks them end to end on temporary
 * folders, using the DeploymentTesting helpers. A Combined repository merges its sources: it
 * serves each setup from the first source that lists it and writes browse data for each source. A
 * Proxy repository mirrors its source whenever the update service's scheduler reaches the
 * configured interval, and it records downloads in a statistics file. The proxy mapping turns keys
 * and versions into escaped storage paths and parses them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using Deployment.Repository;
using Deployment.Repository.Setup;
using Deployment.Repository.Setup.Virtual;
using Deployment.Repository.Virtual;
using Deployment.Statistics.Services;
using Xunit;
using static GMProgrammer.Tests.DeploymentTesting;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 026: the combined and proxy repositories and the proxy's storage layout, with setups as
    /// the artifact kind, built from configuration as the README's example builds them.
    /// </summary>
    public class DeploymentRepositoryTests
    {
        /// <summary>
        /// Each call returns a fresh stream over the UTF-8 bytes, positioned at the start, for
        /// CreateObjectAsync to read.
        /// </summary>
        private static Stream Text(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// A key that no storage holds, used to check that unknown setups throw
        /// RepositoryNoSuchArtifactException.
        /// </summary>
        private static readonly SetupKey Missing = new SetupKey { Product = "Tool", Generation = "2030", Bit = 32 };

        [Fact]
        public void CombinedRepositoryServesEachSetupFromTheFirstSourceThatHasIt() => Run(async () =>
        {
            var first = NewStorage(out var firstFolder);
            var second = NewStorage(out var secondFolder);
            var browseFolder = NewFolder();
            // Both sources hold the same 2021 file name with different content, and only the
            // second source has 2022.
            await first.CreateObjectAsync("Tool 2021.2.1.exe", Text("from first"), default);
            await second.CreateObjectAsync("Tool 2021.2.1.exe", Text("from second"), default);
            await second.CreateObjectAsync("Tool 2022.1.0.exe", Text("only second"), default);
            var environment = new TestEnvironment();
            // Storages are named folders that the Local repositories read. The setup named all
            // combines first and then second, in configuration index order, and writes its browse
            // data to the third storage.
            var setups = new ConfigurationBasedSetupRepositoryCollection(Configuration(
                ("storages:0:name", "first"), ("storages:0:path", firstFolder), ("storages:1:name", "second"), ("storages:1:path", secondFolder),
                ("storages:2:name", "browse"), ("storages:2:path", browseFolder),
                ("Setup:0:name", "first"), ("Setup:0:type", "Local"), ("Setup:0:storage", "first"),
                ("Setup:1:name", "second"), ("Setup:1:type", "Local"), ("Setup:1:storage", "second"),
                ("Setup:2:name", "all"), ("Setup:2:type", "Combined"), ("Setup:2:sourceRepositories:0", "first"),
                ("Setup:2:sourceRepositories:1", "second"), ("Setup:2:browseDataStorage", "browse")), _ => { }, environment, null, null);
            var all = setups["all"];

            // Lists the versions of every key in one flat list. The file name Tool 2021.2.1
            // becomes generation 2021 with version 2.1.0.
            var ids = await all.EnumerateKeys().SelectMany(all.EnumerateVersions).ToList();
            Assert.Equal(new[] { "2021 2.1.0", "2022 1.0.0" }, ids.Select(id => $"{id.Key.Generation} {id.Version}").OrderBy(s => s));
            // 2021 is in both sources and must come from the first; 2022 can only come from the
            // second.
            foreach (var (generation, text) in new[] { ("2021", "from first"), ("2022", "only second") })
            {
                var id = ids.Single(i => i.Key.Generation == generation);
                using (var content = await all.GetContentAsync(id.Key, id.Version))
                    Assert.Equal(text, ReadText(content.OpenStream()));
            }
            await Assert.ThrowsAsync<RepositoryNoSuchArtifactException>(() => all.GetContentAsync(Missing, ids[0].Version));

            // The browse data lists both setups, and building it leaves a file for source second
            // under BrowseData in the browse folder.
            using (var browseData = await all.GetBrowseDataAsync())
                Assert.Equal(2, new SetupHandler(environment).GetBrowseData(browseData).SelectMany(item => item.Collection).Count());
            Assert.True(File.Exists(Path.Combine(browseFolder, "BrowseData", "second", "__BrowseData")));
        });

        [Fact]
        public void CombinedBrowseDataRefreshPassesOnCancellationAndTheCauseOfAFailure() => Run(async () =>
        {
            var source = NewStorage(out var sourceFolder);
            // A plain file takes the path that NewFolder returned, so the browse data storage
            // finds a file where its folder should be.
            var browseFile = NewFolder();
            await source.CreateObjectAsync("Tool 2021.2.1.exe", Text("setup"), default);
            File.WriteAllText(browseFile, "a file where the browse data folder belongs");
            var all = new ConfigurationBasedSetupRepositoryCollection(Configuration(
                ("storages:0:name", "source"), ("storages:0:path", sourceFolder), ("storages:1:name", "browse"), ("storages:1:path", browseFile),
                ("Setup:0:name", "local"), ("Setup:0:type", "Local"), ("Setup:0:storage", "source"),
                ("Setup:1:name", "all"), ("Setup:1:type", "Combined"), ("Setup:1:sourceRepositories:0", "local"),
                ("Setup:1:browseDataStorage", "browse")), _ => { }, new TestEnvironment(), null, null)["all"];

            // With an already cancelled token, the RepositoryException wraps the cancellation;
            // without one, the file in the way surfaces as an IOException cause.
            var cancelled = await Assert.ThrowsAsync<RepositoryException>(() => all.GetBrowseDataAsync(cancellationToken: new CancellationToken(true)));
            Assert.IsAssignableFrom<OperationCanceledException>(cancelled.InnerException);
            var failure = await Assert.ThrowsAsync<RepositoryException>(() => all.GetBrowseDataAsync());
            Assert.IsAssignableFrom<IOException>(failure.InnerException);
        });

        [Fact]
        public void ProxyRepositoryFollowsItsSourceOnScheduleAndCountsDownloads() => Run(async () =>
        {
            var source = NewStorage(out var sourceFolder);
            string proxyFolder = NewFolder(), statisticsFolder = NewFolder();
            // Build 5 in the file name becomes the third part of the version, printed as 2.1.5 in
            // the statistics line.
            await source.CreateObjectAsync("Tool 2021.2.1 Build 5.exe", Text("first"), default);
            var environment = new TestEnvironment();
            var configuration = Configuration(
                ("storages:0:name", "source"), ("storages:0:path", sourceFolder), ("storages:1:name", "proxy"), ("storages:1:path", proxyFolder),
                ("storages:2:name", "statistics"), ("storages:2:path", statisticsFolder), ("StatisticsService:storage", "statistics"),
                ("Setup:0:name", "local"), ("Setup:0:type", "Local"), ("Setup:0:storage", "source"),
                ("Setup:1:name", "proxy"), ("Setup:1:type", "Proxy"), ("Setup:1:sourceRepository", "local"), ("Setup:1:proxyStorage", "proxy"),
                ("Setup:1:updateIntervalInMinutes", "10"), ("Setup:1:createStatistics", "true"));
            var statistics = new StatisticsService(configuration, _ => { }, environment);
            await statistics.StartAsync(default);
            // The update service is given a one-minute interval and the environment's scheduler,
            // while the proxy is configured for ten minutes.
            var updates = new SetupUpdateService(TimeSpan.FromMinutes(1), environment.Scheduler);
            var proxy = (ProxySetupRepository)new ConfigurationBasedSetupRepositoryCollection(configuration, _ => { }, environment, updates, statistics)["proxy"];

            // The proxy is not initialised before its first update. Taking the WhenUpdated task
            // before starting the service makes sure that first update is caught.
            Assert.False(proxy.IsInitialized);
            var update = proxy.WhenUpdated.FirstAsync().ToTask();
            await updates.StartAsync(default);
            Assert.Single((await update).AddedArtifacts);
            Assert.True(proxy.IsInitialized);
            var id = Assert.Single(await proxy.EnumerateKeys().SelectMany(proxy.EnumerateVersions).ToList());
            string etag;
            using (var content = await proxy.GetContentAsync(id.Key, id.Version))
            {
                Assert.Equal("first", ReadText(content.OpenStream()));
                etag = content.ETag;
            }
            // Passing the ETag of the content already fetched returns null instead of the content.
            Assert.Null(await proxy.GetContentAsync(id.Key, id.Version, etag));
            await Assert.ThrowsAsync<RepositoryNoSuchArtifactException>(() => proxy.GetContentAsync(Missing, id.Version));

            // Removes the 2021 file and adds a 2022 file in the source. Advancing the historical
            // scheduler by ten minutes then brings the next update without waiting in real time.
            File.Delete(Path.Combine(sourceFolder, "Tool 2021.2.1 Build 5.exe"));
            await source.CreateObjectAsync("Tool 2022.1.0.exe", Text("second"), default);
            update = proxy.WhenUpdated.FirstAsync().ToTask();
            ((HistoricalScheduler)environment.Scheduler).AdvanceBy(TimeSpan.FromMinutes(10));
            var result = await update;
            Assert.Equal("2022", Assert.Single(result.AddedArtifacts).Key.Generation);
            Assert.Equal("2021", Assert.Single(result.DeletedArtifacts).Key.Generation);
            Assert.Equal("2022", Assert.Single(await proxy.EnumerateKeys().ToList()).Generation);

            // After the service stops, the statistics folder holds one file with one line, for the
            // one download above.
            await statistics.StopAsync(default);
            var line = Assert.Single(File.ReadAllLines(Assert.Single(Directory.GetFiles(statisticsFolder))));
            Assert.StartsWith("setup|proxy|Tool 2021 (32 bit)|2.1.5|Tool 2021 (32 bit)|", line);
        });

        [Fact]
        public void ProxyMappingWritesKeysAndVersionsAsEscapedPathsAndReadsThemBack()
        {
            var mapping = new ProxyRepositoryMapping<SetupKey, SetupVersion>(null, SetupHandler.Bare, false);
            var key = new SetupKey { Product = "A&B=C/D", Generation = "3.5 SP1", Bit = 64 };
            var version = new SetupVersion { Patch = 1, Hotfix = 2, Build = 3, Annotation = "rc 1" };

            // Key and version each become one path segment of name=value pairs, ordered by name
            // and joined by an ampersand, and the file is named content. Values are
            // percent-escaped, so an ampersand, equals sign, slash or space inside a value is
            // never read as a separator.
            var path = mapping.GetContentPath(key, version);
            Assert.Equal("bit=64&generation=3.5%20SP1&product=A%26B%3DC%2FD/annotation=rc%201&build=3&hotfix=2&patch=1/content", path);
            var id = mapping.GetArtifactId(path);
            Assert.Equal(key, id.Key);
            Assert.Equal(version, id.Version);
            // A path outside this layout, such as the browse data file, maps to no artifact. A
            // version segment without an equals sign fails TryGetVersion.
            Assert.Null(mapping.GetArtifactId("__BrowseData"));
            Assert.False(mapping.TryGetVersion("bit=64&generation=3&product=A/patch", out _));
        }
    }
}
