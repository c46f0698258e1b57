/*
 * Decides whether the PLC setting editor applies to a device connector, and builds that editor. It
 * uses the same test as the parameter editor factory: ModuleType 256, identification Type 4102
 * with one of five Id strings, and a passing GMCommonUtil.CheckDeviceVersion. Because GetMatch and
 * Create repeat this test line for line, editing one without the other would give a match score
 * with no editor, or the reverse.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System;

namespace Lorvolin.GMProgrammer.GMFTP.PLCSetting
{

    [TypeGuid("{BE9DEF02-6A23-4B49-87C6-37D14303174D}")]
    public class PLCSettingEditorFactory : IConnectorEditorFactory
    {
        /// <summary>
        /// Returns a new PLCSettingEditor when the connector and device pass every check, and null
        /// in all other cases.
        /// </summary>
        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            // A connector with any other module type never reaches the device casts and gets null.
            if(connector.ModuleType == 256)
            {
                // Each line is Type 4102 AND one Id, and the five lines are joined by OR. The
                // comparison ignores case but is otherwise exact: "16A9 0008" and "16a9 0008" both
                // pass, while "16A9 0008 " with a trailing space does not. A deviceObject that
                // does not implement IDeviceObject5 makes the cast throw InvalidCastException.
                if (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase) ||
                   ((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                {
                    // The version check is the last gate: a listed device that fails it gets null.
                    return (GMCommonUtil.CheckDeviceVersion(deviceObject)) ? (IConnectorEditor)new PLCSettingEditor() : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Repeats the test from Create and reports the result as a number.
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
                    // 200 means the factory applies. -1 means it does not, both here and at the
                    // final return.
                    return (GMCommonUtil.CheckDeviceVersion(deviceObject)) ? 200 : -1;
                }
            }
            return -1;
        }
    }
}
