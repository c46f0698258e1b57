using System.Configuration;
using Deployment.Common;
using Deployment.Storage;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Base of the virtual repositories that pass requests on to one source repository, named by
/// their configuration, changing only what their kind is about.
/// </summary>
public abstract class DelegatingRepositoryBase<TKey, TVersion> : RepositoryBase<TKey, TVersion>
{
    protected DelegatingRepositoryBase(RepositoryConfigurationBase<TKey, TVersion> configuration, string sourceRepository, IEnvironment environment) : base(environment, true)
    {
        // Derived constructors pass configuration?.SourceRepository, so a null configuration
        // reaches this check as ArgumentNullException rather than a null dereference in their
        // argument lists.
        if (configuration is null) throw new ArgumentNullException(nameof(configuration));
        Name = configuration.Name ?? throw new ConfigurationErrorsException("Name is missing.");
        IsPublic = configuration.IsPublic;
        // The source name comes as its own argument because each derived configuration names it.
        if (sourceRepository is null) throw new ConfigurationErrorsException("SourceRepository is missing.");
        // The source is looked up once here; later changes to the repository table do not reach
        // this instance.
        if (configuration.Repositories is null || !configuration.Repositories.TryGetValue(sourceRepository, out var source))
            throw new ConfigurationErrorsException($"Repository '{sourceRepository}' is undefined.");
        Source = source;
    }

    protected IRepository<TKey, TVersion> Source { get; }

    public override string Name { get; }

    public override bool IsPublic { get; }

    /// <summary>
    /// There is nothing of its own to set up; readiness of the source is not checked here.
    /// </summary>
    protected override bool IsInitializedSelf => true;

    /// <summary>
    /// Every request is passed on unchanged. A derived class overrides only what it alters.
    /// </summary>
    public override IObservable<TKey> EnumerateKeys() => Source.EnumerateKeys();

    public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key) => Source.EnumerateVersions(key);

    public override Task<RepositoryMetadataDownload> GetMetadataAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        Source.GetMetadataAsync(key, version, etag, progress, cancellationToken, allowRedirection);

    public override Task<RepositoryContentDownload> GetContentAsync(TKey key, TVersion version, string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        Source.GetContentAsync(key, version, etag, progress, cancellationToken, allowRedirection);

    public override Task<RepositoryBrowseDataDownload> GetBrowseDataAsync(string etag = null, IProgress<RepositoryProgressInfo> progress = null, CancellationToken cancellationToken = default, bool allowRedirection = false) =>
        Source.GetBrowseDataAsync(etag, progress, cancellationToken, allowRedirection);

    /// <summary>
    /// It holds no storage of its own. The source is its only associated repository.
    /// </summary>
    public override IEnumerable<IStorage> GetAssociatedStorages()
    {
        yield break;
    }

    public override IEnumerable<IRepository<TKey, TVersion>> GetAssociatedRepositories()
    {
        yield return Source;
    }
}
