using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Deployment.Repository.Versioning;

/// <summary>
/// A version of dotted numbers (one or more) with an optional pre-release ("-beta.2") and build
/// metadata ("+abc"). Versions compare by SemanticVersionComparer, so build metadata does not
/// count and missing numbers count as zero. In JSON it is its text.
/// </summary>
[JsonConverter(typeof(Converter))]
public sealed class SemanticVersion : IEquatable<SemanticVersion>
{
    private static readonly Regex s_pattern = new(@"^(\d+(?:\.\d+)*)(?:-([0-9A-Za-z.-]+))?(?:\+([0-9A-Za-z.-]+))?$", RegexOptions.Compiled);

    /// <summary>
    /// Throws FormatException when the text is no version.
    /// </summary>
    public SemanticVersion(string s)
    {
        var match = s_pattern.Match(s?.Trim() ?? throw new ArgumentNullException(nameof(s)));
        if (!match.Success)
            throw new FormatException($"'{s}' is not a version.");
        Numbers = match.Groups[1].Value.Split('.').Select(int.Parse).ToArray();
        PreRelease = match.Groups[2].Success ? match.Groups[2].Value : null;
        Metadata = match.Groups[3].Success ? match.Groups[3].Value : null;
    }

    public IReadOnlyList<int> Numbers { get; }

    public string PreRelease { get; }

    public string Metadata { get; }

    public string ToString(bool includeMetadata) =>
        string.Join(".", Numbers) + (PreRelease is null ? "" : "-" + PreRelease) + (includeMetadata && Metadata is not null ? "+" + Metadata : "");

    public override string ToString() => ToString(true);

    public bool Equals(SemanticVersion other) => SemanticVersionComparer.Instance.Compare(this, other) == 0;

    public override bool Equals(object obj) => Equals(obj as SemanticVersion);

    /// <summary>
    /// Trailing zeros are left out, as they do not count in comparisons.
    /// </summary>
    public override int GetHashCode() =>
        Numbers.Reverse().SkipWhile(number => number == 0).Aggregate(PreRelease?.GetHashCode() ?? 17, (hash, number) => hash * 31 + number);

    private sealed class Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(SemanticVersion);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value.ToString());

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.Value is string text ? new SemanticVersion(text) : null;
    }
}
