/*
 * Buffers download records in memory and periodically writes them to a configured storage as one
 * text object. On start, if the configuration has a StatisticsService section, its storage value
 * selects the entry under storages whose name matches case-insensitively, and a StorageBuilder
 * adjusted by the injected callback builds it. A periodic action on the environment's scheduler
 * then flushes every 30 minutes, and stopping flushes once more. AddDownload only buffers while a
 * storage exists, so without that section calls are dropped. Each flush drains the concurrent
 * buffer, writes one separator-joined line per record and stores the result under a UTC timestamp
 * key.
 */
using System.Collections.Concurrent;
using System.Configuration;
using System.Globalization;
using System.IO.Abstractions;
using System.Reactive.Concurrency;
using Deployment.Common;
using Deployment.Storage;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Deployment.Statistics.Services;

public sealed class StatisticsService
    : IStatisticsService,
      // We have to use IHostedService here because AspNetCore configures Kestrel
      // via hosted service stuff
      IHostedService,
      IAsyncDisposable
{
    /// <summary>
    /// One download record, written out as a single line with its fields joined by Separator in
    /// declaration order.
    /// </summary>
    public readonly struct StatisticEntry(
        string artifactKind,
        string repository,
        string key,
        string version,
        string name,
        string dateTime)
    {
        public readonly string ArtifactKind = artifactKind;

        public readonly string Repository = repository;

        public readonly string Key = key;

        public readonly string Version = version;

        public readonly string Name = name;

        public readonly string DateTime = dateTime;

        public const char Separator = '|';

        /// <summary>
        /// For example, fields a, b, c, d, e and f produce a|b|c|d|e|f.
        /// </summary>
        public override string ToString() =>
            ArtifactKind + Separator + Repository + Separator +
            Key + Separator + Version + Separator +
            Name + Separator + DateTime;
    }

    private readonly IConfiguration _configuration;
    private readonly Action<StorageBuilder> _configureStorages;
    private readonly Deployment.Common.IEnvironment _environment;

    /// <summary>
    /// Set in StartAsync; it stays null when statistics are not configured or no storage name
    /// matched, which AddDownload and WriteToStorageAsync both check.
    /// </summary>
    private IStorage _storage = null!;

    /// <summary>
    /// Drained on every flush.
    /// </summary>
    private BlockingCollection<StatisticEntry> _buffer = [];

    // The logging action we scheduled
    private IDisposable _loggingAction = null!;

    /// <summary>
    /// The StatisticsService section's storage key names one entry of the storages list.
    /// </summary>
    private const string STATISTICS_SERVICE = "StatisticsService";
    private const string STATISTICS_SERVICE_STORAGE = "storage";
    private const string STORAGES = "storages";

    /// <summary>
    /// Only stores dependencies; no configuration is read until StartAsync.
    /// </summary>
    public StatisticsService(
        IConfiguration configuration,
        Action<StorageBuilder> configureStorages,
        Deployment.Common.IEnvironment environment)
    {
        _configuration = configuration;
        _configureStorages = configureStorages;
        _environment = environment;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        if (!_configuration.GetChildren().Any(
            x => x.Key.Equals(STATISTICS_SERVICE)))
        {
            // Statistics is not configured
            // which means nothing will ever call our methods.
            // So simply return.
            return;
        }

        // A section without a storage value throws here, so host startup fails.
        var storageName =
            _configuration.GetSection(STATISTICS_SERVICE)
            [STATISTICS_SERVICE_STORAGE] ??
            throw new ConfigurationErrorsException(
                "No storage for statistics service defined");

        // Passes default rather than the start token, so host cancellation does not interrupt
        // building.
        var storage =
            await BuildStoragesAsync(storageName, default);

        _storage = storage;

        // The async lambda runs fire-and-forget on each tick; draining with TryTake keeps each
        // entry in only one write even if writes overlap.
        _loggingAction = _environment.Scheduler.SchedulePeriodic(
            TimeSpan.FromMinutes(30d),
            async () => await WriteToStorageAsync());
    }

    public async Task StopAsync(CancellationToken cancellationToken)
    {
        // Final flush so entries buffered since the last tick are stored; it returns at once if no
        // storage was built.
        await WriteToStorageAsync();
    }

    private async Task<IStorage> BuildStoragesAsync(
        string storageName,
        CancellationToken cancellationToken)
    {
        // We need a collection of storages, because storages may
        // need other storages (f.e. CachingStorage)
        var storages =
            new Dictionary<string, IStorage>();

        // Entries are scanned in order and the first matching name wins; every entry before it
        // must still have a name.
        var storageConfigurations = _configuration
            .GetSection(STORAGES).GetChildren();

        // A storage configuration needs at least a name.
        foreach (var storageConfiguration in storageConfigurations)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var projectedStorageName = storageConfiguration["name"];
            if (string.IsNullOrEmpty(projectedStorageName))
            {
                throw new ConfigurationErrorsException(
                    $"{storageConfiguration.Path}: name is missing.");
            }

            if (projectedStorageName.Equals(
                    storageName,
                    StringComparison.InvariantCultureIgnoreCase))
            {
                var builder = new StorageBuilder(
                    configuration: storageConfiguration,
                    fileSystem: _environment.FileSystem,
#pragma warning disable IDE0305 // Collection-Initialisierung vereinfachen
                    storages: storages,
#pragma warning restore IDE0305 // Collection-Initialisierung vereinfachen
                    logger: _environment.Logger);

                // Configure storages as user desires
                _configureStorages(builder);

                return await builder.BuildAsync(cancellationToken);
            }
        }

        // No entry matched, so null is returned, leaving _storage null and the service inert
        // instead of failing.
        return null!;
    }

    public ValueTask DisposeAsync()
    {
        // The null-conditional covers a service that was never started, where _loggingAction is
        // still null.
        _buffer?.Dispose();
        _loggingAction?.Dispose();

        return ValueTask.CompletedTask;
    }

    public void AddDownload(
        string artifactKind,
        string repositoryName,
        string key,
        string version,
        string name)
    {
        // Before StartAsync sets a storage, downloads are discarded rather than buffered.
        if (_storage is not null)
        {
            // The sortable "s" format with colons replaced turns a time such as 13:05:09 into
            // 13_05_09.
            _buffer.Add(
                new StatisticEntry(
                    artifactKind,
                    repositoryName,
                    key,
                    version,
                    name,
                    DateTime.UtcNow
                        .ToString("s", CultureInfo.InvariantCulture)
                        .Replace(':', '_')));
        }
    }

    private async Task WriteToStorageAsync()
    {
        // Checking up front avoids creating a temporary stream when there is nothing to write.
        if (_buffer.Count == 0 || _storage is null)
        {
            // Nothing to do
            return;
        }

        // Take the buffered events; events added meanwhile stay for the next write
        var buffer = new List<StatisticEntry>();
        while (_buffer.TryTake(out var taken)) buffer.Add(taken);

        try
        {
            // Files may be large so use temporary stream
            await using var stream = new TemporaryStream(_environment.FileSystem, 1048576, true);

            using var streamWriter = new StreamWriter(stream);

            foreach (var entry in buffer)
            {
                // Write uses the entry's ToString, giving one line per record.
                streamWriter.Write(entry);
                await streamWriter.WriteLineAsync();
            }

            // Pushes the writer's buffered text into the stream before it is rewound and read.
            await streamWriter.FlushAsync();

            // The object key is the flush time in the same colon-free format as the entries.
            var dateTime = DateTime.UtcNow
                .ToString("s", CultureInfo.InvariantCulture)
                .Replace(':', '_');

            // Rewinds so the storage reads the written text from the start.
            stream.Position = 0;
            // CancellationToken.None keeps the upload from being tied to host shutdown.
            await _storage.CreateObjectAsync(
                dateTime,
                stream,
                CancellationToken.None);
        }
        catch { /* ignore all errors */ }
    }
}
