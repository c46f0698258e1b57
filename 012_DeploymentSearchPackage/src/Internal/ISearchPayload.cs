namespace Deployment.Search.Package.Internal;

/// <summary>
/// What the index keeps about one artifact, with the entity tag of the content it was read from.
/// </summary>
public interface ISearchPayload
{
    string ETag { get; }
}
