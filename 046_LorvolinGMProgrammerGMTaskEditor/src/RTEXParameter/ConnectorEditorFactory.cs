/*
 * Decides which connectors get the RTEX parameter editor. Create and GetMatch apply the same test
 * on connector module type, device type and device identifier, returning an editor or a score when
 * it passes and null or -1 otherwise.
 */
using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMTaskEditor.RTEXParameter
{
    [TypeGuid("{57790EBC-9008-404D-B1D5-2137D05A271E}")]
    public class ConnectorEditorFactory : IConnectorEditorFactory
    {
        private const int RTEXMAPPING_MODULE_ID = 8004;
        private const int RTEXPARAM_DEVICE_TYPE = 8000;
        private const string RTEXPARAM_DEVICE_REVISION = "16A9 5000";
        /// <summary>
        /// Fixed score that GetMatch returns on a match; any connector that fails the test gets -1
        /// instead.
        /// </summary>
        private const int CONNECTOR_MATCH_SCORE = 200;

        #region Implementation of IConnectorEditorFactory

        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            if (connector.ModuleType == RTEXMAPPING_MODULE_ID)
            {
                // The identifier comparison ignores case, so an Id that differs from
                // RTEXPARAM_DEVICE_REVISION only in letter case still matches. Keep this condition
                // identical to the one in GetMatch so that a connector given a score always yields
                // an editor.
                if(deviceObject.DeviceIdentification.Type == RTEXPARAM_DEVICE_TYPE && RTEXPARAM_DEVICE_REVISION.Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return new ConnectorEditor();
                }
            }

            return null;
        }

        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            if (connector.ModuleType == RTEXMAPPING_MODULE_ID)
            {
                if (deviceObject.DeviceIdentification.Type == RTEXPARAM_DEVICE_TYPE && RTEXPARAM_DEVICE_REVISION.Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase))
                {
                    return CONNECTOR_MATCH_SCORE;
                }
            }

            return -1;
        }

        #endregion
    }
}
