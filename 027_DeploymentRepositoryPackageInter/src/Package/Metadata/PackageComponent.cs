namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// A part of a package that is installed as a whole.
/// </summary>
public class PackageComponent
{
    public string Name { get; set; }

    /// <summary>
    /// The files the component installs; plug-ins among them are PlugIn items.
    /// </summary>
    public List<PackageFile> Items { get; set; } = [];

    /// <summary>
    /// What must be in place to install the component, of the kinds the manifest knows
    /// (MinimumProfileDependency).
    /// </summary>
    public List<object> Dependencies { get; set; } = [];
}
