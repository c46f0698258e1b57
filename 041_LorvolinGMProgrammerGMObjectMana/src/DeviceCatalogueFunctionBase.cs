/*
 * Base for device catalogue functions that build three inputs for device filtering, from either a
 * connector or a device: interface-name filters, the device identification used as context, and a
 * list of allowed device identifications. Each input has one overload for a connector and one for
 * a device. The device overload of CreateAllowOnlyDevices also appends whatever a derived class
 * returns from CreateAdditionalAllowOnlyDevices. Context lookups return null instead of throwing
 * when the object is not an IDeviceObject5.
 */
using System;
using System.Collections;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.DeviceObject;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    internal class DeviceCatalogueFunctionBase
    {
        /// <summary>
        /// Only for type 3
        /// </summary>
        /// <returns></returns>
        protected virtual IDeviceIdentification[] CreateAdditionalAllowOnlyDevices()
        {
            // Returns an empty array by default, so the device overload of CreateAllowOnlyDevices
            // yields only the connectors' own allowed devices unless a subclass overrides this.
            return new IDeviceIdentification[0];
        }
        /// <summary>
        /// 各コネクタの接続方式を機器にフィルタとして渡すインターフェースのリストを作成する。
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        /// <remarks>primaryConnector.Interfaceのみで十分だと思うが安全のため、IConnector7.AdditionalInterfaces以下も渡しておく。</remarks>
        protected string[] CreateFilter(IConnector connector)
        {
            ArrayList filters = new ArrayList();
            filters.Add(connector.Interface);
            // The primary interface always comes first, and IConnector7 connectors append their
            // extra interfaces after it. A connector with primary "A" and extras "B" and "C"
            // yields A, B, C.
            if (connector is IConnector7 connector7)
            {
                filters.AddRange(connector7.AdditionalInterfaces);
            }
            string[] filterArray = new string[filters.Count];
            filters.CopyTo(filterArray);
            return filterArray;
        }
        /// <summary>
        /// 機器に接続されているデバイスの接続方式をフィルタとして渡すインターフェースのリストを作成する。
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        protected string[] CreateFilter(IDeviceObject device)
        {
            // The argument is the current sub-object count, so a device with three children asks
            // about index 3, the position just after its last existing child.
            string[] interfaces = device.GetPossibleInterfacesForInsert(device.MetaObject.SubObjectGuids.Length);
            return interfaces;
        }
        /// <summary>
        /// コネクタから機器を取得し、機器のコンテキスト情報を作成する。
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        /// <remarks>機器のコンテキスト情報だけで十分だと思うが安全のため、コネクタのコンテキスト情報も渡しておく。</remarks>
        protected IDeviceIdentification CreateContext(IConnector connector)
        {
            // A null connector, a connector without a device, or a device that is not
            // IDeviceObject5 all end in a null context.
            return CreateContext(connector?.GetDeviceObject() as IDeviceObject5);
        }
        /// <summary>
        /// 機器のコンテキスト情報を作成する。
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        protected IDeviceIdentification CreateContext(IDeviceObject device)
        {
            return (device as IDeviceObject5)?.DeviceIdentificationNoSimulation;
        }
        /// <summary>
        /// コネクタから許可されている機器を取得する。
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        protected IDeviceIdentification[] CreateAllowOnlyDevices(IConnector connector)
        {
            // Returns null when the connector does not implement IConnector8.
            return (connector as IConnector8)?.AllowOnlyDevices;
        }
        /// <summary>
        /// コネクタから許可されている機器を取得する（機器のコネクタを複数チェックする）
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        protected IDeviceIdentification[] CreateAllowOnlyDevices(IDeviceObject device)
        {
            ArrayList allows = new ArrayList();
            // The foreach casts every connector to IConnector8, so each connector of the device
            // must implement it. Its AllowOnlyDevices must also be non-null, because
            // ArrayList.AddRange rejects null.
            foreach (IConnector8 connector in device.Connectors)
            {
                allows.AddRange(connector.AllowOnlyDevices);
            }
            allows.AddRange(CreateAdditionalAllowOnlyDevices());

            IDeviceIdentification[] allowArray = new IDeviceIdentification[allows.Count];
            allows.CopyTo(allowArray);

            return allowArray;
        }
    }
}
