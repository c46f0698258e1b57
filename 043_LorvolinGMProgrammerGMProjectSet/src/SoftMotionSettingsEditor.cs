/*
 * Registers the user-level SoftMotion settings page. It exposes its name, description and icon
 * from resources, creates a SoftMotionSetting control, and on Save passes that control to its
 * Validate method.
 */
using System.Drawing;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    [TypeGuid("{7BD37A04-5093-4552-9E02-6407C629606E}")]
    public class SoftMotionSettingsEditor : IOptionEditor
    {
        #region IOptionEditor ƒƒ“ƒo

        public OptionRoot OptionRoot
        {
            get
            {
                return OptionRoot.User;
            }
        }

        public string Name
        {
            get
            {
                return GMCommon.Properties.Resources.SoftMotionSettingsName;
            }
        }

        public string Description
        {
            get
            {
                return GMCommon.Properties.Resources.SoftMotionSettingsDes;
            }
        }

        public Icon SmallIcon
        {
            get
            {
                return Properties.Resources.SoftMotion;
            }
        }

        public Icon LargeIcon
        {
            get
            {
                return SmallIcon;
            }
        }

        public Control CreateControl()
        {
            return new SoftMotionOptionEditor.SoftMotionSetting();
        }

        /// <summary>
        /// I—¹‚·‚é‚ÆŒÄ‚Î‚ê‚Ü‚·
        /// </summary>
        public bool Save(Control control, ref string stMessage, ref Control failedControl)
        {
            // Save stores nothing itself. The boolean result, the message and the failed control
            // all come from the control's Validate. The cast requires the control returned by
            // CreateControl, or it throws InvalidCastException.
            return ((SoftMotionOptionEditor.SoftMotionSetting)control).Validate(ref stMessage, ref failedControl);
        }
        #endregion
    }
}
