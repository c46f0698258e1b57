/*
 * Provides a command that opens the SSL/TLS certificate management dialog, hidden in context menus
 * and enabled only when GMObjectsHelper.IsOnlineDevice and GMCommonUtil.CheckDeviceVersion both
 * return true. Running it takes no arguments, calls OnlineCommunications.CanConnectDevice and
 * shows the dialog modally only if that call returns true.
 */
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

using System;
using System.Drawing;

namespace Lorvolin.GMProgrammer.GMFTP.SSLTLS
{
	[TypeGuid("{9A03A975-7A42-4590-8849-C25653EAE9D7}")]

	public class SSLTLSCertManCommand : IStandardCommand
	{
		public Guid Category
		{
			get { return GMProgrammerGuidDefine.GUIDONLINECOMMANDCATEGORY; }
		}

		public string Name { get { return Resources.SSLTLC_CERT_CMD; } }
		public string Description { get { return Resources.SSLTLC_CERT_CMD; } }
		public string ToolTipText { get { return Resources.SSLTLC_CERT_CMD; } }
		public Icon SmallIcon { get { return null; } }
		public Icon LargeIcon { get { return SmallIcon; } }

		public bool Enabled
		{
			// The cast gives the null argument the IDeviceObject type, so overload resolution
			// picks that parameter type.
			get { return GMObjectsHelper.IsOnlineDevice() && GMCommonUtil.CheckDeviceVersion((IDeviceObject)null); }
		}

		public string[] BatchCommand
		{
			get
			{
				return new string[] {
				"GM Programmer",
				"GM Cert Command"
				};
			}
		}

		public void AddedToUI() { }

		public string[] CreateBatchArguments()
		{
			return new string[0];
		}

		public void ExecuteBatch(string[] arguments)
		{
			if (arguments == null)
				throw new ArgumentNullException("arguments");

			if (arguments.Length < 0)
				throw new BatchTooFewArgumentsException(BatchCommand, arguments.Length, 0);

			// Any argument at all throws, so only an empty array gets past this point.
			if (arguments.Length != 0)
				throw new BatchTooManyArgumentsException(BatchCommand, arguments.Length, 0);

			// On true, CanConnectDevice has shared-connected the root device of the active
			// application and does not disconnect it; on false, no dialog appears.
			if (OnlineCommunications.CanConnectDevice())
			{
				// ssl/tls certificate download dialog box
				SSLTLSCertManageDialog sslTlsCertManDlg = new SSLTLSCertManageDialog();

				sslTlsCertManDlg.ShowDialog();
			}
		}

		public bool IsVisible(bool bContextMenu)
		{
			return !bContextMenu;
		}

		public void RemovedFromUI() { }
	}
}
