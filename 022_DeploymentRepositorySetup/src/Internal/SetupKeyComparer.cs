using System.Text.RegularExpressions;

namespace Deployment.Repository.Setup.Internal;

/// <summary>
/// Orders setup keys by product (ordinal), generation and bitness. Generations compare as
/// versions where they read as one ("3.5 SP1" is 3.5.1, "3.5" equals "3.5 SP0", "2021" is
/// 2021.0.0), else as text.
/// </summary>
internal sealed class SetupKeyComparer : IComparer<SetupKey>
{
    private static readonly Regex s_generation = new(@"^(\d+)(?:\.(\d+))?(?:\s*SP\s*(\d+))?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static SetupKeyComparer Instance { get; } = new();

    public int Compare(SetupKey x, SetupKey y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x is null) return -1;
        if (y is null) return 1;
        var difference = string.CompareOrdinal(x.Product, y.Product);
        if (difference != 0) return difference;
        var xGeneration = GetVersionFromGeneration(x.Generation);
        var yGeneration = GetVersionFromGeneration(y.Generation);
        difference = xGeneration is not null && yGeneration is not null
            ? xGeneration.CompareTo(yGeneration)
            : string.CompareOrdinal(x.Generation, y.Generation);
        return difference != 0 ? difference : x.Bit.CompareTo(y.Bit);
    }

    /// <summary>
    /// Null when the generation does not read as a version.
    /// </summary>
    public Version GetVersionFromGeneration(string generation)
    {
        var match = s_generation.Match(generation?.Trim() ?? "");
        if (!match.Success)
            return null;
        int Number(Group group) => group.Success ? int.Parse(group.Value) : 0;
        return new Version(Number(match.Groups[1]), Number(match.Groups[2]), Number(match.Groups[3]));
    }
}
