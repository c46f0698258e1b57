/*
 * Supplies the PLC shell page editor for a device connector. Create and GetMatch apply the same
 * test: the connector's module type is 256, the device identification (without simulation) has
 * type 4102, and its id is one of five listed strings. GetMatch reports 200 when that test holds,
 * and Create then returns a new PLCShellPageEditor. The two conditions are copies, so any id added
 * or removed must change in both.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using System;

namespace Lorvolin.GMProgrammer.GMPLCShell
{
    [TypeGuid("{6514318E-D6CA-4C75-8F53-F05C317E8FE6}")]
    public class PLCShellEditorFactory : IConnectorEditorFactory
    {
        /// <summary>
        /// 生成编辑器
        /// </summary>
        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            // Because && short-circuits, the IDeviceObject5 casts run only once ModuleType is 256.
            // The cast throws InvalidCastException if deviceObject doesn't implement that
            // interface. Ids are compared ordinally ignoring case, so "16a9 0006" matches "16A9
            // 0006".
            if (connector.ModuleType == 256 
                &&( (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) 
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase)) ) )
                return new PLCShellPageEditor();
            // This is the result for any connector or device that fails the test, including type
            // 4102 with an unlisted id.
            return null;
        }


        /// <summary>
        /// 匹配PLCShell
        /// </summary>
        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            // This repeats Create's test, so a match here always means Create yields an editor.
            if (connector.ModuleType == 256
                && ((((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0001".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0002".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0006".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0007".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))
                || (((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Type == 4102 && "16A9 0008".Equals(((IDeviceObject5)deviceObject).DeviceIdentificationNoSimulation.Id, StringComparison.OrdinalIgnoreCase))))
                return 100 + 100;
            // A match returns 200 (100 + 100) and anything else returns -1.
            return -1;
        }
    }
}
