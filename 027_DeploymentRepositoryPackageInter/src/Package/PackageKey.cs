namespace Deployment.Repository.Package;

/// <summary>
/// A package is named by a Guid, a text id (Id2), or both. Its text is its configuration string:
/// "guid", "id2" or "guid;id2".
/// </summary>
public sealed class PackageKey : IEquatable<PackageKey>
{
    public Guid? Id { get; set; }

    public string Id2 { get; set; }

    public bool Equals(PackageKey other) => other is not null && Id == other.Id && string.Equals(Id2, other.Id2, StringComparison.Ordinal);

    public override bool Equals(object obj) => Equals(obj as PackageKey);

    public override int GetHashCode() => (Id?.GetHashCode() ?? 0) ^ (Id2?.GetHashCode() ?? 0);

    public override string ToString() => string.Join(";", new[] { Id?.ToString(), Id2 }.Where(part => part is not null));
}
