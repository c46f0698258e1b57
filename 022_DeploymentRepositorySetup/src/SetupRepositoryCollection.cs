/*
 * Setup-specific repository collection; all behaviour comes from the generic base.
 */
namespace Deployment.Repository.Setup {

    public class SetupRepositoryCollection : RepositoryCollectionBase<ISetupRepository, SetupKey, SetupVersion>, ISetupRepositoryCollection {

    }

}
