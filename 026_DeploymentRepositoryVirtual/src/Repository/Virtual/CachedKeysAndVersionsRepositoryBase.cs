using System.Reactive.Linq;
using Deployment.Common;
using Deployment.Repository.Internal;

namespace Deployment.Repository.Virtual;

/// <summary>
/// Keeps the source's keys, and the versions of each key, for the configured time (by the
/// environment's clock); downloads go to the source.
/// </summary>
public abstract class CachedKeysAndVersionsRepositoryBase<TKey, TVersion> : DelegatingRepositoryBase<TKey, TVersion>
{
    private readonly TimeSpan _cacheDuration;
    /// <summary>
    /// A null key list means nothing is cached yet. Expiry is read against the environment's
    /// scheduler clock, so a test scheduler can move it.
    /// </summary>
    private (DateTimeOffset Expiry, IList<TKey> Keys) _keys;
    private Dictionary<TKey, (DateTimeOffset Expiry, IList<ArtifactId<TKey, TVersion>> Versions)> _versions;

    protected CachedKeysAndVersionsRepositoryBase(CachedKeysAndVersionsRepositoryConfiguration<TKey, TVersion> configuration, IEnvironment environment)
        : base(configuration, configuration?.SourceRepository, environment)
    {
        _cacheDuration = TimeSpan.FromMinutes(configuration.CacheDurationInMinutes);
    }

    public override IObservable<TKey> EnumerateKeys() =>
        Observable.FromAsync(async () =>
        {
            var now = Environment.Scheduler.Now;
            // The list is fetched again at the expiry instant itself. Example: with a 5 minute
            // duration, a list filled at minute 0 serves calls until just before minute 5.
            if (_keys.Keys is null || now >= _keys.Expiry)
                _keys = (now + _cacheDuration, await Source.EnumerateKeys().ToList());
            return _keys.Keys;
        }).SelectMany(keys => keys);

    public override IObservable<ArtifactId<TKey, TVersion>> EnumerateVersions(TKey key) =>
        Observable.FromAsync(async () =>
        {
            var now = Environment.Scheduler.Now;
            // Keys are matched through KeyEqualityComparer built from the artifact handler, not
            // TKey's own Equals.
            _versions ??= new(new KeyEqualityComparer<TKey, TVersion>(ArtifactHandler));
            // Each key has its own expiry, so keys fetched at different times expire at different
            // times.
            if (!_versions.TryGetValue(key, out var cached) || now >= cached.Expiry)
                _versions[key] = cached = (now + _cacheDuration, await Source.EnumerateVersions(key).ToList());
            return cached.Versions;
        }).SelectMany(versions => versions);
}
