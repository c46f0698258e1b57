/*
 * Browse entry pairing a setup key with one version, built entirely by the generic base.
 */
namespace Deployment.Repository.Setup {
    public class SetupBrowseData : ArtifactBrowseData<SetupKey, SetupVersion> {

        public SetupBrowseData(SetupKey key, SetupVersion version) : base(key, version) {
        }

    }

}
