using Deployment.Repository.Setup.Internal;

namespace Deployment.Repository.Setup;

/// <summary>
/// A setup's version within its generation. Versions compare by patch, hotfix and build, then by
/// annotation (none first).
/// </summary>
public sealed class SetupVersion : IEquatable<SetupVersion>
{
    public int Patch { get; set; }

    public int Hotfix { get; set; }

    public int Build { get; set; }

    public string Annotation { get; set; }

    public bool Equals(SetupVersion other) => SetupHandlerBare.CompareVersions(this, other) == 0;

    public override bool Equals(object obj) => Equals(obj as SetupVersion);

    public override int GetHashCode() => (Patch * 397 ^ Hotfix) * 397 ^ Build ^ (Annotation?.GetHashCode() ?? 0);

    public override string ToString() => $"{Patch}.{Hotfix}.{Build}" + (Annotation is null ? "" : " " + Annotation);
}
