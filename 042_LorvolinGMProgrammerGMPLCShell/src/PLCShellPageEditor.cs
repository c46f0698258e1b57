using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMPLCShell
{
	/// <summary>
	/// An editor for connectors of the type "PLC shell".
	/// </summary>
	public class PLCShellPageEditor : IConnectorEditor, IBaseDeviceEditor, IDisposable
	{
		#region IBaseDeviceEditor Members
		/// <summary>
		/// Reloads the contents of the PLC shell page, creating the page if necessary.
		/// </summary>
		public void Reload()
		{
			// Creates the page first, so Reload works even before Pages has been read. The page's
			// Reload has an empty body.
			CreatePage();
            this.page.Reload();
        }
        /// <summary>
        /// Saves the contents of the PLC shell page, creating the page if necessary.
        /// </summary>
        public void Save(bool bCommit)
		{
			// Creates the page first, so Save works even before Pages has been read. The page's
			// Save has an empty body.
			CreatePage();
            this.page.Save(bCommit);
        }
		/// <summary>
		/// Gets a list of items which can be edited with this editor
		/// </summary>
		/// <value>An array of <see cref="IEditorPage"/> representing the editable items</value>
		public IEditorPage[] Pages
		{
			get
			{
				// Every call returns a new array that holds the same single page instance.
				this.CreatePage();
				return new IEditorPage[] { this.page };
			}
		}
		/// <summary>
		/// Gets a delegate returning the parameters which should be hidden; this editor hides none.
		/// </summary>
		/// <returns>
		/// always null
		/// </returns>
		public HideParameterDelegate GetParameterFilter()
		{
			// Null means no parameters are filtered out.
			return null;
		}
		/// <summary>
		/// Gets the connector edited by this editor from the editor frame.
		/// </summary>
		/// <param name="bToModify">true if you intend to modify the connector.</param>
		/// <returns>an IConnector instance or null</returns>
		public IConnector3 GetConnector(bool bToModify)
		{
			// Without a frame there is nothing to look up, so null is returned.
			if (this.ConnectorEditorFrame == null)
				return null;
			return this.ConnectorEditorFrame.GetConnector(this.ConnectorId, bToModify) as IConnector3;
		}
		/// <summary>
		/// Gets the IDeviceObject associated with the connector
		/// </summary>
		/// <param name="bToModify">true if you intend to modify the device.</param>
		/// <returns>an IDeviceObject instance or null</returns>
		public IDeviceObject GetDevice(bool bToModify)
		{
			if (this.ConnectorEditorFrame == null)
				return null;
			// The page casts this result to IDeviceObject6 and treats a failed cast as not
			// connected.
			return this.ConnectorEditorFrame.GetAssociatedDeviceObject(bToModify);
		}
		/// <summary>
		/// Hides the generic parameter editor, even if the connector does not return Parameters via GetParameters
		/// </summary>
		/// <seealso cref="IConnectorEditor.HideGenericEditor"/>
		public bool HideGenericEditor
		{
			get
			{
				// False leaves the generic parameter editor visible.
				return false;
			}
		}
		#endregion

		#region ICoDeSysEditor Members
		/// <summary>
		/// Gets or sets the frame into which the editor must be embedded
		/// </summary>
		public IConnectorEditorFrame ConnectorEditorFrame { get; set; }
		#endregion

		#region IConnectorEditor Members
		/// <summary>
		/// Gets or sets the index of the connector inside the connector list of the device
		/// </summary>
		public int ConnectorId { get; set; }
		/// <summary>
		/// The reference to this editor page
		/// </summary>
        PLCShellPage page = null;
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Releases all resources used by the <see cref="PLCShellPageEditor"/> class.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
		{
			// The page is disposed only if it was created. With disposing false nothing is
			// released, because no finalizer is defined.
			if (disposing && this.page != null)
			this.page.Dispose();
			}
		#endregion

		#region Helper
		/// <summary>
		/// Creates the page.
		/// </summary>
		void CreatePage()
		{
			// One page per editor; later calls reuse it.
			if (this.page == null)
				this.page = new PLCShellPage(this);
		}
		#endregion
	}
}
