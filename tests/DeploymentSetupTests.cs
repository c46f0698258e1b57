using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Threading.Tasks;
using Deployment.Repository;
using Deployment.Repository.Setup;
using Xunit;
using static GMProgrammer.Tests.DeploymentTesting;

namespace GMProgrammer.Tests
{
    /// <summary>
    /// Part 022: setup ids from names and manifests, the setup handler, setup keys and versions,
    /// and the setup repositories the configuration builds.
    /// </summary>
    public class DeploymentSetupTests
    {
        /// <summary>
        /// Flattens an id into one string, so each name style is a single equality check. An
        /// unrecognised name stays null.
        /// </summary>
        private static string Describe(SetupId id) => id == null ? null
            : $"{id.Key.Product}|{id.Key.Generation}|{id.Key.Bit}|{id.Version.Patch}.{id.Version.Hotfix}.{id.Version.Build}|{id.Version.Annotation}";

        [Fact]
        public void ParserReadsEachNameStyleAndSetupManifests() => Run(async () =>
        {
            var storage = NewStorage(out _);
            // The manifest sits in a subfolder of the archive and is still found.
            await storage.CreateObjectAsync("Tool.setup.zip", Zip(("sub/manifest.json",
                "{\"OemSetupId\":{\"SetupInformation\":{\"Product\":\"Oem Tool\",\"Generation\":\"4.1\",\"Bit\":64,\"Version\":{\"Patch\":3,\"Hotfix\":2,\"Build\":1,\"Annotation\":\"x\"}}}}")), default);
            // An archive without a manifest gives no id.
            await storage.CreateObjectAsync("Plain.setup.zip", Zip(("Setup.exe", "")), default);
            var parser = new SetupIdParser(storage, new System.IO.Abstractions.FileSystem());

            // The product is followed by an optional 64, otherwise the setup is 32 bit. "Build n"
            // sets the build, a trailing word becomes the annotation, and ".rc" joins the
            // annotation in parentheses. An upper-case EXE extension is not recognised.
            foreach (var (name, expected) in new[]
            {
                ("folder/Tool 2021.2.1 Build 5.exe", "Tool|2021|32|2.1.5|"),
                ("Tool64 3.5.17.20 Build 300 beta.exe", "Tool|3.5 SP17|64|2.0.300|beta"),
                ("Tool_2020Patch3Hotfix1.package", "Tool|2020|32|3.1.0|"),
                ("Tool_3.5SP2Patch1Hotfix3-beta.exe", "Tool|3.5 SP2|32|1.3.0|beta"),
                ("Setup_ToolV35SP1_x64.exe", "Tool|3.5 SP1|64|0.0.0|"),
                ("Tool 7.1.2.rc Build 9 beta.exe", "Tool|7|32|1.2.9|beta (rc)"),
                ("Tool.setup.zip", "Oem Tool|4.1|64|3.2.1|x"),
                ("Plain.setup.zip", null),
                ("Tool 2021.2.1.EXE", null),
                ("readme.txt", null)
            })
                Assert.Equal(expected, Describe(parser.Parse(name)));
            // A null name throws rather than giving null.
            Assert.Throws<ArgumentNullException>(() => parser.Parse(null));
        });

        [Fact]
        public void HandlerReadsLicenceAgreementsByCultureAndChecksDownloads() => Run(async () =>
        {
            var handler = new SetupHandler(new TestEnvironment());
            async Task<RepositoryMetadataDownload> Metadata(Stream stream) =>
                await RepositoryMetadataDownload.CreateFromStreamAsync(stream, "tag", new AsyncContext(null, default));

            // Only files named LicenseAgreement_ plus a culture are licence texts. Other.txt is
            // ignored.
            using (var metadata = await Metadata(Zip(("LicenseAgreement_de-DE.txt", "Lizenz"), ("LicenseAgreement_en.txt", "Licence"), ("Other.txt", ""))))
            using (var licence = handler.GetLicenseAgreement(metadata))
            {
                Assert.Equal(new[] { "de-DE", "en" }, licence.Cultures.Select(c => c.Name).OrderBy(n => n));
                // No en-US text exists, so en-US gets the neutral en text.
                Assert.Equal("Licence", ReadText(licence.GetStream(CultureInfo.GetCultureInfo("en-US"))));
                Assert.Equal("Lizenz", ReadText(licence.GetStream(CultureInfo.GetCultureInfo("de-DE"))));
            }
            // An archive without licence files gives null, not an empty agreement.
            using (var metadata = await Metadata(Zip(("Setup.exe", ""))))
                Assert.Null(handler.GetLicenseAgreement(metadata));
            // Bytes that are no archive make both calls throw, each with its own exception type.
            using (var metadata = await Metadata(new MemoryStream(Encoding.UTF8.GetBytes("no archive"))))
            {
                Assert.Throws<RepositoryMetadataException>(() => handler.GetLicenseAgreement(metadata));
                Assert.Throws<RepositoryDownloadException>(() => handler.ValidateDownload(metadata));
            }
            Assert.Throws<ArgumentNullException>(() => handler.GetLicenseAgreement(null));
        });

