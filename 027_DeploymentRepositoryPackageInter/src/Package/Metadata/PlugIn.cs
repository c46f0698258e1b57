namespace Deployment.Repository.Package.Metadata;

/// <summary>
/// A file of a component that the program loads as a plug-in.
/// </summary>
public class PlugIn : PackageFile
{
}
