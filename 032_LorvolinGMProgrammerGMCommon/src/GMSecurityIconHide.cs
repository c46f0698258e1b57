/*
 * Customizes the status field identified by GMProgrammerGuidDefine.GUIDSTATUSFIELD so that it is
 * hidden. Its colors, width and double-click command pass through from the original field
 * unchanged.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using System;
using System.Drawing;
using _3S.ElreVia.Core.Commands;

namespace Lorvolin.GMProgrammer.GMCommon
{
    [TypeGuid("{CE5EA722-B92D-4F8D-BD23-4290B0AF065A}")]
    public class GMSecurityIconHide : ICustomizedStatusField
    {
        public Guid OriginalStatusFieldGuid
        {
            get
            {
                return GMProgrammerGuidDefine.GUIDSTATUSFIELD;
            }
        }

        public Color GetBackColor(IStatusField originalStatusField)
        {
            return originalStatusField.BackColor;
        }

        public ICommand GetDoubleClickCommand(IStatusField originalStatusField)
        {
            return originalStatusField.DoubleClickCommand;
        }

        public Color GetForeColor(IStatusField originalStatusField)
        {
            return originalStatusField.ForeColor;
        }

        public int GetWidth(IStatusField originalStatusField)
        {
            return originalStatusField.Width;
        }

        /// <summary>
        /// Always false, which hides the field whatever its state; the other members only mirror
        /// the original field.
        /// </summary>
        public bool IsVisible(IStatusField originalStatusField)
        {
            return false;
        }
    }
}