        [Fact]
        public void KeysCompareByProductGenerationAndBitnessAndRoundTrip()
        {
            SetupKey Key(string generation, int bit = 32) => new SetupKey { Product = "Tool", Generation = generation, Bit = bit };
            var comparer = SetupHandler.Bare.KeyComparer;
            // A generation without service pack equals SP0, and the hash ignores the case of "sp".
            Assert.Equal(Key("3.5"), Key("3.5 SP0"));
            Assert.Equal(Key("3.5").GetHashCode(), Key("3.5 sp0").GetHashCode());
            Assert.True(comparer.Compare(Key("3.5 SP1"), Key("3.5")) > 0);
            // Generations compare by number, so 2021 comes after 3.5 SP12.
            Assert.True(comparer.Compare(Key("2021"), Key("3.5 SP12")) > 0);
            // For the same product and generation, 64 bit sorts after 32 bit.
            Assert.True(comparer.Compare(Key("3.5", 64), Key("3.5")) > 0);
            Assert.True(comparer.Compare(Key("alpha"), Key("beta")) < 0);
            // The product name is compared with case.
            Assert.NotEqual(Key("3.5"), new SetupKey { Product = "tool", Generation = "3.5", Bit = 32 });

            var handler = SetupHandler.Bare;
            // Configuration strings are product;generation;bit for keys and patch.hotfix.build for
            // versions.
            var key = handler.GetKeyFromConfigurationString("Tool;3.5 SP1;64");
            var version = handler.GetVersionFromConfigurationString("1.2.3");
            var dictionary = new Dictionary<string, string>();
            handler.PutKeyIntoDictionary(key, dictionary);
            handler.PutVersionIntoDictionary(version, dictionary);
            Assert.Equal(key, handler.GetKeyFromDictionary(dictionary));
            Assert.Equal(version, handler.GetVersionFromDictionary(dictionary));
            // Versions compare by number, not text: 1.2.3 is before 1.10.0.
            Assert.True(handler.VersionComparer.Compare(version, handler.GetVersionFromConfigurationString("1.10.0")) < 0);
            // Refused: bitness 16, an empty generation, and a missing bitness.
            foreach (var invalid in new[] { "Tool;3.5;16", "Tool;;32", "Tool;3.5" })
                Assert.Throws<ArgumentException>(() => handler.GetKeyFromConfigurationString(invalid));
            // Refused: a non-number, a negative part, and fewer than three parts.
            foreach (var invalid in new[] { "1.x.3", "1.-2.3", "1.2" })
                Assert.Throws<ArgumentException>(() => handler.GetVersionFromConfigurationString(invalid));
        }

