using Deployment.Repository.Package;
using Deployment.Repository.Versioning;
using Deployment.Search.Package.Internal;
using Deployment.Search.Package.SearchCriteria;

namespace Deployment.Search.Package;

public class PackageSearchDbContext : LocalSearchDbContextBase<PackageKey, SemanticVersion, PackageSearchCriteria, PackageSearchPayload>
{
    /// <summary>
    /// Every criterion given must hold, and a null criterion matches all. Text is a substring,
    /// ignoring case, of the name, description, id, vendor or a tag; Tag must equal a tag, ignoring
    /// case.
    /// </summary>
    public override bool Matches(PackageSearchPayload payload, PackageSearchCriteria criteria)
    {
        // A null text never contains the part.
        bool Contains(string text, string part) => text?.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        var manifest = payload.PackageManifest;
        var tags = payload.Tags ?? [];
        // When a plug-in is asked for, a payload without a plug-in bundle never matches.
        return (criteria.Text is null
                || Contains(manifest.Name?.Neutral, criteria.Text) || Contains(manifest.Description?.Neutral, criteria.Text)
                || Contains(manifest.Key.Id2, criteria.Text) || Contains(manifest.Vendor, criteria.Text)
                || tags.Any(tag => Contains(tag, criteria.Text)))
            && (criteria.Tag is null || tags.Contains(criteria.Tag, StringComparer.OrdinalIgnoreCase))
            && (criteria.PlugIn is null || payload.PlugInBundle?.PlugIns.Any(plugIn => Contains(plugIn.Name, criteria.PlugIn)) == true);
    }
}
