using System.Globalization;
using System.IO.Abstractions;
using System.IO.Compression;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using Deployment.Common;
using Deployment.Repository.Package;
using Deployment.Repository.Package.Source;
using Deployment.Repository.Setup;
using Deployment.Repository.Setup.Virtual;
using Deployment.Search.Package;
using Deployment.Search.Package.Internal;
using Deployment.Search.Package.SearchCriteria;
using Deployment.Statistics.Services;
using Deployment.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace DeploymentExample;

/// <summary>
/// Builds a setup repository (local, served through a proxy that counts downloads) and a package
/// repository on local storage under one folder, adds a setup and a package, searches and reads
/// them, and shows the download that the statistics service wrote.
/// </summary>
public static class Program
{
    /// <summary>
    /// One environment is shared by every service: the real file system, no logging, and the
    /// default scheduler.
    /// </summary>
    private sealed class Environment : IEnvironment
    {
        public IFileSystem FileSystem { get; } = new FileSystem();

        public ILogger Logger { get; } = NullLogger.Instance;

        public IScheduler Scheduler { get; } = System.Reactive.Concurrency.Scheduler.Default;
    }

    /// <summary>
    /// Without an argument each run uses a new temporary folder, and nothing here deletes it.
    /// </summary>
    public static async Task Main(string[] args) =>
        await RunAsync(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "DeploymentExample-" + Guid.NewGuid().ToString("N")), Console.Out);

    public static async Task RunAsync(string folder, TextWriter output)
    {
        var environment = new Environment();
        // The entries are linked by name: "local" reads storage "setups", "main" proxies "local"
        // into storage "proxy" and records downloads, and statistics go to storage "statistics".
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["storages:0:name"] = "setups", ["storages:0:path"] = Path.Combine(folder, "setups"),
            ["storages:1:name"] = "proxy", ["storages:1:path"] = Path.Combine(folder, "proxy"),
            ["storages:2:name"] = "statistics", ["storages:2:path"] = Path.Combine(folder, "statistics"),
            ["Setup:0:name"] = "local", ["Setup:0:type"] = "Local", ["Setup:0:storage"] = "setups",
            ["Setup:1:name"] = "main", ["Setup:1:type"] = "Proxy", ["Setup:1:sourceRepository"] = "local",
            ["Setup:1:proxyStorage"] = "proxy", ["Setup:1:updateIntervalInMinutes"] = "60", ["Setup:1:createStatistics"] = "true",
            ["StatisticsService:storage"] = "statistics"
        }).Build();
        output.WriteLine($"Repositories in {folder}");

        // This path must equal storages:0:path so that the "local" repository sees the setup
        // written here.
        var setupStorage = new FileSystemStorage(environment.FileSystem, Path.Combine(folder, "setups"));
        await setupStorage.CreateObjectAsync("Example Tool 2024.setup.zip", Zip(
            ("manifest.json", """{"OemSetupId":{"MainSetupFile":"Setup.exe","SetupInformation":{"Product":"Example Tool","Generation":"2024","Bit":64,"Version":{"Patch":1,"Hotfix":0,"Build":7}}}}"""),
            ("Setup.exe", "setup program"),
            ("LicenseAgreement_en.txt", "Use at your own risk."),
            ("LicenseAgreement_de.txt", "Benutzung auf eigene Gefahr.")), default);
        // The packages folder is not in the configuration; this package repository is built
        // directly below.
        var packageStorage = new FileSystemStorage(environment.FileSystem, Path.Combine(folder, "packages"));
        await packageStorage.CreateObjectAsync("Example Library.package", Zip(
            ("package.manifest", """<Package><Id2>ExampleLibrary</Id2><Version>1.2.0</Version><Name>Example Library</Name><Vendor>Example</Vendor><ReadMe>ReadMe_en.txt</ReadMe><ReadMe culture="de">ReadMe_de.txt</ReadMe><Components><Component name="Main"><PlugIn path="PlugIns/Example.plugin.dll"/></Component></Components></Package>"""),
            ("ReadMe_en.txt", "A library for the example."),
            ("ReadMe_de.txt", "Eine Bibliothek für das Beispiel."),
            ("Tags", "library\nexample"),
            ("PlugIns/Example.plugin.dll", File.ReadAllBytes(typeof(Program).Assembly.Location))), default);

        var statistics = new StatisticsService(configuration, _ => { }, environment);
        await statistics.StartAsync(default);
        var updates = new SetupUpdateService(TimeSpan.FromMinutes(1), environment.Scheduler);
        var setups = new ConfigurationBasedSetupRepositoryCollection(configuration, _ => { }, environment, updates, statistics);
        var proxy = (ProxySetupRepository)setups["main"];
        // The subscription is made before the update service starts, so the first update cannot be
        // missed.
        var updated = proxy.WhenUpdated.FirstAsync().ToTask();
        await updates.StartAsync(default);
        // setups.First() is the first configured repository, "local".
        output.WriteLine($"Proxy '{proxy.Name}' updated from '{setups.First().Name}': {(await updated).AddedArtifacts.Count} setup(s) added");

        foreach (var id in await proxy.EnumerateKeys().SelectMany(proxy.EnumerateVersions).ToList())
        {
            output.WriteLine($"Setup {id.Key}, version {id.Version}");
            using (var metadata = await proxy.GetMetadataAsync(id.Key, id.Version))
            using (var licence = new SetupHandler(environment).GetLicenseAgreement(metadata))
                foreach (var culture in licence.Cultures)
                    output.WriteLine($"  licence ({culture.Name}): {Read(licence.GetStream(culture))}");
            // The download goes through the proxy, which has createStatistics set, so it is
            // recorded.
            using (var content = await proxy.GetContentAsync(id.Key, id.Version))
                output.WriteLine($"  downloaded {content.OpenStream().Length} bytes");
        }

        var packages = new PackageRepositoryCollection { new LocalPackageRepository("packages", true, packageStorage, environment) };
        var crawler = new LocalPackageSearchCrawler(packages, Options.Create(new LocalSearchCrawlerOptions()), new PackageSearchDbContextProvider(), environment);
        // The crawl must finish before searching, because the search service reads from this
        // crawler.
        await crawler.CrawlAsync(default);
        foreach (var found in new LocalPackageSearchService("packages", crawler).Search(new PackageSearchCriteria { Text = "example" }))
        {
            output.WriteLine($"Package {found.Payload.PackageManifest.Name} {found.Version} ({found.Key}), tags: {string.Join(", ", found.Payload.Tags)}, " +
                $"plug-ins: {string.Join(", ", found.Payload.PlugInBundle.PlugIns.Select(plugIn => $"{plugIn.Name} {plugIn.Version}"))}");
            using var download = await packages["packages"].GetContentAsync(found.Key, found.Version);
            using var readMe = packages["packages"].PackageHandler.GetReadMe(download);
            output.WriteLine($"  read-me (de): {Read(readMe.GetStream(CultureInfo.GetCultureInfo("de-DE")))}");
        }

        await updates.StopAsync(default);
        await statistics.StopAsync(default);
        await setups.DisposeAsync();
        // The statistics folder is read only after the services are stopped and the repositories
        // are disposed.
        foreach (var file in Directory.GetFiles(Path.Combine(folder, "statistics")))
            output.WriteLine($"Statistics {Path.GetFileName(file)}: {File.ReadAllText(file).Trim()}");
    }

    private static string Read(Stream stream)
    {
        // Disposing the reader also closes the stream it was given.
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    public static Stream Zip(params (string Name, object Content)[] entries)
    {
        var stream = new MemoryStream();
        // leaveOpen is true so the MemoryStream survives disposing the archive, which writes the
        // archive's directory at that point.
        using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            foreach (var (name, content) in entries)
                using (var entry = archive.CreateEntry(name).Open())
                {
                    // Content must be a byte array or a string; a string is stored as UTF-8, and
                    // any other type throws.
                    var bytes = content as byte[] ?? Encoding.UTF8.GetBytes((string)content);
                    entry.Write(bytes, 0, bytes.Length);
                }
        // The stream is rewound so the caller reads the archive from its start.
        stream.Position = 0;
        return stream;
    }
}
