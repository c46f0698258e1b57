/*
 * Picks the custom connector editor for a connector from the connector's module type and the
 * device's identification type and id. Create and GetMatch test the same two cases, both needing
 * device type 40000: module 50012 with id "16A9 0100" gets the CPUIO editor, and module 50014 with
 * id "16A9 0120" gets the HSC editor. GetMatch returns 200 in exactly the cases where Create
 * returns an editor, so the two methods must be changed together or GetMatch would claim
 * connectors Create cannot serve.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMMainUnit
{
    [TypeGuid("{EFB9B901-FE46-42A4-A080-FE4871720D97}")]
    public class ConnectorEditorFactory : IConnectorEditorFactory
    {
        #region IConnectorEditorFactory メンバ

        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector,
            HideParameterDelegate paramFilter)
        {
            if (connector.ModuleType == 50012)
            {
                // The id comparison ignores case, so "16a9 0100" also matches, and a null id
                // simply fails the test.
                if (deviceObject.DeviceIdentification.Type == 40000 &&
                    "16A9 0100".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return new CPUIO.ConnectorEditor();
                }
            }
            else if (connector.ModuleType == 50014)
            {
                if (deviceObject.DeviceIdentification.Type == 40000 &&
                    "16A9 0120".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return new HSC.ConnectorEditor();
                }
            }
            return null;
        }

        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            if (connector.ModuleType == 50012)
            {
                if (deviceObject.DeviceIdentification.Type == 40000 &&
                    "16A9 0100".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return 200;
                }
            }
            else if (connector.ModuleType == 50014)
            {
                if (deviceObject.DeviceIdentification.Type == 40000 &&
                    "16A9 0120".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return 200;
                }
            }
            return -1;
        }

        #endregion
    }
}
