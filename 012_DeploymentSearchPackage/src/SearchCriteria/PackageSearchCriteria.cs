namespace Deployment.Search.Package.SearchCriteria;

/// <summary>
/// What a package must have to be found; a criterion left null asks for nothing. Texts compare
/// without regard to case.
/// </summary>
public class PackageSearchCriteria
{
    /// <summary>
    /// Part of the package's name, description, text id, vendor or of one of its tags.
    /// </summary>
    public string Text { get; set; }

    public string Tag { get; set; }

    /// <summary>
    /// Part of the name of one of the package's plug-ins.
    /// </summary>
    public string PlugIn { get; set; }
}
