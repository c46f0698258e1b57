using System.Text;
using Newtonsoft.Json;

namespace Deployment.Repository.Internal;

/// <summary>
/// Browse data travels as UTF-8 JSON.
/// </summary>
public static class ArtifactBrowseDataHelper
{
    public static Stream Serialize<T>(T browseData, JsonConverter[] jsonConverters)
    {
        // Null converters mean none.
        var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(browseData, jsonConverters ?? []));
        // A read-only stream at position zero, so it can be hashed or copied at once.
        return new MemoryStream(bytes, false);
    }

    public static T Deserialize<T>(Stream stream, JsonConverter[] jsonConverters)
    {
        // Disposing the reader also disposes the stream passed in.
        using var reader = new StreamReader(stream, Encoding.UTF8);
        return JsonConvert.DeserializeObject<T>(reader.ReadToEnd(), jsonConverters ?? []);
    }
}
