using System.Globalization;
using System.Xml.Linq;
using Deployment.Repository.Metadata;
using Deployment.Repository.Package.Internal;
using Deployment.Repository.Versioning;

namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// Reads "package.manifest":
/// <code>
/// &lt;Package&gt;
///   &lt;Id&gt;guid&lt;/Id&gt; &lt;Id2&gt;text id&lt;/Id2&gt; (one or both) &lt;Version&gt;1.0.0&lt;/Version&gt;
///   &lt;Name&gt;..&lt;/Name&gt; &lt;Name culture="de"&gt;..&lt;/Name&gt; (also Description, Html, LicenseAgreement, ReadMe)
///   &lt;Vendor/&gt; &lt;Copyright/&gt; &lt;RequiredInstallerVersion/&gt; &lt;Icon&gt;path&lt;/Icon&gt;
///   &lt;References&gt;&lt;Reference&gt;guid;id2&lt;/Reference&gt;&lt;/References&gt;
///   &lt;Components&gt;&lt;Component name=".."&gt;&lt;File path=".."/&gt; &lt;PlugIn path=".."/&gt; &lt;MinimumProfile path=".."/&gt;&lt;/Component&gt;&lt;/Components&gt;
/// &lt;/Package&gt;
/// </code>
/// Key, version and name are required.
/// </summary>
public class PackageManifestParser
{
    private readonly Stream _stream;

    public PackageManifestParser(Stream stream)
    {
        // Parse reads the stream from its current position to the end, so one parser parses once.
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
    }

    public PackageManifest Parse()
    {
        var package = XDocument.Load(_stream).Root;
        // The root is matched by local name only.
        if (package?.Name.LocalName != "Package")
            throw new FormatException("The manifest has no Package element.");
        // A missing element casts to null. Which of the two may be missing is up to the key
        // validation.
        var idText = (string)package.Element("Id");
        var id2 = (string)package.Element("Id2");
        PackageHandlerBare.ValidatePackageKeyParts(idText, id2, out var id);
        // The SemanticVersion constructor decides which version texts are accepted.
        return new PackageManifest
        {
            Key = new PackageKey { Id = id, Id2 = id2 },
            Version = new SemanticVersion((string)package.Element("Version") ?? throw new FormatException("The manifest has no version.")),
            Name = ReadLocalized(package, "Name") ?? throw new FormatException("The manifest has no name."),
            Description = ReadLocalized(package, "Description"),
            Vendor = (string)package.Element("Vendor"),
            Copyright = (string)package.Element("Copyright"),
            RequiredInstallerVersion = package.Element("RequiredInstallerVersion") is { } installer ? new SemanticVersion(installer.Value) : null,
            References = package.Elements("References").Elements("Reference").Select(reference => PackageHandler.Bare.GetKeyFromConfigurationString(reference.Value)).ToList(),
            Components = package.Elements("Components").Elements("Component").Select(component => new PackageComponent
            {
                Name = (string)component.Attribute("name"),
                Items = component.Elements().Where(item => item.Name.LocalName is "File" or "PlugIn")
                    .Select(item => item.Name.LocalName == "PlugIn" ? new PlugIn { Path = (string)item.Attribute("path") } : new PackageFile { Path = (string)item.Attribute("path") })
                    .ToList(),
                Dependencies = component.Elements("MinimumProfile").Select(profile => (object)new MinimumProfileDependency { Path = (string)profile.Attribute("path") }).ToList()
            }).ToList(),
            HtmlPath = ReadLocalized(package, "Html"),
            LicenseAgreementPath = ReadLocalized(package, "LicenseAgreement"),
            ReadMePath = ReadLocalized(package, "ReadMe"),
            IconPath = (string)package.Element("Icon")
        };
    }

    /// <summary>
    /// An element without culture attribute gives the invariant text.
    /// </summary>
    private static LocalizedStringTable ReadLocalized(XElement package, string name)
    {
        // Two elements with the same culture, or two without one, make ToDictionary throw. An
        // unknown culture name throws CultureNotFoundException. Values are trimmed.
        var values = package.Elements(name).ToDictionary(
            element => element.Attribute("culture") is { } culture ? CultureInfo.GetCultureInfo(culture.Value) : CultureInfo.InvariantCulture,
            element => element.Value.Trim());
        // Without any such element the result is null, which makes the required name check throw.
        return values.Count == 0 ? null : new LocalizedStringTable(values);
    }
}
