using System.Collections.Generic;

namespace Lorvolin.GMProgrammer.GMCAMEditor
{
    /// <summary>
    /// The profile kinds of rotary-knife segments: a segment type name keys the name under which
    /// its profile is stored in the cam (IGMCAMObject.Profiledatas) and in the .gmcam file.
    /// </summary>
    internal static class ProfileSegmentManager
    {
        public static readonly Dictionary<string, string> ProfileTypes = new Dictionary<string, string>
        {
            { "Rotary knife A", "Rotary knife A" }
        };

        /// <summary>
        /// The parameter set of the named profile, filled from profiles (the defaults when it is
        /// null or not complete); null for a name that is no profile.
        /// </summary>
        public static RotaryknifeBase CreaProfileSegment(string name, List<double> profiles)
        {
            if (name == ProfileTypes["Rotary knife A"])
                return new RotaryknifeA(profiles ?? new List<double>());
            return null;
        }
    }
}
