/*
 * Replaces the standard show-security-screen command while passing almost every query and UI
 * notification straight through to the original command. Only two members add behaviour.
 * ExecuteBatch ignores its arguments and opens the security screen view through the engine's
 * frame. IsVisible hides the command unless security screen tab providers exist, the device
 * version check passes and the original command is itself visible.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    #region Using directives

    using System.Drawing;
    using System.Linq;

    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Commands;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.DeviceObject;

    using Lorvolin.GMProgrammer.GMCommon;

    #endregion

    /**
	 * Customized standard command that opens the security screen.
	 */
    [TypeGuid("{AE306E3E-59D2-492C-BBE2-A689D9BC96CE}")]
    public class ShowSecurityScreenCommand : ICustomizedStandardCommand
    {
        #region ICustomizedCommand Members

        /// <summary>
        /// Ties this customization to the standard command that the shared GUID definitions
        /// identify.
        /// </summary>
        public System.Guid OriginalCommandGuid
        {
            get
            {
                return GMProgrammerGuidDefine.SHOWSECURITYSCREENCOMMAND;
            }
        }

        public void AddedToUI(ICommand original)
        {
            original.AddedToUI();
        }

        public string[] CreateBatchArguments(bool isInvokedByContextMenu, IStandardCommand original)
        {
            return original.CreateBatchArguments();
        }

        public void ExecuteBatch(string[] listArgument, ICommand original)
        {
            // Without a frame there is nowhere to show a view, so the command does nothing.
            if (SystemInstances.Engine.Frame != null)
            {
                SystemInstances.Engine.Frame.OpenView(SecurityViewFactory.SecurityScreenFactory, null);
            }

        }

        public string[] GetBatchCommand(ICommand original)
        {
            return original.BatchCommand;
        }

        public System.Guid GetCategory(ICommand original)
        {
            return original.Category;
        }

        public string GetDescription(ICommand original)
        {
            return original.Description;
        }

        public bool GetEnabled(ICommand original)
        {
            return original.Enabled;
        }

        public Icon GetLargeIcon(ICommand original)
        {
            return original.LargeIcon;
        }

        public string GetName(ICommand original)
        {
            return original.Name;
        }

        public Icon GetSmallIcon(ICommand original)
        {
            return original.SmallIcon;
        }

        public string GetToolTipText(ICommand original)
        {
            return original.ToolTipText;
        }

        public bool IsVisible(bool isContextMenu, ICommand original)
        {            
            // The && chain short-circuits from left to right, so with no security tab providers
            // the version check and the original's visibility are never consulted. The provider
            // sequence is requested twice for the first test, and the version check is given no
            // device object.
            return (APEnvironment.TryCreateFirstCreateISecurityScreenTabProvider().ToList() != null && APEnvironment.TryCreateFirstCreateISecurityScreenTabProvider().ToList().Count > 0)
                && GMCommonUtil.CheckDeviceVersion((IDeviceObject)null)
                && original.IsVisible(isContextMenu);
        }

        public void RemovedFromUI(ICommand original)
        {
            original.RemovedFromUI();
        }

        #endregion
    }
}
