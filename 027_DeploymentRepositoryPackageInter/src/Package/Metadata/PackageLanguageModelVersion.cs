using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package.Metadata;

public static class PackageLanguageModelVersion
{
    /// <summary>
    /// The version of the language model the package was made for, as the entry's text; an
    /// empty entry gives null.
    /// </summary>
    public static SemanticVersion GetLanguageModelVersion(Stream stream)
    {
        using var reader = new StreamReader(stream);
        var text = reader.ReadToEnd().Trim();
        return text.Length == 0 ? null : new SemanticVersion(text);
    }
}
