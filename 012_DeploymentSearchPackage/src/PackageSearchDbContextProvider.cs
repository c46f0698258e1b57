using Deployment.Search.Package.Internal;

namespace Deployment.Search.Package;

/// <summary>
/// Provides package search contexts; all behaviour comes from the base class.
/// </summary>
public class PackageSearchDbContextProvider : LocalSearchDbContextProviderBase<PackageSearchDbContext>
{
}
