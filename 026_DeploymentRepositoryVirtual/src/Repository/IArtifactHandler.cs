namespace Deployment.Repository;

/// <summary>
/// Knows one artifact kind: how its keys and versions compare, and how they are written as
/// dictionaries (storage paths, addresses) and read from configuration strings.
/// </summary>
public interface IArtifactHandler<TKey, TVersion>
{
    IComparer<TKey> KeyComparer { get; }

    IComparer<TVersion> VersionComparer { get; }

    /// <summary>
    /// The artifact kind's name in addresses, such as "package" or "setup".
    /// </summary>
    string UrlPart { get; }

    TKey GetKeyFromDictionary(IDictionary<string, string> dictionary);

    TKey GetKeyFromConfigurationString(string s);

    TVersion GetVersionFromDictionary(IDictionary<string, string> dictionary);

    TVersion GetVersionFromConfigurationString(string s);

    void PutKeyIntoDictionary(TKey key, IDictionary<string, string> dictionary);

    void PutVersionIntoDictionary(TVersion version, IDictionary<string, string> dictionary);
}
