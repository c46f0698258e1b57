using System;

using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning
{
	/// <summary>
	/// Every device must have this to display the dialog that is usually displayed in the Dialog tab.
	/// </summary>
	public class CommissioningEditor : IConnectorEditor, IBaseDeviceEditor, IDisposable
	{
		CommissioningPage page1;
		#region IConnectorEditor Members

		public IConnectorEditorFrame ConnectorEditorFrame { get; set; }	//set once after creation

		public int ConnectorId { get; set; } //set once after creation
		
		#endregion

		#region IBaseDeviceEditor
		/// <summary>
		/// Show the tab "Generic" (driver settings from xml).
		/// </summary>
		public bool HideGenericEditor
		{
			get { return false; }
		}

		public IEditorPage[] Pages
		{
			get
			{
				CreatePage();
				return new IEditorPage[] { page1 };
			}
		}
		#endregion

		/// <summary>
		/// Do not hide variables from parent device. For IO-editors.
		/// </summary>
		public HideParameterDelegate GetParameterFilter()
		{
			// Null means no parameter filter is applied.
			return null;
		}

		public void Reload()
		{
			CreatePage();
			page1.Reload();
		}

		/// <summary>
		/// Get GUID of compiled, executed I/O/Div. application.
		/// </summary>
		public Guid GetAppGuid()
		{
			Guid app = Guid.Empty;
			IMetaObject host = GetHost();
			if (host != null)
			{
				IDeviceObject2 deviceObj2 = host.Object as IDeviceObject2;
				if (deviceObj2 != null)
				{
					IDriverInfo2 driverInfo2 = deviceObj2.DriverInfo as IDriverInfo2;
					if (driverInfo2 != null)
					{
						app = driverInfo2.IoApplication; //Configuration of I/O/Div-Configurator selected here
					}
				}
			}
			// When the device gives no I/O application, or host, device or driver info is missing,
			// the project's active application is used; with no primary project the result stays
			// Guid.Empty.
			if (app == Guid.Empty)	//null or connector (CAA Device Editor.pdf)
			{
				IProject project = SystemInstances.Engine.Projects.PrimaryProject;
				if (project != null)
					app = project.ActiveApplication; //Saved with project. Active when nothing else selected
			}
			return app;
		}

		/// <summary>
		/// IConnector3 of current editor.
		/// Get in editors as needed.
		/// </summary>
		public IConnector3 GetConnector3(bool bToModify)
		{
			// Returns null until the frame has been set after creation.
			if (ConnectorEditorFrame == null)
				return null;
			return ConnectorEditorFrame.GetConnector(ConnectorId, bToModify) as IConnector3;
		}

		/// <summary>
		/// Master device.
		/// Get in editors as needed.
		/// </summary>
		public IDeviceObject GetDevice(bool bToModify)
		{
			if (ConnectorEditorFrame == null)
				return null;
			return ConnectorEditorFrame.GetAssociatedDeviceObject(bToModify);
		}

		public void Save(bool bCommit)
		{
			CreatePage();
			page1.Save(bCommit); //Only true if focus already in this editor
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only a page that was created gets disposed; with disposing false nothing is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && page1 != null)
			{
				page1.Dispose();
			}
		}
		#endregion

		/// <summary>
		/// Pages, Reload and Save may come in any order, so each creates the page on demand; one
		/// page instance is reused.
		/// </summary>
		private void CreatePage()
		{
			if (page1 == null)
			{
				page1 = new CommissioningPage(this);
			}
		}

		private IMetaObject GetHost()
		{
			// A null connector leaves host null, so GetAppGuid falls back to the project's active
			// application.
			IConnector3 connector = GetConnector3(false);	//Can be null on project / device settings (FileWatcher -> object collection changed)
			IMetaObject host = null;
			if (connector != null)
			{
				IDeviceObject parent = connector.GetHost();
				if (parent != null)
				{
					host = parent.MetaObject;
				}
			}
			return host;
		}
	}
}