        [Fact]
        public void BuilderMakesEachConfiguredKindAndRefusesWhatIsUndefined() => Run(async () =>
        {
            var source = NewStorage(out var sourceFolder);
            var cacheFolder = NewFolder();
            await source.CreateObjectAsync("Tool 2021.2.1.exe", new MemoryStream(Encoding.UTF8.GetBytes("tool")), default);
            await source.CreateObjectAsync("Other 2021.1.0.exe", new MemoryStream(Encoding.UTF8.GetBytes("other")), default);
            var environment = new TestEnvironment();
            (string, string)[] Settings(params (string, string)[] more) => new[]
            {
                ("storages:0:name", "source"), ("storages:0:path", sourceFolder), ("storages:1:name", "cache"), ("storages:1:path", cacheFolder),
                ("Setup:0:name", "local"), ("Setup:0:type", "Local"), ("Setup:0:storage", "source")
            }.Concat(more).ToArray();
            var setups = new ConfigurationBasedSetupRepositoryCollection(Configuration(Settings(
                ("Setup:1:name", "reduced"), ("Setup:1:type", "Reduced"), ("Setup:1:sourceRepository", "local"), ("Setup:1:keys:0", "Tool;2021;32"),
                ("Setup:2:name", "redirected"), ("Setup:2:type", "Redirected"), ("Setup:2:sourceRepository", "local"),
                ("Setup:3:name", "cached"), ("Setup:3:type", "Cached"), ("Setup:3:sourceRepository", "local"), ("Setup:3:cacheStorage", "cache"),
                ("Setup:4:name", "listed"), ("Setup:4:type", "CachedKeysAndVersions"), ("Setup:4:sourceRepository", "local"), ("Setup:4:cacheDurationInMinutes", "5"))),
                _ => { }, environment, null, null);
            // The collection keeps the order of the configuration.
            Assert.Equal(new[] { "LocalSetupRepository", "ReducedSetupRepository", "RedirectedSetupRepository", "CachedSetupRepository", "CachedKeysAndVersionsSetupRepository" },
                setups.Select(repository => repository.GetType().Name));
            var tool = new SetupKey { Product = "Tool", Generation = "2021", Bit = 32 };
            var other = new SetupKey { Product = "Other", Generation = "2021", Bit = 32 };
            // Version 2.1.0 is the one the name "Tool 2021.2.1.exe" gives.
            var version = new SetupVersion { Patch = 2, Hotfix = 1 };

            Assert.Equal(new[] { tool }, await setups["reduced"].EnumerateKeys().ToList());
            // The source holds this key, but the reduced repository still refuses it because it is
            // not in the configured list.
            await Assert.ThrowsAsync<RepositoryNoSuchArtifactException>(() => setups["reduced"].GetContentAsync(other, new SetupVersion { Patch = 1 }));
            using (var browseData = await setups["reduced"].GetBrowseDataAsync())
                Assert.Equal(tool, Assert.Single(new SetupHandler(environment).GetBrowseData(browseData)).Key);

            using (var redirected = await setups["redirected"].GetContentAsync(tool, version))
            {
                // The redirected content points at the source's file rather than copying it.
                Assert.True(redirected.Uri.IsFile);
                Assert.Equal("tool", ReadText(redirected.OpenStream()));
            }

            using (var cached = await setups["cached"].GetContentAsync(tool, version))
                Assert.Equal("tool", ReadText(cached.OpenStream()));
            // A single fetch leaves two files in the cache storage.
            Assert.Equal(2, Directory.GetFiles(cacheFolder, "*", SearchOption.AllDirectories).Length);

            // Keys are held for the configured five minutes. A setup added meanwhile appears only
            // once the clock has moved that far.
            Assert.Equal(2, (await setups["listed"].EnumerateKeys().ToList()).Count);
            await source.CreateObjectAsync("Third 2021.1.0.exe", new MemoryStream(), default);
            Assert.Equal(2, (await setups["listed"].EnumerateKeys().ToList()).Count);
            ((HistoricalScheduler)environment.Scheduler).AdvanceBy(TimeSpan.FromMinutes(5));
            Assert.Equal(3, (await setups["listed"].EnumerateKeys().ToList()).Count);

            // Each case fails at construction: an unknown type, an undefined source repository, an
            // undefined storage, and an undefined browse storage.
            foreach (var wrong in new[]
            {
                Settings(("Setup:1:name", "x"), ("Setup:1:type", "Unknown")),
                Settings(("Setup:1:name", "x"), ("Setup:1:type", "Proxy"), ("Setup:1:sourceRepository", "missing"), ("Setup:1:proxyStorage", "cache")),
                Settings(("Setup:1:name", "x"), ("Setup:1:type", "Local"), ("Setup:1:storage", "missing")),
                Settings(("Setup:1:name", "x"), ("Setup:1:type", "Combined"), ("Setup:1:sourceRepositories:0", "local"), ("Setup:1:browseDataStorage", "missing"))
            })
                Assert.Throws<ConfigurationErrorsException>(() => new ConfigurationBasedSetupRepositoryCollection(Configuration(wrong), _ => { }, environment, null, null));
        });
    }
}
