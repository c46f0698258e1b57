using Deployment.Repository.Internal;

namespace Deployment.Repository.Setup.Internal;

/// <summary>
/// Keys and versions of setups. Dictionaries hold "product", "generation", "bit" and "patch",
/// "hotfix", "build", "annotation"; configuration strings are "product;generation;bit" and
/// "patch.hotfix.build".
/// </summary>
internal class SetupHandlerBare : IArtifactHandler<SetupKey, SetupVersion>, IComparer<SetupVersion>
{
    public IComparer<SetupKey> KeyComparer => SetupKeyComparer.Instance;

    public IComparer<SetupVersion> VersionComparer => this;

    public string UrlPart => "setup";

    public int Compare(SetupVersion x, SetupVersion y) => CompareVersions(x, y);

    /// <summary>
    /// Orders by patch, hotfix, build, then annotation by ordinal comparison; null sorts first.
    /// Parts compare as numbers, so 1.2.3 sorts before 1.10.0.
    /// </summary>
    internal static int CompareVersions(SetupVersion x, SetupVersion y)
    {
        if (ReferenceEquals(x, y)) return 0;
        if (x is null) return -1;
        if (y is null) return 1;
        var difference = x.Patch.CompareTo(y.Patch);
        if (difference == 0) difference = x.Hotfix.CompareTo(y.Hotfix);
        if (difference == 0) difference = x.Build.CompareTo(y.Build);
        // A null annotation sorts before any non-null one; only the sign of the result counts.
        return difference != 0 ? difference : string.CompareOrdinal(x.Annotation, y.Annotation);
    }

    public SetupKey GetKeyFromDictionary(IDictionary<string, string> dictionary)
    {
        if (dictionary is null) throw new ArgumentNullException(nameof(dictionary));
        // A missing entry leaves its value null, which the validation below rejects.
        dictionary.TryGetValue("product", out var product);
        dictionary.TryGetValue("generation", out var generation);
        dictionary.TryGetValue("bit", out var bit);
        ValidateSetupKeyParts(product, generation, bit, nameof(dictionary), out var bitValue);
        return new SetupKey { Product = product, Generation = generation, Bit = bitValue };
    }

    public SetupKey GetKeyFromConfigurationString(string s)
    {
        if (s is null) throw new ArgumentNullException(nameof(s));
        // Split keeps empty parts, so "a;;64" passes the count check and fails on the empty
        // generation.
        var parts = s.Split(';');
        if (parts.Length != 3)
            throw new ArgumentException("Invalid configuration string.", nameof(s));
        ValidateSetupKeyParts(parts[0], parts[1], parts[2], nameof(s), out var bitValue);
        return new SetupKey { Product = parts[0], Generation = parts[1], Bit = bitValue };
    }

    public SetupVersion GetVersionFromDictionary(IDictionary<string, string> dictionary)
    {
        if (dictionary is null) throw new ArgumentNullException(nameof(dictionary));
        dictionary.TryGetValue("patch", out var patch);
        dictionary.TryGetValue("hotfix", out var hotfix);
        dictionary.TryGetValue("build", out var build);
        // The annotation is optional and not validated; it stays null when absent.
        dictionary.TryGetValue("annotation", out var annotation);
        ValidateSetupVersionParts(patch, hotfix, build, nameof(dictionary), out var patchValue, out var hotfixValue, out var buildValue);
        return new SetupVersion { Patch = patchValue, Hotfix = hotfixValue, Build = buildValue, Annotation = annotation };
    }

    public SetupVersion GetVersionFromConfigurationString(string s)
    {
        if (s is null) throw new ArgumentNullException(nameof(s));
        var parts = s.Split('.');
        if (parts.Length != 3)
            throw new ArgumentException("Invalid configuration string.", nameof(s));
        ValidateSetupVersionParts(parts[0], parts[1], parts[2], nameof(s), out var patch, out var hotfix, out var build);
        // The configuration string has no annotation part, so versions parsed from it have a null
        // annotation.
        return new SetupVersion { Patch = patch, Hotfix = hotfix, Build = build };
    }

    public void PutKeyIntoDictionary(SetupKey key, IDictionary<string, string> dictionary)
    {
        if (key is null) throw new ArgumentNullException(nameof(key));
        if (dictionary is null) throw new ArgumentNullException(nameof(dictionary));
        // Validated before writing, so an invalid key leaves the dictionary unchanged.
        ValidateSetupKeyParts(key.Product, key.Generation, key.Bit.ToString(), nameof(key), out _);
        dictionary["product"] = key.Product;
        dictionary["generation"] = key.Generation;
        dictionary["bit"] = key.Bit.ToString();
    }

    public void PutVersionIntoDictionary(SetupVersion version, IDictionary<string, string> dictionary)
    {
        if (version is null) throw new ArgumentNullException(nameof(version));
        if (dictionary is null) throw new ArgumentNullException(nameof(dictionary));
        dictionary["patch"] = version.Patch.ToString();
        dictionary["hotfix"] = version.Hotfix.ToString();
        dictionary["build"] = version.Build.ToString();
        // An absent annotation leaves any existing "annotation" entry in place; it is not removed.
        if (version.Annotation is not null)
            dictionary["annotation"] = version.Annotation;
    }

    /// <summary>
    /// Product and generation must not be empty; the bitness is 32 or 64.
    /// </summary>
    internal void ValidateSetupKeyParts(string product, string generation, string bit, string paramName, out int bitValue)
    {
        if (string.IsNullOrEmpty(product))
            throw new ArgumentException("Product is missing.", paramName);
        if (string.IsNullOrEmpty(generation))
            throw new ArgumentException("Generation is missing.", paramName);
        // int.TryParse allows surrounding spaces and a sign, so " 64" passes; any value other than
        // 32 or 64 fails.
        if (!int.TryParse(bit, out bitValue) || bitValue is not (32 or 64))
            throw new ArgumentException("Invalid bit.", paramName);
    }

    /// <summary>
    /// Each part is a number of zero or more.
    /// </summary>
    internal void ValidateSetupVersionParts(string patch, string hotfix, string build, string paramName, out int patchValue, out int hotfixValue, out int buildValue)
    {
        // Zero is allowed; a value outside int range fails TryParse and is reported as invalid.
        if (!int.TryParse(patch, out patchValue) || patchValue < 0)
            throw new ArgumentException("Invalid patch.", paramName);
        if (!int.TryParse(hotfix, out hotfixValue) || hotfixValue < 0)
            throw new ArgumentException("Invalid hotfix.", paramName);
        if (!int.TryParse(build, out buildValue) || buildValue < 0)
            throw new ArgumentException("Invalid build.", paramName);
    }

    /// <summary>
    /// Reads the downloaded browse data as a list of entries grouped by key.
    /// </summary>
    public List<ArtifactBrowseDataCollectionWithSameKey<SetupKey, SetupVersion, ArtifactBrowseData<SetupKey, SetupVersion>>> GetBrowseData(RepositoryBrowseDataDownload download)
    {
        if (download is null) throw new ArgumentNullException(nameof(download));
        using var stream = download.OpenStream();
        return ArtifactBrowseDataHelper.Deserialize<List<ArtifactBrowseDataCollectionWithSameKey<SetupKey, SetupVersion, ArtifactBrowseData<SetupKey, SetupVersion>>>>(stream, null);
    }
}
