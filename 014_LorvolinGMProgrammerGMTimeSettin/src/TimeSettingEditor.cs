/*
 * Supplies a connector editor that shows a single time-setting page, plus a factory that builds
 * the editor only for connectors and devices matching fixed module type, device type and
 * identifier values. GetMatch applies the same test as Create and scores a match as 200 and
 * anything else as -1. The editor creates its page lazily in Reload, so Pages is empty until
 * Reload has run. Dispose stops the page's asynchronous work before disposing it.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;


namespace Lorvolin.GMProgrammer.GMTimeSetting
{
	class TimeSettingEditor : IConnectorEditor
	{
		/// <summary>
		/// Stays null until Reload creates it; Pages and Dispose both check for that case.
		/// </summary>
		private TimeSettingPage timeSettingPage = null;

		public bool HideGenericEditor { get { return false; } }

		public IEditorPage[] Pages
		{
			get
			{
				// Before the first Reload this returns an empty array rather than null.
				if (timeSettingPage != null)
				{
					return new IEditorPage[] { timeSettingPage };
				}
				else
				{
					return new IEditorPage[] {  };
				}
			}
		}

		public int ConnectorId { get; set; }


		public IConnectorEditorFrame ConnectorEditorFrame { get; set; }

		public HideParameterDelegate GetParameterFilter()
		{
			return null;
		}

		public void Reload()
		{
			// Later Reload calls keep the existing page instead of replacing it.
			if (timeSettingPage == null)
			{
				timeSettingPage = new TimeSettingPage();
			}
		}

		public void Save(bool bCommit)
		{
		}

		public void Dispose()
		{
			if (timeSettingPage == null)
			{
				return;
			}
			// EndAsync runs first, so the page's asynchronous work is stopped while the page is
			// still undisposed.
			timeSettingPage.EndAsync();
			timeSettingPage.Dispose();
		}
	}

	[TypeGuid("{0DEF3235-9976-4474-A337-CB9CB54EEB83}")]
	public class TimeSettingEditorFactory : IConnectorEditorFactory
	{
		public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
		{
			// All three tests must hold: module type, device type, and an Id equal to one of the
			// five strings ignoring case, so "16a9 0006" also matches. The cast throws
			// InvalidCastException if deviceObject is not an IDeviceObject5.
			if (connector.ModuleType == 256)
			{
				if (
					((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 &&
					(
						("16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
					)
					)
						return new TimeSettingEditor();
			}

			// Returned for any connector or device outside the set tested above.
			return null;
		}

		public int GetMatch(IDeviceObject deviceObject, IConnector connector)
		{
			// Same test as Create, so a connector that scores 200 here is exactly one that Create
			// builds an editor for.
			if (connector.ModuleType == 256)
			{
				if (
					((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 &&
					(
						("16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ||
						("16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
					)
				)
					return 200;
			}

			return -1;
		}
	}
}
