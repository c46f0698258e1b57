/*
 * Pairs a SoftMotion version with an availability flag and turns it into text: a not-set message
 * for a null version, the bare version when it is available, or the version followed by a
 * not-available note.
 */
namespace Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor
{
    using System;
    using Lorvolin.GMProgrammer.GMCommon.Properties;

    internal class VersionItem
    {
        private readonly Version mVersion;
        private readonly bool bAvailable;

        public VersionItem(Version v, bool bAvailable)
        {
            // A null version is rejected only when it is unavailable; new VersionItem(null, true)
            // is allowed and prints as the not-set text.
            if (!bAvailable && (v == null))
            {
                throw new ArgumentException();
            }
            mVersion = v;
            this.bAvailable = bAvailable;
        }

        public Version Version
        {
            get
            {
                return mVersion;
            }
        }
        public bool Available
        {
            get
            {
                return bAvailable;
            }
        }
        public override string ToString()
        {
            if (mVersion == null)
                return Resources.VersionNotSet;

            //  AvailableがtrueならmVersionの文字列をリターン
            if (bAvailable)
                return mVersion.ToString();
            else
                return string.Format("{0} ({1})", mVersion, Resources.InfoVersionNotAvailable);
        }
    }
}
