/*
 * Supplies the security screen view to the environment. The name and description come from the
 * shared resources, both icon sizes use the same cyber security icon, and each Create call builds
 * a new SecurityScreen.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    #region Using directives
    using System;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Views;
    using _3S.ElreVia.Core.Components;
    using Lorvolin.GMProgrammer.GMCommon;
    using Lorvolin.GMProgrammer.GMCommon.Properties;
    using System.Drawing;
    #endregion

    [TypeGuid("{7547D5C0-F9D0-49CE-858B-AFBAD7C56A1F}")]
    public class SecurityViewFactory : IViewFactory
    {
        /// <summary>
        /// ShowSecurityScreenCommand passes this identifier to OpenView to open the screen. It is
        /// read from the shared GUID definitions, not from this class's TypeGuid attribute.
        /// </summary>
        internal readonly static Guid SecurityScreenFactory = GMProgrammerGuidDefine.GMFACTORYSECURITYSCREEN;

        public string Description
        {
            get
            {
                return Resources.SecurityScreenDescription;
            }
        }

        public string Name
        {
            get
            {
                return Resources.SecurityScreenName;
            }
        }

        public System.Drawing.Icon LargeIcon
        {
            get
            {
                return SmallIcon;
            }
        }

        public System.Drawing.Icon SmallIcon
        {
            get
            {
                return Resources.IconSecurityCyberScreen;
            }
        }

        public IView Create()
        {
            return new SecurityScreen();
        }
    }
}
