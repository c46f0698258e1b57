/*
 * Offers InitialConfigEditor only for a connector of module type 1027 on a GM1P device. The
 * device's non-simulated identification must also have type 1027 and an id found in GM1PAXISID.
 * Create and GetMatch apply the same test, so a score of 200 goes with a new editor, and -1 with
 * null.
 */
using System;
using System.Linq;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMInitialConfiguration
{
    [TypeGuidAttribute("{D7FBF092-C913-49E0-9589-B5A3C7D241C4}")]
    public class InitialConfigEditorFactory : IConnectorEditorFactory
    {
        public IConnectorEditor Create(
            IDeviceObject deviceObject, 
            IConnector connector, 
            HideParameterDelegate paramFilter)
        {
            // Initial Configuration chi ap dung cho truc cua GM1P (type id == 1027)
            if (GMObjectsHelper.IsGM1PDevice() && connector.ModuleType == 1027)
            {
                // The IDeviceObject5 cast throws InvalidCastException for a device object that
                // does not implement that interface.
                string deviceIdValue = ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id;
                int deviceIdType = ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type;
                if (deviceIdType == 1027
                    && GMProgrammerDefine.GM1PAXISID.Contains(deviceIdValue))
                {
                    // Each successful call returns a new editor with no page until its Reload is
                    // called.
                    return new InitialConfigEditor();
                }
            }
            return null;
        }

        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            // Initial Configuration chi ap dung cho truc cua GM1P (type id == 1027)
            if (GMObjectsHelper.IsGM1PDevice() && connector.ModuleType == 1027)
            {
                string deviceIdValue = ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id;
                int deviceIdType = ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type;
                if (deviceIdType == 1027
                    && GMProgrammerDefine.GM1PAXISID.Contains(deviceIdValue))
                {
                    // Returned under exactly the conditions in which Create builds an editor.
                    return 200;
                }
            }
            // Any other device, connector type, identification type or id gives -1.
            return -1;
        }
    }
}
