/*
 * Offers the homing page editor for a device connector only when the connector and the device both
 * carry the A5N module type and the device has one of two listed IDs. GetMatch and Create use the
 * same check, so GetMatch never reports 200 for a connector that Create would refuse.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace Lorvolin.GMProgrammer.GMRTEX.HomingEditor
{
    #region Factory
    [TypeGuid("{78C29859-868C-4D48-934A-DFB8B3C4BDF6}")]
    public class HomingEditorFactory : IConnectorEditorFactory
    {
        /// <summary>
        /// Returns null instead of throwing when the device does not match.
        /// </summary>
        public IConnectorEditor Create(IDeviceObject deviceObject, _3S.ElreVia.DeviceObject.IConnector connector, HideParameterDelegate paramFilter)
        {
            if (IsMatchDevice(deviceObject, connector))
            {
                return new HomingPageEditor();
            }

            return null;
        }

        public int GetMatch(IDeviceObject deviceObject, _3S.ElreVia.DeviceObject.IConnector connector)
        {
            if (IsMatchDevice(deviceObject, connector))
            {
                // A matching device gets 200, and any other device gets -1.
                return 200;
            }
            else
            {
                return -1;
            }
        }

        private bool IsMatchDevice(IDeviceObject deviceObject, _3S.ElreVia.DeviceObject.IConnector connector)
        {
            // The connector and the device identification must both carry A5NModuleType (0x0405).
            // A6N devices, with module type 0x0406, fall through to false.
            if (connector.ModuleType == Constants.A5NModuleType)
            {
                if (deviceObject.DeviceIdentification.Type == Constants.A5NModuleType && deviceObject.DeviceIdentification.Id == "16A9 5020")
                {
                    return true;
                }
                else if (deviceObject.DeviceIdentification.Type == Constants.A5NModuleType && deviceObject.DeviceIdentification.Id == "16A9 5021")
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

}
