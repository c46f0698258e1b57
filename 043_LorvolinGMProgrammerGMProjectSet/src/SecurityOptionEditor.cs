/*
 * Registers a user-level security options page. CreateControl builds an EncryptionOptionControl,
 * and the host later passes that same control back to Save, which hands the work to the control's
 * own Save.
 */
using System.Drawing;
using System.Windows.Forms;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    [TypeGuid("{3F57AA05-1C47-40C4-A634-411965B45705}")]
    public class SecurityOptionEditor : IOptionEditor
    {
        #region IOptionEditor ƒƒ“ƒo

        public OptionRoot OptionRoot => OptionRoot.User;

        public Icon LargeIcon => SmallIcon;

        public string Description => GMCommon.Properties.Resources.SecurityOptionEditorDescription;

        public string Name => GMCommon.Properties.Resources.SecurityOptionEditorName;

        public Icon SmallIcon => Properties.Resources.SecuritySmall;

        public Control CreateControl()
        {
            return new EncryptionOptionControl();
        }


        public bool Save(Control control, ref string stMessage, ref Control failedControl)
        {
             // The cast requires the control made by CreateControl; any other control throws
             // InvalidCastException. The message and failed control are filled in by the control.
             return ((EncryptionOptionControl)control).Save(ref stMessage,  ref failedControl);

        }

        #endregion
    }
}
