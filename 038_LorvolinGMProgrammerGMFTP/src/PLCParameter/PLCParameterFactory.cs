/*
 * Decides whether the PLC parameter editor applies to a device connector, and builds that editor.
 * GetMatch scores the connector and Create returns the editor. Both methods use the same test:
 * connector ModuleType 256, device identification Type 4102 with an Id from five listed strings,
 * and a passing GMCommonUtil.CheckDeviceVersion. A change to the test in one method must be copied
 * to the other, or the score and the editor will disagree.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMFTP.PLCParameter
{
    [TypeGuid("{CB1968CB-51AA-46BE-B3B4-6F4A4D5FC53E}")]
    public class PLCParameterFactory : IConnectorEditorFactory
    {
        /// <summary>
        /// Returns a new PLCParameterEditor only when every condition holds. Every other path
        /// returns null.
        /// </summary>
        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            // Any other module type skips the device checks and falls through to null.
            if (connector.ModuleType == 256)
            {
                // && binds tighter than ||, so each line pairs Type 4102 with one Id. Ids are
                // compared ordinally, ignoring case: Type 4102 with Id "16a9 0006" passes on the
                // third line, while Id "16A9 0003" passes none of them. The direct casts throw
                // InvalidCastException if deviceObject does not implement IDeviceObject5.
                if (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // A listed device still gets null when the version check fails.
                    return (GMCommonUtil.CheckDeviceVersion(deviceObject)) ? (IConnectorEditor)new PLCParameterEditor() : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Scores the same test as Create, returning an integer instead of an editor.
        /// </summary>
        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            if (connector.ModuleType == 256)
            {
                if (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // 200 signals a match. Here and at the final return, -1 signals no match,
                    // which corresponds to the null results of Create.
                    return (GMCommonUtil.CheckDeviceVersion(deviceObject)) ? 200 : -1;
                }
            }
            return -1;
        }
    }
}
