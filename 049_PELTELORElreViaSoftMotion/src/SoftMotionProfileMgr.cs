using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor;

namespace _3S.ElreVia.SoftMotion
{
    /// <summary>
    /// The SoftMotion profiles of SoftMotionProfiles.xml in the program folder, and the profile
    /// version of the primary project (kept in its options). As the plug-in's system instance it
    /// starts the watcher that keeps devices and libraries in line with SoftMotion.
    /// </summary>
    [TypeGuid("{36DF372E-2A19-48D3-A58D-158EC1FA9201}"), SystemInterface("_3S.ElreVia.SoftMotion.ISoftMotionProfileMgr")]
    public class SoftMotionProfileMgr : ISoftMotionProfileMgr, ISystemInstanceRequiresInitialization
    {
        internal const string PROFILEFILE = "SoftMotionProfiles.xml";

        /// <summary>
        /// The profile file is read once, on first use, from the program's root folder; later
        /// changes to the file are not seen.
        /// </summary>
        private readonly Lazy<IList<SoftMotionProfile>> m_profiles = new Lazy<IList<SoftMotionProfile>>(() => ReadProfiles(Path.Combine(ComponentManager.Singleton.RootFolder, PROFILEFILE)));

        private DeviceUpdate m_deviceUpdate;

        public Version CurrentVersion
        {
            get { return SoftMotionVersion.GetVersion(); }
            set { SoftMotionVersion.SetVersion(value); }
        }

        /// <summary>
        /// Sorted ascending, so LastOrDefault in SetNewestVersion gives the highest version.
        /// </summary>
        public IList<Version> AvailableVersions => m_profiles.Value.Select(p => p.Version).OrderBy(v => v).ToList();

        public void SetNewestVersion()
        {
            Version vNewest = AvailableVersions.LastOrDefault();
            // With no profiles the current version is left unchanged.
            if (vNewest != null)
                CurrentVersion = vNewest;
        }

        public SoftMotionProfile FindMatchingProfile(Version version)
        {
            return m_profiles.Value.FirstOrDefault(p => p.Version == version);
        }

        public void OnAllSystemInstancesAvailable()
        {
            // The watcher is created only after every system instance exists.
            m_deviceUpdate = new DeviceUpdate();
        }

        internal static IList<SoftMotionProfile> ReadProfiles(string stFile)
        {
            // A missing file gives an empty list rather than an exception.
            if (!File.Exists(stFile))
                return new SoftMotionProfile[0];
            return XDocument.Load(stFile).Root.Elements("Profile").Select(xProfile =>
            {
                var profile = new SoftMotionProfile(new Version((string)xProfile.Attribute("version")));
                foreach (XElement xEntry in xProfile.Elements("Entry"))
                    profile.Entries[(string)xEntry.Attribute("placeholder")] = new SMProfileEntry((string)xEntry.Attribute("resolution"), (bool)xEntry.Attribute("toplevel"));
                return profile;
            }).ToList();
        }
    }
}
