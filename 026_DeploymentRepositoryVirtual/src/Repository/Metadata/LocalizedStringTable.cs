using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Deployment.Repository.Metadata;

/// <summary>
/// One text in several cultures. In JSON it is an object of culture names ("" for the invariant
/// culture) to texts.
/// </summary>
[JsonConverter(typeof(Converter))]
public sealed class LocalizedStringTable
{
    private readonly Dictionary<CultureInfo, string> _values;

    public LocalizedStringTable(IDictionary<CultureInfo, string> values)
    {
        _values = new Dictionary<CultureInfo, string>(values ?? throw new ArgumentNullException(nameof(values)));
    }

    public LocalizedStringTable(string neutral) : this(new Dictionary<CultureInfo, string> { [CultureInfo.InvariantCulture] = neutral })
    {
    }

    public IEnumerable<CultureInfo> Cultures => _values.Keys;

    /// <summary>
    /// The invariant culture's text, else the first one.
    /// </summary>
    public string Neutral => Get(CultureInfo.InvariantCulture);

    /// <summary>
    /// The text of the culture or of its nearest parent, else the neutral text.
    /// </summary>
    public string Get(CultureInfo culture)
    {
        for (var current = culture; current is not null && !current.Equals(CultureInfo.InvariantCulture); current = current.Parent)
            if (_values.TryGetValue(current, out var value))
                return value;
        return _values.TryGetValue(CultureInfo.InvariantCulture, out var neutral) ? neutral : _values.Values.FirstOrDefault();
    }

    public override string ToString() => Neutral;

    private sealed class Converter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(LocalizedStringTable);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            JObject.FromObject(((LocalizedStringTable)value)._values.ToDictionary(pair => pair.Key.Name, pair => pair.Value)).WriteTo(writer);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.TokenType == JsonToken.Null
                ? null
                : new LocalizedStringTable(JObject.Load(reader).Properties().ToDictionary(p => CultureInfo.GetCultureInfo(p.Name), p => (string)p.Value));
    }
}
