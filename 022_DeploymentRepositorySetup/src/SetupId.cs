/*
 * Setup-specific artifact identifier pairing a SetupKey with a SetupVersion.
 */
using System;

namespace Deployment.Repository.Setup {

    public class SetupId : ArtifactId<SetupKey, SetupVersion> {

        public SetupId(SetupKey key, SetupVersion version) : base(key, version) {
        }

        /// <summary>
        /// Null yields null; otherwise the same key and version objects are wrapped in a new
        /// SetupId.
        /// </summary>
        public static SetupId FromArtifactId(ArtifactId<SetupKey, SetupVersion> artifactId) {
            if (artifactId != null) {
                return new SetupId(artifactId.Key, artifactId.Version);
            }
            return null;
        }
    }
}
