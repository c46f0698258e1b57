/*
 * Combines several source repositories into one: key and version streams are concatenated across
 * the sources with duplicates removed, and metadata and content requests try each source in turn
 * until one has the artifact. Browse data is cached in a separate storage. When the merged object
 * is missing or the in-memory timeout has passed, each source's browse data is fetched, stored per
 * source and merged by artifact key. The merged list is then stored and served from that storage.
 * Sources keep the order they were given, so earlier sources win lookups and merge duplicates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO.Abstractions;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Deployment.Common;
using Deployment.Repository.Internal;
using Deployment.Storage;
using Newtonsoft.Json;

namespace Deployment.Repository.Virtual
{
    /// <summary>
    ///   <para>Represents a base class for combined repositories delegating the requests to multiple repositories.</para>
    /// </summary>
    public abstract class CombinedRepositoryBase<TKey, TVersion> : RepositoryBase<TKey, TVersion>
    {
        /// <summary>
        /// Sources in lookup priority order, fixed at construction.
        /// </summary>
        private readonly IRepository<TKey, TVersion>[] _sourceRepositories;
        /// <summary>
        /// Receives the merged "__BrowseData" object and one copy per source.
        /// </summary>
        private readonly IStorage _browseDataStorage;
        /// <summary>
        /// Handed to the serializer when browse data is written; may be null.
        /// </summary>
        private readonly JsonConverter[] _jsonConverters;
        /// <summary>
        /// Moment after which stored browse data is rebuilt. It starts at default(DateTimeOffset),
        /// earlier than any scheduler time, and lives only in memory, so each new instance rebuilds
        /// on its first browse request.
        /// </summary>
        private DateTimeOffset _invalidationTimeout;

        #region Constructor
        /// <summary>
        /// Name and source list are required; the list is copied into a new array, so later changes
        /// to the passed sequence do not reach this instance.
        /// </summary>
        protected CombinedRepositoryBase(string name, bool isPublic, IEnumerable<IRepository<TKey, TVersion>> sourceRepositories, IEnvironment environment, IStorage browseDataStorage = null, JsonConverter[] jsonConverters = null) : base(environment, false)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            IsPublic = isPublic;
            _sourceRepositories = (sourceRepositories == null) ? throw new ArgumentNullException(nameof(sourceRepositories)) : sourceRepositories.ToArray();
            _browseDataStorage = browseDataStorage;
            _jsonConverters = jsonConverters;
        }

        protected CombinedRepositoryBase(CombinedRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment, JsonConverter[] jsonConverters = null) : base(environment, true)
        {
            // Checks run in this order and the first missing piece is reported.
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));
            else if (configuration.Name == null)
                throw new ConfigurationErrorsException("Name is missing.");
            else if (configuration.SourceRepositories == null)
                throw new ConfigurationErrorsException("SourceRepositories are missing.");
            else if (configuration.Repositories == null)
                throw new ConfigurationErrorsException("Repository '" + configuration.SourceRepositories[0] + "' is undefined.");

            // Each configured name is resolved through configuration.Repositories. For ["a", "b"]
            // with only "a" defined, construction fails with "Repository 'b' is undefined."
            var list = new List<IRepository<TKey, TVersion>>();
            foreach (var sourceRepository in configuration.SourceRepositories ?? Array.Empty<string>())
            {
                configuration.Repositories.TryGetValue(sourceRepository, out var sourceRepositoryInstance);
                if (sourceRepositoryInstance == null)
                    throw new ConfigurationErrorsException("Repository '" + sourceRepository + "' is undefined.");

                list.Add(sourceRepositoryInstance);
            }

            Name = configuration.Name;
            IsPublic = configuration.IsPublic;
            _sourceRepositories = list.ToArray();
            // The second item of the configured storage tuple becomes the browse-data storage.
            _browseDataStorage = configuration.BrowseDataStorage.Item2;
            _jsonConverters = jsonConverters;
        }
        #endregion

        #region Repository meta data
        public override string Name { get; }

        public override bool IsPublic { get; }
        #endregion

        #region IRepository
        #region Query
        /// <summary>
        /// Concat subscribes to the sources one after another, so a later source's keys arrive only
        /// after the earlier stream completes; Distinct uses default equality for TKey.
        /// </summary>
        public override IObservable<TKey> EnumerateKeys()
        {
            return _sourceRepositories.Select(source => source.EnumerateKeys()).Concat().Distinct();
        }

        /// <summary>
        /// Ids count as equal through the handler-based comparer; Distinct keeps the first
        /// occurrence, so an id reported by several sources appears once.
        /// </summary>
        public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key)
        {
            var equalityComparer = new ArtifactIdEqualityComparer<TKey, TVersion>(ArtifactHandler);
            return _sourceRepositories.Select(source => source.EnumerateVersions(key)).Concat().Distinct(equalityComparer);
        }

        public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string? etag = null, IProgress<RepositoryProgressInfo>? progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
        {
            // The caller's etag, progress and token are forwarded, but sources are always asked
            // with redirection disabled, whatever the caller passes.
            return DownloadAsync(source => source.GetMetadataAsync(key, version, etag, progress, cancellationToken, false), new AsyncContext(progress, cancellationToken));
        }

        public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string? etag = null, IProgress<RepositoryProgressInfo>? progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
        {
            return DownloadAsync(source => source.GetContentAsync(key, version, etag, progress, cancellationToken, false), new AsyncContext(progress, cancellationToken));
        }

        /// <summary>
        /// Rebuild is needed when the merged object is absent from storage or the timeout has
        /// passed.
        /// </summary>
        private async Task<bool> BrowseDataHasToBeUpdated(CancellationToken cancellationToken)
        {
            if (!await _browseDataStorage.ExistsObjectAsync("__BrowseData", cancellationToken))
                return true;

            if (Environment.Scheduler.Now > _invalidationTimeout)
                return true;

            return false;
        }

        public override async Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string? etag = null, IProgress<RepositoryProgressInfo>? progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
        {
            try
            {
                // Only on this path is the caller's etag compared, allowing a null not-modified
                // result.
                if (!await BrowseDataHasToBeUpdated(cancellationToken))
                    return await DownloadBrowseDataAsync(etag, progress, cancellationToken, allowRedirection);

                List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> globalBrowseDataList = null;

                foreach (var source in _sourceRepositories)
                {
                    var path = StorageUtils.CombineStorageKey("BrowseData", source.Name);
                    // A null etag makes each source deliver its full data, which the merge needs.
                    using (var browseDataDownload = await source.GetBrowseDataAsync(null, progress, cancellationToken, allowRedirection))
                    {
                        var localBrowseDataList = this.ExtractBrowseData(browseDataDownload);
                        await SaveBrowseData(path, localBrowseDataList, cancellationToken, browseDataDownload.ETag);

                        globalBrowseDataList = UpdateGlobalBrowseData(globalBrowseDataList, localBrowseDataList);
                    }
                }
                await SaveBrowseData(null, globalBrowseDataList, cancellationToken, null);

                // The timeout is moved only after every source was read and both saves finished;
                // if any step throws, it stays expired and the next call retries the rebuild.
                _invalidationTimeout = Environment.Scheduler.Now.AddHours(6);
                // A null etag here means a caller always receives content right after a rebuild.
                return await DownloadBrowseDataAsync(null, progress, cancellationToken, allowRedirection);
            }
            catch (Exception ex)
            {
                // Any failure during the refresh, cancellation included, comes out as a
                // repository exception that keeps the original exception, as the sources do.
                throw RepositoryException.Wrap(ex);
            }
        }

        /// <summary>
        /// Merges one source's groups into the running result. Example: global holds A with
        /// versions 1 and 2, local holds A with 2 and 3 plus B with 1; the result has A with 1, 2,
        /// 3 and a new group B with 1.
        /// </summary>
        private List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> UpdateGlobalBrowseData(List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> globalBrowseData, List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> localBrowseData)
        {
            // The first source's list becomes the result unchanged.
            if (globalBrowseData == null)
                return localBrowseData;

            var equalityComparer = new KeyEqualityComparer<TKey, TVersion>(ArtifactHandler);
            // Groups are matched by key through the handler's key comparer rather than default
            // equality.
            var updatedGlobalBrowseData = globalBrowseData.ToDictionary(i => i.Key, equalityComparer);

            foreach (var item in localBrowseData)
            {
                // A local group with an empty collection adds nothing, not even an empty group.
                foreach (var localBrowseDataArtifact in item.Collection)
                {
                    if (!updatedGlobalBrowseData.TryGetValue(item.Key, out var globalDataArtifact))
                    {
                        globalDataArtifact = new ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>()
                        {
                            Key = item.Key,
                            Collection = new List<ArtifactBrowseData<TKey, TVersion>>()
                        };
                        updatedGlobalBrowseData.Add(globalDataArtifact.Key, globalDataArtifact);
                    }

                    // An artifact whose key and version both compare equal to one already present
                    // is skipped, so the earlier source's entry is kept.
                    if (!globalDataArtifact.Collection.Any(p => ArtifactHandler.KeyComparer.Compare(p.Key, localBrowseDataArtifact.Key) == 0 && ArtifactHandler.VersionComparer.Compare(p.Version, localBrowseDataArtifact.Version) == 0))
                    {
                        globalDataArtifact.Collection.Add(localBrowseDataArtifact);
                    }
                }
            }
            return updatedGlobalBrowseData.Values.ToList();
        }

        private async Task SaveBrowseData(string? path, List<ArtifactBrowseDataCollectionWithSameKey<TKey, TVersion, ArtifactBrowseData<TKey, TVersion>>> localBrowseDataList, CancellationToken cancellationToken, string? etag)
        {
            // The stream is disposed once the storage call completes.
            using (var stream = ArtifactBrowseDataHelper.Serialize(localBrowseDataList, _jsonConverters))
            {
                await _browseDataStorage.CreateObjectAsync(StorageUtils.CombineStorageKey(path, "__BrowseData"), stream, cancellationToken);
            }
        }

        /// <summary>
        /// Serves the stored merged object, returning null when the caller's etag equals the stored
        /// one.
        /// </summary>
        private async Task<RepositoryBrowseDataDownload> DownloadBrowseDataAsync(string? etag = null, IProgress<RepositoryProgressInfo>? progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false)
        {
            var ci = new ConstructionInfo<RepositoryBrowseDataDownload>()
            {
                DownloadFromStreamCtor = RepositoryBrowseDataDownload.CreateFromStreamAsync,
                DownloadFromUriCtor = RepositoryBrowseDataDownload.CreateFromUri,
                AllowRedirection = allowRedirection
            };
            var ctx = new AsyncContext(progress, cancellationToken);

            try
            {
                var remoteETag = (await _browseDataStorage.GetObjectMetadataAsync("__BrowseData", cancellationToken)).ETag;

                if (etag != null && etag == remoteETag)
                    return null;

                // The construction info lets the helper build the result either from a stream or
                // from a URI, honouring the caller's redirection flag.
                return await this.GetDownloadFromStreamOrUriAsync("__BrowseData", remoteETag, ci, ctx, _browseDataStorage);
            }
            catch (Exception ex)
            {
                throw RepositoryException.Wrap(ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Tries sources in order and returns the first success. Only a missing-artifact error
        /// moves on to the next source; any other exception propagates at once.
        /// </summary>
        private async Task<TDownload> DownloadAsync<TDownload>(Func<IRepository<TKey, TVersion>, Task<TDownload>> downloadFunc, AsyncContext ctx)
        {
            RepositoryException exception = null;

            foreach (var source in _sourceRepositories)
            {
                // Cancellation is checked before each source, so a cancelled request stops between
                // attempts.
                ctx.CancellationToken.ThrowIfCancellationRequested();

                try
                {
                    return await downloadFunc.Invoke(source);
                }
                catch (RepositoryNoSuchArtifactException ex)
                {
                    exception = ex;
                }
            }

            // When every source misses, the last miss is thrown; with no sources, a new one is
            // created.
            throw exception ?? new RepositoryNoSuchArtifactException("Concat with empty sources collection.");
        }

        public override IEnumerable<IStorage> GetAssociatedStorages()
        {
            // Reports no storages, the browse-data storage included.
            yield break;
        }

        public override IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories()
        {
            // Returns the sources in their configured order.
            return _sourceRepositories;
        }

        /// <summary>
        /// No initialization of its own is required.
        /// </summary>
        protected override bool IsInitializedSelf => true;
    }
}
