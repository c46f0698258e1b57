/*
 * Serves artifacts from a proxy storage that mirrors a source repository, and translates keys and
 * versions into storage paths through ProxyRepositoryMapping. Either constructor resolves the
 * source repository and proxy storage and then calls Initialize, which builds the comparers and
 * the mapping. When the update interval is positive, Initialize also creates a
 * ProxyRepositoryUpdater, registers it with the scheduler, and marks the repository initialized
 * once an update completes. Metadata and content reads find the artifact's prefix, compare the
 * caller's entity tag with the stored "etag" object, and return null on a match or a stream or URI
 * download otherwise. Content downloads can also record a statistics entry, with display names
 * cached per key and version.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Deployment.Common;
using Deployment.Repository.Internal;
using Deployment.Statistics.Services;
using Deployment.Storage;
using Deployment.UpdateScheduler.Services.UpdateScheduler;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Deployment.Repository.Virtual;

/// <summary>
/// Subclasses supply the two browse-data extractors, which are handed to the updater and also used
/// for statistics names.
/// </summary>
public abstract class ProxyRepositoryBase<TKey, TVersion, TArtifactBrowseData> : RepositoryBase<TKey, TVersion>
  where TArtifactBrowseData : ArtifactBrowseData<TKey, TVersion>
{
  public const string TRIGGER_FILE = "__CacheTrigger";

  private readonly IRepository<TKey, TVersion> _sourceRepository;
  private readonly IStorage _proxyStorage;
  /// <summary>
  /// Set by DisposeAsync and read through the lambda passed to the updater, so the updater can see
  /// disposal while it runs.
  /// </summary>
  private          bool    _disposed;

  private KeyEqualityComparer<TKey, TVersion>          _keyEqualityComparer;
  private ArtifactIdEqualityComparer<TKey, TVersion>   _artifactIdEqualityComparer;
  private ProxyRepositoryMapping<TKey, TVersion>       _mapping;
  /// <summary>
  /// Stays null when the update interval is not positive, and WhenUpdated then stays null too.
  /// </summary>
  private ProxyRepositoryUpdater<TKey, TVersion, TArtifactBrowseData> _updater;
  /// <summary>
  /// Set to true inside the WhenUpdated subscription after an update completes, and reported
  /// through IsInitializedSelf.
  /// </summary>
  private bool                                         _isInitializedSelf;
  
  private readonly IStatisticsService _statisticsService;
  /// <summary>
  /// Maps the concatenated key and version text to a display name; it is created together with
  /// _statisticsService only when CreateStatistics is set.
  /// </summary>
  private readonly ConcurrentDictionary<string, string> _statisticCache;

  private readonly string _artifactKind;

  protected abstract TArtifactBrowseData ExtractBrowseDataFromRepo(TKey key, TVersion version, RepositoryMetadataDownload download);

  protected abstract TArtifactBrowseData ExtractBrowseDataFromStorage(TKey key, TVersion version, StorageObjectContent objectContent);

  /// <summary>
  /// This path passes false to the base and never assigns _statisticsService, so downloads through
  /// an instance built this way record no statistics.
  /// </summary>
  protected ProxyRepositoryBase(string name, bool isPublic,
    IRepository<TKey, TVersion> sourceRepository,
    IStorage proxyStorage,
    TimeSpan updateInterval,
    IEnvironment environment, IUpdateScheduler updateScheduler, string artifactKind,
    bool findKeyTakeAll = false, JsonConverter[] jsonConverters = null)
    : base(environment, false)
  {
    Name = name ?? throw new ArgumentNullException(nameof(name));
    IsPublic = isPublic;

    _sourceRepository = sourceRepository ?? throw new ArgumentNullException(nameof(sourceRepository));
    _proxyStorage = proxyStorage ?? throw new ArgumentNullException(nameof(proxyStorage));
    _artifactKind = artifactKind;

    Initialize(updateInterval, findKeyTakeAll, jsonConverters, updateScheduler, artifactKind);
  }

  /// <summary>
  /// Validation runs in order: source repository, proxy storage, interval, then name; the first
  /// missing piece throws ConfigurationErrorsException.
  /// </summary>
  protected ProxyRepositoryBase(
    ProxyRepositoryConfiguration<TKey, TVersion> configuration,
    IEnvironment environment, IUpdateScheduler updateScheduler, IStatisticsService statisticsService,
    string artifactKind,  bool findKeyTakeAll = false, JsonConverter[] jsonConverters = null)
    : base(environment, true)
  {
    if (configuration is null) throw new ArgumentNullException(nameof(configuration));

    if (configuration.SourceRepository is null) throw new ConfigurationErrorsException("SourceRepository is missing.");
    if (configuration.Repositories is null) throw new ConfigurationErrorsException($"Repository '{configuration.SourceRepository}' is undefined.");
    // TryGetValue leaves the out field null when the name is not registered, which the next check
    // turns into an "undefined" error.
    configuration.Repositories.TryGetValue(configuration.SourceRepository, out _sourceRepository);
    if (_sourceRepository is null) throw new ConfigurationErrorsException($"Repository '{configuration.SourceRepository}' is undefined.");

    if (configuration.ProxyStorage is null) throw new ConfigurationErrorsException("ProxyStorage is missing.");
    if (configuration.Storages is null) throw new ConfigurationErrorsException($"Storage '{configuration.ProxyStorage}' is undefined.");
    configuration.Storages.TryGetValue(configuration.ProxyStorage, out _proxyStorage);
    if (_proxyStorage is null) throw new ConfigurationErrorsException($"Storage '{configuration.ProxyStorage}' is undefined.");

    // Zero is accepted but leads to no updater (see Initialize); only negative values are
    // rejected.
    if (configuration.UpdateIntervalInMinutes < 0) throw new ConfigurationErrorsException("Update interval is invalid.");
    
    if (configuration.CreateStatistics)
    {
      // The injected service may itself be null, and DoGetContentAsync then skips statistics.
      _statisticsService = statisticsService;
      _statisticCache = new ConcurrentDictionary<string, string>();
    }

    Name = configuration.Name ?? throw new ConfigurationErrorsException("Name is missing.");
    IsPublic = configuration.IsPublic;

    _artifactKind = artifactKind;

    Initialize(TimeSpan.FromMinutes(configuration.UpdateIntervalInMinutes),
      findKeyTakeAll, jsonConverters, updateScheduler, artifactKind);
  }

  private void Initialize(TimeSpan updateInterval, bool findKeyTakeAll, JsonConverter[] jsonConverters,
    IUpdateScheduler updateScheduler, string artifactKind)
  {
    // The comparers and the mapping all depend on ArtifactHandler from the base class.
    _keyEqualityComparer = new KeyEqualityComparer<TKey, TVersion>(ArtifactHandler);
    _artifactIdEqualityComparer = new ArtifactIdEqualityComparer<TKey, TVersion>(ArtifactHandler);
    _mapping = new ProxyRepositoryMapping<TKey, TVersion>(_proxyStorage, ArtifactHandler, findKeyTakeAll);

    // Example: UpdateIntervalInMinutes 0 gives TimeSpan.Zero with 0 ticks, so no updater is
    // created, only a warning is logged, and IsInitializedSelf never becomes true.
    if (updateInterval.Ticks > 0)
    {
      _updater = new ProxyRepositoryUpdater<TKey, TVersion, TArtifactBrowseData>(
        _sourceRepository, _proxyStorage, _mapping,
        _artifactIdEqualityComparer, _keyEqualityComparer, 
        ExtractBrowseDataFromRepo, ExtractBrowseDataFromStorage, () => _disposed, jsonConverters);
      WhenUpdated = _updater.WhenUpdated;
      WhenUpdated.Subscribe(updateResult =>
      {
        LogInfo($"update {updateResult.Sequence} completed.");
        LogExceptions(updateResult.Exceptions);
        LogArtifactCount(updateResult.AddedArtifacts, string.Empty, "added");
        LogArtifactCount(updateResult.ChangedArtifacts, string.Empty, "changed");
        LogArtifactCount(updateResult.DeletedArtifacts, string.Empty, "deleted");
        LogArtifactCount(updateResult.UnchangedArtifacts, "not ", "changed");
        _isInitializedSelf = true;
      });
      // This local is captured by the scheduled callback and shared across runs. Example: the
      // first successful TryUpdate receives -1 and logs "update -1 started", and sequence then
      // becomes 0; skipped runs leave it unchanged.
      var sequence = -1L;
      // With no scheduler the updater exists but nothing here triggers it.
      updateScheduler?.RegisterUpdater(artifactKind, updateInterval, async stoppingToken =>
      {
        if (await _updater.TryUpdate(sequence, stoppingToken))
          LogInfo($"update {sequence++} started...");
        else
          LogInfo($"update {sequence} skipped (another update is still running).");
      });
    }
    else Environment.Logger.LogWarning($"{GetType().Name} will not start because the update interval has not been specified.");
  }

  public override async ValueTask DisposeAsync()
  {
    // The flag is set before base disposal so a running update can observe it.
    _disposed = true;
    await base.DisposeAsync();
  }

  public IObservable<ProxyRepositoryUpdateResult<TKey, TVersion>> WhenUpdated { get; private set; }

  public override string Name { get; }
  public override bool IsPublic { get; }

  /// <summary>
  /// Every storage object is decoded from its first path segment, and objects whose segment does
  /// not parse are dropped. Because one key has several objects (etag, metadata, content per
  /// version), Distinct with the key comparer collapses the repeats.
  /// </summary>
  public override IObservable<TKey> EnumerateKeys()
  {
    return _proxyStorage.EnumerateObjects()
      .Select(storageKey => new { HasKey = _mapping.TryGetKey(storageKey, out var key), Key = key })
      .Where(t => t.HasKey)
      .Select(t => t.Key)
      .Distinct(_keyEqualityComparer);
  }

  /// <summary>
  /// FindPrefix yields one prefix or, with findKeyTakeAll, every matching one, possibly repeated.
  /// Distinct by artifact id removes the duplicates this produces.
  /// </summary>
  public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key)
  {
    if (key is null) throw new ArgumentNullException(nameof(key));

    return _mapping.FindPrefix(key)
      .SelectMany(prefix => _proxyStorage.EnumerateObjects(prefix))
      .Select(storageKey => _mapping.GetArtifactId(storageKey))
      .Where(artifactId => artifactId is not null)
      .Distinct(_artifactIdEqualityComparer);
  }

  public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version,
    string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
  {
    // The checks run in this non-async method, so bad arguments throw directly to the caller
    // instead of inside the returned task.
    if (key is null) throw new ArgumentNullException(nameof(key));
    if (version is null) throw new ArgumentNullException(nameof(version));

    return DoGetMetadataAsync(key, version, etag, progress, allowRedirection, cancellationToken);
  }

  private async Task<RepositoryMetadataDownload> DoGetMetadataAsync(TKey key, TVersion version,
    string etag, IProgress<RepositoryProgressInfo> progress, bool allowRedirection, CancellationToken cancellationToken)
  {
    // A null path, meaning the artifact was not found, is turned into
    // RepositoryNoSuchArtifactException by GetDownloadAsync.
    var storagePath = await _mapping.FindMetadataPathAsync(key, version);
    var constructionInfo = new ConstructionInfo<RepositoryMetadataDownload>
    {
      DownloadFromStreamCtor = RepositoryMetadataDownload.CreateFromStreamAsync,
      DownloadFromUriCtor = RepositoryMetadataDownload.CreateFromUri,
      AllowRedirection = allowRedirection
    };
    var ctx = new AsyncContext(progress, cancellationToken);

    return await GetDownloadAsync(key, version, etag, storagePath, constructionInfo, ctx);
  }

  public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version,
    string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
  {
    if (key is null) throw new ArgumentNullException(nameof(key));
    if (version is null) throw new ArgumentNullException(nameof(version));

    return DoGetContentAsync(key, version, etag, progress, allowRedirection, cancellationToken);
  }

  /// <summary>
  /// Browse data lives in the fixed object "__BrowseData", and its entity tag comes from storage
  /// metadata rather than from a stored etag object; a match returns null.
  /// </summary>
  public override async Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null,
    IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
  {
    var constructionInfo = new ConstructionInfo<RepositoryBrowseDataDownload>
    {
      DownloadFromStreamCtor = RepositoryBrowseDataDownload.CreateFromStreamAsync,
      DownloadFromUriCtor = RepositoryBrowseDataDownload.CreateFromUri,
      AllowRedirection = allowRedirection
    };

    var ctx = new AsyncContext(progress, cancellationToken);

    try
    {
      var objectMetadata =
        await _proxyStorage.GetObjectMetadataAsync("__BrowseData", cancellationToken);
      if (etag is not null && etag == objectMetadata.ETag)
      {
        return null;
      }

      return await GetDownloadFromStreamOrUriAsync("__BrowseData", objectMetadata.ETag, constructionInfo, ctx, _proxyStorage);
    }
    catch (Exception exception)
    {
      throw RepositoryException.Wrap(exception);
    }
  }

  private async Task<RepositoryContentDownload> DoGetContentAsync(TKey key, TVersion version,
    string etag, IProgress<RepositoryProgressInfo> progress, bool allowRedirection, CancellationToken cancellationToken)
  {
    var storagePath = await _mapping.FindContentPathAsync(key, version);
    var constructionInfo = new ConstructionInfo<RepositoryContentDownload>
    {
      DownloadFromStreamCtor = RepositoryContentDownload.CreateFromStreamAsync,
      DownloadFromUriCtor = RepositoryContentDownload.CreateFromUri,
      AllowRedirection = allowRedirection
    };

    var ctx = new AsyncContext(progress, cancellationToken);
    var result = await GetDownloadAsync(key, version, etag, storagePath, constructionInfo, ctx);
    
    // A null result means the caller's entity tag matched and nothing was downloaded, so no
    // download is counted.
    if (result is not null && _statisticsService is not null)
    {
      try
      {
        var dictKey = key + version.ToString();
        if (!_statisticCache.TryGetValue(dictKey, out var name))
        {
          // The content result was not null, so the same etag did not match; the metadata call
          // therefore normally returns a download, which is disposed after its name is read.
          using var metadata = await GetMetadataAsync(key, version, etag, null, cancellationToken, false);
          
          // If the browse data has no neutral name, the trimmed key-plus-version text is used.
          name = (ExtractBrowseDataFromRepo(key, version, metadata).Name?.Neutral
                   ??
                   (key + version.ToString()).Trim());
          // Concurrent callers may both compute the name; TryAdd keeps the first entry and ignores
          // the second.
          _statisticCache.TryAdd(dictKey, name);
        }

        _statisticsService.AddDownload(_artifactKind, Name, key.ToString(), version.ToString(), name ?? "");
      }
      catch (Exception _)
      {
        Environment.Logger.LogError("Failed to add download to statistic");
      }
    }

    return result;
  }

  private async Task<TDownload> GetDownloadAsync<TDownload>(TKey key, TVersion version,
    string etag, string downloadPath, ConstructionInfo<TDownload> constructionInfo, AsyncContext ctx)
    where TDownload : RepositoryDownloadBase
  {
    try
    {
      // The entity tag is read from the stored "etag" object and not from storage metadata. When
      // no prefix is found, there is no such artifact.
      var eTagPath = await _mapping.FindGetETagPathAsync(key, version);
      // This exception is caught below and passed through RepositoryException.Wrap like any other
      // failure.
      if (eTagPath is null || downloadPath is null) throw new RepositoryNoSuchArtifactException($"{Name}: {key} {version} not found.");
      var actualETag = await GetStringOrThrowAsync(_proxyStorage, eTagPath, ctx.CancellationToken);

      // Null tells the caller that its copy is current.
      if (etag is not null && etag == actualETag)
      {
        return null;
      }

      return await GetDownloadFromStreamOrUriAsync(downloadPath, actualETag, constructionInfo, ctx, _proxyStorage);
    }
    catch (Exception exception)
    {
      throw RepositoryException.Wrap(exception);
    }
  }

  public override IEnumerable<IStorage> GetAssociatedStorages()
  {
    yield return _proxyStorage;
  }

  public override IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories()
  {
    yield return _sourceRepository;
  }

  protected override bool IsInitializedSelf => _isInitializedSelf;

  /// <summary>
  /// Reads the whole stored object as text, disposing the reader and the object content afterwards.
  /// </summary>
  internal static async Task<string> GetStringOrThrowAsync(IStorage storage, string path, CancellationToken cancellationToken)
  {
    if (storage is null) throw new ArgumentNullException(nameof(storage));

    using var soc = await storage.GetObjectContentAsync(path, cancellationToken: cancellationToken);
    using var reader = new StreamReader(soc.Stream);
    return await reader.ReadToEndAsync();
  }

  private void LogInfo(string message)
  {
    Environment.Logger.LogInformation($"{GetType().Name}({Name}): {message}");
  }

  private void LogErrorMessage(string message)
  {
    Environment.Logger.LogError($"{GetType().Name}({Name}): {message}");
  }

  /// <summary>
  /// Empty sequences log nothing. Example: 3 unchanged artifacts log "3 artifacts have not been
  /// changed."; Count enumerates the sequence a second time.
  /// </summary>
  private void LogArtifactCount(IEnumerable<ArtifactId<TKey, TVersion>> artifacts, string not, string what)
  {
    if (artifacts.Any())
      LogInfo($"    {artifacts.Count()} artifacts have {not}been {what}.");
  }

  private void LogExceptions(IEnumerable<Exception> exceptions)
  {
    foreach (var exception in exceptions)
      LogErrorMessage(exception.Message);
  }
}
