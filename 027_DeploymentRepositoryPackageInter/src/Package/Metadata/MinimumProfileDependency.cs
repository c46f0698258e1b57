using Newtonsoft.Json;

namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// The component needs at least the profile kept in the package under Path; browse data loads
/// that profile into Profile.
/// </summary>
public class MinimumProfileDependency
{
    public string Path { get; set; }

    [JsonIgnore]
    public Stream Profile { get; set; }
}
