/*
 * Translates between artifact keys and versions and proxy storage paths of the form
 * "keySection/versionSection/name". Each section is an '&'-joined list of escaped name=value
 * pairs, built and read through the artifact handler's dictionary methods. Lookups by key scan
 * every storage object and decode its first segment; findKeyTakeAll decides whether one matching
 * prefix or all of them are emitted. The async Find*Path methods turn the first prefix found into
 * a path, or into null when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Deployment.Storage;

namespace Deployment.Repository.Virtual;

internal class ProxyRepositoryMapping<TKey, TVersion>
{
  private readonly IStorage _proxyStorage;
  private readonly IArtifactHandler<TKey, TVersion> _artifactHandler;
  private readonly bool _findKeyTakeAll;

  public ProxyRepositoryMapping(IStorage proxyStorage, IArtifactHandler<TKey, TVersion> artifactHandler, bool findKeyTakeAll)
  {
    _proxyStorage = proxyStorage;
    _artifactHandler = artifactHandler;
    _findKeyTakeAll = findKeyTakeAll;
  }

  /// <summary>
  /// The key is decoded from path segment 0, and the version from segment 1.
  /// </summary>
  public bool TryGetKey(string storageKey, out TKey result)
  {
    return TryGetPart(storageKey, 0, _artifactHandler.GetKeyFromDictionary, out result);
  }

  public bool TryGetVersion(string storageKey, out TVersion result)
  {
    return TryGetPart(storageKey, 1, _artifactHandler.GetVersionFromDictionary, out result);
  }

  public ArtifactId<TKey, TVersion> GetArtifactId(string storageKey)
  {
    if (TryGetKey(storageKey, out var key) && TryGetVersion(storageKey, out var version))
      return new ArtifactId<TKey, TVersion>(key, version);

    return null;
  }

  /// <summary>
  /// Example: the segment "a=1&amp;b=x%20y" decodes to {a:"1", b:"x y"} before func runs. Any
  /// failure returns false with a default result, such as a pair without '=' (items[1] is out of
  /// range), a repeated name rejected by ToDictionary, or func throwing.
  /// </summary>
  private static bool TryGetPart<T>(string storageKey, int level, Func<Dictionary<string, string>, T> func,
    out T result)
  {
    result = default;

    try
    {
      var part = storageKey
        .Split('/')
        .ElementAtOrDefault(level);
      // ElementAtOrDefault returns null when the path has too few segments.
      if (part is null) return false;

      var dictionary = part
        .Split('&')
        .Select(part =>
        {
          var items = part.Split('=');
          return (Key: Uri.UnescapeDataString(items[0]), Value: Uri.UnescapeDataString(items[1]));
        })
        .ToDictionary(t => t.Key, t => t.Value);

      result = func(dictionary);
      return true;
    }
    catch
    {
      return false;
    }
  }

  public string GetPrefix(TKey key)
  {
    return GetSectionFromPart(key, _artifactHandler.PutKeyIntoDictionary) + "/";
  }

  public string GetPrefix(TKey key, TVersion version)
  {
    if (key is null) throw new ArgumentNullException(nameof(key));
    if (version is null) throw new ArgumentNullException(nameof(version));

    var keySection = GetSectionFromPart(key, _artifactHandler.PutKeyIntoDictionary);
    var versionSection = GetSectionFromPart(version, _artifactHandler.PutVersionIntoDictionary);

    return $"{keySection}/{versionSection}/";
  }

  private static string GetSectionFromPart<T>(T part, Action<T, Dictionary<string, string>> action)
  {
    var dictionary = new Dictionary<string, string>();
    action(part, dictionary);
    // An empty dictionary becomes the pair "=", so a section is never an empty string; a version
    // with no fields gives "...=/".
    if (dictionary.Count == 0) dictionary[""] = "";

    // Sorting by name makes the section independent of insertion order, so the same key always
    // yields the same prefix. Example: {b:"2", a:"1 x"} gives "a=1%20x&b=2".
    return string.Join("&",
      dictionary.Keys
        .OrderBy(k => k)
        .Select(k => $"{Uri.EscapeDataString(k)}={Uri.EscapeDataString(dictionary[k])}"));
  }

  public string GetETagPath(TKey key, TVersion version)
  {
    return GetPrefix(key, version) + "etag";
  }

  public string GetMetadataPath(TKey key, TVersion version)
  {
    return GetPrefix(key, version) + "metadata";
  }

  public string GetContentPath(TKey key, TVersion version)
  {
    return GetPrefix(key, version) + "content";
  }

  public IObservable<string> FindPrefix(TKey key)
  {
    // Emits the first segment of every matching object, so the same prefix can repeat once per
    // object. The other branch stops after the first match with Take(1).
    if (_findKeyTakeAll)
      return _proxyStorage.EnumerateObjects()
        .Where(storageKey => TryGetKey(storageKey, out var k) && _artifactHandler.KeyComparer.Compare(k, key) == 0)
        .Select(storageKey => storageKey.Split('/').First() + "/");
    return _proxyStorage.EnumerateObjects()
      .Where(storageKey => TryGetKey(storageKey, out var k) && _artifactHandler.KeyComparer.Compare(k, key) == 0)
      .Select(storageKey => storageKey.Split('/').First() + "/")
      .Take(1);
  }

  public IObservable<string> FindPrefix(TKey key, TVersion version)
  {
    // Keeps the first two segments of the first object whose version compares equal under the
    // version comparer.
    return FindPrefix(key)
      .SelectMany(storageKey => _proxyStorage.EnumerateObjects(storageKey))
      .Where(storageKey => TryGetVersion(storageKey, out var v) && _artifactHandler.VersionComparer.Compare(v, version) == 0)
      .Select(storageKey => string.Join("/", storageKey.Split('/').Take(2)) + "/")
      .Take(1);
  }

  public async Task<string> FindPrefixAsync(TKey key, TVersion version)
  {
    // Take(1) makes OnNext fire at most once. Completion or an error then sets null through
    // TrySetResult, which does nothing if a prefix was already set.
    var tcs = new TaskCompletionSource<string>();
    FindPrefix(key, version)
      .Subscribe(pfx => tcs.SetResult(pfx),
        _ => tcs.TrySetResult(null),
        () => tcs.TrySetResult(null));
    var prefix = await tcs.Task;
    return prefix;
  }

  public async Task<string> FindGetETagPathAsync(TKey key, TVersion version)
  {
    // A null prefix yields a null path rather than a bare root-level "etag", "metadata" or
    // "content".
    var prefix = await FindPrefixAsync(key, version);
    return prefix is null ? null : prefix + "etag";
  }

  public async Task<string> FindMetadataPathAsync(TKey key, TVersion version)
  {
    var prefix = await FindPrefixAsync(key, version);
    return prefix is null ? null : prefix + "metadata";
  }

  public async Task<string> FindContentPathAsync(TKey key, TVersion version)
  {
    var prefix = await FindPrefixAsync(key, version);
    return prefix is null ? null : prefix + "content";
  }
}
