/*
 * Object shape of the manifest.json inside .setup.zip packages, deserialized by SetupIdParser with
 * Newtonsoft.Json; the nested classes mirror the JSON nesting down to the version numbers.
 */
using System;

namespace Deployment.Repository.Setup {
    public class SetupIdOemManifest {
        public OemSetupManifest OemSetupId { get; set; }

        /// <summary>
        /// Typed as object, so Newtonsoft.Json fills it with whatever JSON value the manifest holds
        /// there.
        /// </summary>
        public object OemData { get; set; }

        public class OemSetupManifest {
            public SetupOemInformation SetupInformation { get; set; }

            public String MainSetupFile { get; set; }
        }

        public class SetupOemInformation {
            public string Product { get; set; }

            public string Generation { get; set; }

            /// <summary>
            /// Read as a number and copied directly into SetupKey.Bit.
            /// </summary>
            public int Bit { get; set; }

            public SetupOemVersion Version { get; set; }
        }

        public class SetupOemVersion {
            public int Patch { get; set; }

            public int Hotfix { get; set; }

            public int Build { get; set; }

            public string Annotation { get; set; }
        }
    }
}
