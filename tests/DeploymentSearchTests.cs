using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Deployment.Repository.Package;
using Deployment.Repository.Package.Source;
using Deployment.Repository.Versioning;
using Deployment.Search.Package;
using Deployment.Search.Package.Internal;
using Deployment.Search.Package.SearchCriteria;
using Deployment.UpdateScheduler.Services.UpdateScheduler;
using Microsoft.Extensions.Options;
using Xunit;
using static GMProgrammer.Tests.DeploymentTesting;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 012: the crawler indexes a package repository, the search service finds packages by
    /// text, tag and plug-in.
    /// </summary>
    public class DeploymentSearchTests
    {
        /// <summary>
        /// A package archive with a manifest, a newline-separated tag list and one plug-in file,
        /// whose bytes may or may not be an assembly.
        /// </summary>
        private static Stream Package(string id2, string version, string tags, byte[] plugIn) => Zip(
            ("package.manifest", $"<Package><Id2>{id2}</Id2><Version>{version}</Version><Name>{id2} blocks</Name></Package>"),
            ("Tags", tags), ("bin/" + id2 + ".plugin.dll", plugIn));

        [Fact]
        public void CrawlerIndexesPackagesAndTheServiceFindsThem() => Run(async () =>
        {
            var storage = NewStorage(out var folder);
            // The library's own assembly serves as a real plug-in, so the crawler can read its
            // name.
            var assembly = File.ReadAllBytes(typeof(PackageKey).Assembly.Location);
            await storage.CreateObjectAsync("Motion.package", Package("Motion", "1.0.0", "axis\nmotion", assembly), default);
            // These bytes are no assembly. The package is still indexed, but with an empty plug-in
            // list.
            await storage.CreateObjectAsync("Other.package", Package("Other", "2.0.0", "io", Encoding.UTF8.GetBytes("no assembly")), default);
            var environment = new TestEnvironment();
            var packages = new PackageRepositoryCollection { new LocalPackageRepository("packages", true, storage, environment) };
            var updates = new UpdateService<PackageKey, SemanticVersion>(TimeSpan.FromMinutes(1), environment.Scheduler);
            var crawler = new LocalPackageSearchCrawler(packages, Options.Create(new LocalSearchCrawlerOptions { UpdateIntervalInMinutes = 5 }), new PackageSearchDbContextProvider(), environment, updates);
            var service = new LocalPackageSearchService("PACKAGES", crawler);
            // Nothing is indexed before the first crawl.
            Assert.Empty(service.Search(new PackageSearchCriteria()));

            await updates.StartAsync(default);
            Assert.Equal(new[] { "Motion", "Other" }, service.Search(new PackageSearchCriteria()).Select(found => found.Key.Id2));
            // Text search ignores case and matches part of the name "Motion blocks".
            var motion = Assert.Single(service.Search(new PackageSearchCriteria { Text = "MOTION BL" }));
            Assert.Equal("Deployment.Repository.Package", Assert.Single(motion.Payload.PlugInBundle.PlugIns).Name);
            Assert.Empty(service.Search(new PackageSearchCriteria { Text = "other" }).Single().Payload.PlugInBundle.PlugIns);
            Assert.Equal("Motion", Assert.Single(service.Search(new PackageSearchCriteria { Tag = "Axis" })).Key.Id2);
            // A plug-in criterion matches part of the plug-in assembly name, ignoring case.
            Assert.Equal("Motion", Assert.Single(service.Search(new PackageSearchCriteria { PlugIn = "repository" })).Key.Id2);
            // Criteria combine: a package must meet all of them.
            Assert.Empty(service.Search(new PackageSearchCriteria { Text = "motion", Tag = "io" }));

            await storage.CreateObjectAsync("Motion 2.package", Package("Motion", "2.0.0", "motion", assembly), default);
            await crawler.CrawlAsync(default);
            var found = service.Search(new PackageSearchCriteria { Tag = "motion" });
            // The newer version comes first. The unchanged 1.0.0 package keeps the very same
            // payload object after the crawl.
            Assert.Equal(new[] { "2.0.0", "1.0.0" }, found.Select(f => f.Version.ToString()));
            Assert.Same(motion.Payload, found[1].Payload);

            // Repositories limits crawling to the listed names. No repository is called "other",
            // so nothing is indexed.
            var limited = new LocalPackageSearchCrawler(packages, Options.Create(new LocalSearchCrawlerOptions { Repositories = new[] { "other" } }), new PackageSearchDbContextProvider(), environment);
            await limited.CrawlAsync(default);
            Assert.Empty(new LocalPackageSearchService("packages", limited).Search(new PackageSearchCriteria()));
        });
    }
}
