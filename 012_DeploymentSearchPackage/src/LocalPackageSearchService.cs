/*
 * Specializes the generic local search service for package keys, semantic versions and package
 * payloads. It passes a repository name and a LocalPackageSearchCrawler to the base and returns
 * PackageHandler.Bare as its artifact handler.
 */
using Deployment.Repository;
using Deployment.Repository.Package;
using Deployment.Search.Package.Internal;
using Deployment.Search.Package.SearchCriteria;

namespace Deployment.Search.Package
{
    public class LocalPackageSearchService : LocalSearchServiceBase<PackageKey, Repository.Versioning.SemanticVersion, PackageSearchCriteria, PackageSearchPayload, PackageSearchDbContext>
    {
        public LocalPackageSearchService(string repositoryName, LocalPackageSearchCrawler crawler) : base(repositoryName, crawler)
        {
        }

        protected override IArtifactHandler<PackageKey, Repository.Versioning.SemanticVersion> ArtifactHandler => PackageHandler.Bare;
    }
}
