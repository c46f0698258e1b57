using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Utilities;

using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
    /// <summary>
    /// Chooses generated code for a cam segment according to the motion library version.
    /// </summary>
    public interface ICamSegmentLanguageModel
    {
        /// <summary>
        /// For interpolated cams we need different code than for exact cams with another soft motion library
        /// this function returns the minimum necessary soft-motion version.
        /// </summary>
        /// <returns>minimum necessary version to compile this cam plan</returns>
        Version GetMinSoftmotionVersion();

        /// <summary>
        /// This function returns a language model dependent on the version.
        /// The version is maximum aggregated over all icam plans used during code-generation.
        /// </summary>
        /// <param name="version">
        /// the maximum version multi-axis or polynomial cams may want to add some features
        /// </param>
        /// <returns>language model</returns>
        String GetLanguageModel(Version version);
    }
}
