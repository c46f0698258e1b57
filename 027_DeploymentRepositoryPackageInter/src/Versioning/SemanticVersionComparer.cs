namespace Deployment.Repository.Versioning;

/// <summary>
/// Orders versions by their numbers (missing ones count as zero), then puts a pre-release before
/// its release; pre-release parts compare numerically when both are numbers, a number before a
/// word, words ordinally, and fewer parts first. Null comes first; build metadata does not count.
/// </summary>
public sealed class SemanticVersionComparer : IComparer<SemanticVersion>
{
    public static SemanticVersionComparer Instance { get; } = new();

    public int Compare(SemanticVersion x, SemanticVersion y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x is null) return -1;
        if (y is null) return 1;
        for (var i = 0; i < Math.Max(x.Numbers.Count, y.Numbers.Count); i++)
        {
            var difference = (i < x.Numbers.Count ? x.Numbers[i] : 0).CompareTo(i < y.Numbers.Count ? y.Numbers[i] : 0);
            if (difference != 0) return difference;
        }
        if (x.PreRelease is null || y.PreRelease is null)
            return (x.PreRelease is null).CompareTo(y.PreRelease is null);
        var xParts = x.PreRelease.Split('.');
        var yParts = y.PreRelease.Split('.');
        for (var i = 0; i < Math.Min(xParts.Length, yParts.Length); i++)
        {
            var xIsNumber = int.TryParse(xParts[i], out var xNumber);
            var yIsNumber = int.TryParse(yParts[i], out var yNumber);
            var difference = xIsNumber && yIsNumber ? xNumber.CompareTo(yNumber)
                : xIsNumber != yIsNumber ? (xIsNumber ? -1 : 1)
                : string.CompareOrdinal(xParts[i], yParts[i]);
            if (difference != 0) return difference;
        }
        return xParts.Length.CompareTo(yParts.Length);
    }
}
