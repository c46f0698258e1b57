/*
 * Holds shared static data for the archive views: check-state images loaded from resources, the
 * library names that mark items as locked, a list of bracketed labels, and a persistence GUID. An
 * item counts as locked when its id contains one of those library names and the fixed vendor
 * string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Lorvolin.GMProgrammer.GMProjectArchive.Properties;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal static class Common
    {
        readonly static Guid GUIDPERSISTENCEValue = new Guid("{0A0C8E65-2576-4a67-AE16-E945C4B9DD75}");
        /// <summary>
        /// Converted from icon handles once, on first use of the class, and shared by all nodes and
        /// renderers.
        /// </summary>
        static Image iMAGECHECKED = Bitmap.FromHicon(Resources.Checked.Handle);
        static Image iMAGEUNCHECKED = Bitmap.FromHicon(Resources.Unchecked.Handle);
        static Image iMAGEDISABLEDUNCHECKED = Bitmap.FromHicon(Resources.Disabled_Unchecked.Handle);
        static Image iMAGEINDETERMINATE = Bitmap.FromHicon(Resources.Indeterminate.Handle);
        /// <summary>
        /// Matched as substrings of item ids, not as whole ids, so any id that contains an entry
        /// and the vendor string counts as locked.
        /// </summary>
        static List<string> supportedLiberary = new List<string> { "CmpErrMng", "CmpRTEXShm", "CmpStateMng", "CmpSysDataMng", "IoDrvRTEX", "Lorvolin_GM_System", "LorvolinOriginalLibrary", "SM3_Drive_RTEX_Lorvolin", "CmpTimeMng", "SoftMotion_BusTaskInterval", "CmpPGShm", "Lorvolin_ETC", "Lorvolin_MC", "Lorvolin_PG" };
        static List<string> removedCompany = new List<string> { "(3S - Smart Software Solutions GmbH)", "(System)", "(CAA Technical Workgroup)", "(Intern)", "(Lorvolin Corporation)", "(CODESYS)", "(Lorvolin Industry)" };

        internal static List<string> SupportedLiberary
        {
            get { return supportedLiberary; }
        }

        internal static List<string> RemovedCompany
        {
            get { return removedCompany; }
        }

        internal static Image IMAGEUNCHECKED
        {
            get { return iMAGEUNCHECKED; }
        }

        internal static Image IMAGEDISABLEDUNCHECKED
        {
            get { return iMAGEDISABLEDUNCHECKED; }
        }

        internal static Image IMAGEINDETERMINATE
        {
            get { return iMAGEINDETERMINATE; }
        }

        internal static Image IMAGECHECKED
        {
            get { return iMAGECHECKED; }
        }

        internal static Guid GUIDPERSISTENCE { get { return GUIDPERSISTENCEValue; } }
    }
}
