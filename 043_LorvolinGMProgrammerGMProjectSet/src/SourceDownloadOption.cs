/*
 * Persists the source-download timing and exposes the options page that edits it.
 * ProjectOptionsHelper keeps two integer values under one user-level subkey: the newer
 * SourceDownloadTiming2 and the older SourceDownloadTiming, and every write updates both.
 * SourceDownloadOptionEditor creates a SourceDownloadOptionControl and hands Save to it.
 */
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;
using static _3S.ElreVia.Core.SystemInstances;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
	internal static class ProjectOptionsHelper
	{
        private static readonly string SUBKEY = "{FE9F63D4-9E34-43ce-9322-D46747A00F33}";
        private static readonly string SOURCEDOWNLOADTIMING = "SourceDownloadTiming";
        private static readonly string SOURCEDOWNLOADTIMING2 = "SourceDownloadTiming2";

		/// <summary>
		/// The read prefers the new key, then falls back to the old one, then to 3. For example,
		/// with only the old key holding 1 it returns 1, and with neither key present it returns 3.
		/// </summary>
		public static int SourceDownloadTiming2
		{
			get
			{
				if (OptionKey.HasValue(SOURCEDOWNLOADTIMING2, typeof(int)))
					return (int)OptionKey[SOURCEDOWNLOADTIMING2];
				else
					return OptionKey.HasValue(SOURCEDOWNLOADTIMING, typeof(int)) ? (int)OptionKey[SOURCEDOWNLOADTIMING] : 3;
			}
			set
			{
				// The old key gets the same value for 4 or less, and 2 for anything above 4.
				// Setting 5 stores 5 and 2; setting 3 stores 3 in both.
				OptionKey[SOURCEDOWNLOADTIMING2] = value;

				//•K‚¸Ž©“®Ý’è‚Ìê‡‚Í2‚2‚Æ‚µs‚¤i‰ß‹Ž‚Ì‚Æ‚Ì””‚ªØ‚êŸ‘ÖŽc‚èj
				if( value > 4 )
				{
					OptionKey[SOURCEDOWNLOADTIMING] = 2;
				}
				else
				{
					OptionKey[SOURCEDOWNLOADTIMING] = value;
				}
			}
		}

        static private IOptionKey OptionKey
        {
            // This uses CreateSubKey on every access, so even a read creates the subkey if it is
            // absent.
            get { return OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(SUBKEY); }
        }
	}

    [TypeGuid("{4B313A1D-4B81-4D7C-A81D-87C6237CCABD}")]
    public class SourceDownloadOptionEditor : IOptionEditor
    {
        #region IOptionEditor ƒƒ“ƒo

        public OptionRoot OptionRoot => OptionRoot.User;

        public string Name => GMCommon.Properties.Resources.SourceDownloadOptionName;

        public string Description => GMCommon.Properties.Resources.SourceDownloadOptionDescription;

        public Icon SmallIcon => Properties.Resources.SourceDownload;

        public Icon LargeIcon => SmallIcon;

        public Control CreateControl()
        {
            return new SourceDownloadOptionControl();
        }

        /// <summary>
        /// I—¹‚·‚é‚ÆŒÄ‚Î‚ê‚Ü‚·
        /// </summary>
        public bool Save(Control control, ref string stMessage, ref Control failedControl)
        {
           // The cast requires the control from CreateControl. The result is the control's Save,
           // and stMessage and failedControl are left unchanged here.
           return ((SourceDownloadOptionControl)control).Save();
            
        }

        #endregion
    }
}
