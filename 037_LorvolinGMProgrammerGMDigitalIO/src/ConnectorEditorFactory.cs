/*
 * Picks the connector editor for a device and connector from the device identification type and Id
 * and the connector module type. Create and GetMatch run the same two-branch test, so GetMatch
 * returns 200 exactly when Create returns an editor, and -1 when Create returns null. The first
 * branch covers module types 50020, 50023 and 50024 with device type 40000 and one of three Ids,
 * and gives the DigitalIO editor. Otherwise the (type, Id) pair must map in
 * SLOTDEVICEMODULETYPEDICTIONARY to the connector's module type, giving the SerialCom editor for
 * three Ids and the AnalogPulseIO editor for the rest.
 */
using System;

using _3S.ElreVia.Core.Components;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

using Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO;
using Lorvolin.GMProgrammer.GMDigitalIO.DigitalIO;
using Lorvolin.GMProgrammer.GMDigitalIO.SerialCom;

using static Lorvolin.GMProgrammer.GMCommon.GMProgrammerDefine;

namespace Lorvolin.GMProgrammer.GMDigitalIO
{
    /// <summary>
    /// ConnectorEditorFactory
    /// </summary>
    [TypeGuid("{039BD6DF-3189-4D4E-82B5-D27D43C2BB26}")]
    public class ConnectorEditorFactory : IConnectorEditorFactory
    {
        /// <summary>
        /// インターフェース、ハードウェア一覧から取得したIDの判定
        /// </summary>
        /// <param name="deviceObject"></param>
        /// <returns>判定結果。該当しない場合はnull</returns>
        public IConnectorEditor Create(IDeviceObject deviceObject, IConnector connector, HideParameterDelegate paramFilter)
        {
            //DeviceObjectのタイプ、IDをチェックしてハンドルするエディタクラスを決定します。
            var type = deviceObject.DeviceIdentification.Type;
            // The Id is upper-cased so that the dictionary key and the SerialCom Id checks below
            // match whatever case the Id is stored in.
            var id = deviceObject.DeviceIdentification.Id.ToUpper();
            var moduleType = connector.ModuleType;

            // Tuple compares by value, so a freshly built pair finds an equal key in the
            // dictionary.
            Tuple<int, string> typeTarget = Tuple.Create(type, id);

            // Once the module type is one of these three, the dictionary branch is skipped even
            // when the device check fails, so such a connector on any other device gets null.
            if (connector.ModuleType == 50020 || connector.ModuleType == 50023 || connector.ModuleType == 50024)
            {
                if ((deviceObject.DeviceIdentification.Type == 40000 && "16A9 0200".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)) || (deviceObject.DeviceIdentification.Type == 40000 && "16A9 0206".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)) || (deviceObject.DeviceIdentification.Type == 40000 && "16A9 0207".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    return new DigitalIO.ConnectorEditor();
                }
            }
            else if (typeTarget != null && SLOTDEVICEMODULETYPEDICTIONARY.ContainsKey(typeTarget) && SLOTDEVICEMODULETYPEDICTIONARY[typeTarget] == moduleType)
            {
                // Item2 is the upper-cased Id, so these case-sensitive comparisons still match an
                // Id stored in lower case.
                if (typeTarget.Item2.Equals("16A9 0801") || typeTarget.Item2.Equals("16A9 0804") || typeTarget.Item2.Equals("16A9 0805"))
                {
                    return new SerialCom.ConnectorEditor();
                }
                else
                {
                    return new AnalogPulseIO.ConnectorEditor();
                }
            }

            // Null tells the caller that this factory has no editor for the combination.
            return null;
        }

        /// <summary>
        /// 對象設備的優先順序
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        public int GetMatch(IDeviceObject deviceObject, IConnector connector)
        {
            //DeviceObjectのタイプ、IDをチェックしてハンドルするエディタクラスを決定します。
            var type = deviceObject.DeviceIdentification.Type;
            var id = deviceObject.DeviceIdentification.Id.ToUpper();
            var moduleType = connector.ModuleType;

            Tuple<int, string> typeTarget = Tuple.Create(type, id);
            // This is the same test as in Create, so the two must change together or the priority
            // and the created editor disagree.
            if (connector.ModuleType == 50020 || connector.ModuleType == 50023 || connector.ModuleType == 50024)
            {
                if ((deviceObject.DeviceIdentification.Type == 40000 && "16A9 0200".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)) || (deviceObject.DeviceIdentification.Type == 40000 && "16A9 0206".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)) || (deviceObject.DeviceIdentification.Type == 40000 && "16A9 0207".Equals(deviceObject.DeviceIdentification.Id, StringComparison.OrdinalIgnoreCase)))
                {
                    return 200;
                }
            }
            else if (typeTarget != null && SLOTDEVICEMODULETYPEDICTIONARY.ContainsKey(typeTarget) && SLOTDEVICEMODULETYPEDICTIONARY[typeTarget] == moduleType)
            {
                return 200;
            }

            return -1;
        }
    }
}
