namespace Deployment.Search.Package.Internal;

/// <summary>
/// One indexed artifact: its key, its version and what the index keeps about it, none of them
/// changeable later.
/// </summary>
public sealed class SearchResult<TKey, TVersion, TPayload>(TKey key, TVersion version, TPayload payload)
{
    public TKey Key { get; } = key;

    public TVersion Version { get; } = version;

    public TPayload Payload { get; } = payload;
}
