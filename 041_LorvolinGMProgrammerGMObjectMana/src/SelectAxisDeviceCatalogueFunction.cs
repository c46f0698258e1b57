/*
 * Supplies the device catalogue with the filter, recall context and allow list used when inserting
 * an axis device under a target that is either a connector or a device. GetFilter chooses the
 * connector or device branch from the target's runtime type and builds its three outputs with base
 * class helpers. For RTEX SoftMotion devices it widens an empty filter.
 * CreateAdditionalAllowOnlyDevices either returns two fixed identifications for the
 * softmotion51051 device or narrows the repository devices found by GetAllowDevice. The target
 * given to the constructor is the only state these methods share.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMObjectManagement.DeviceManagement.DeviceCatalogueFunction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    /// <summary>
    /// 軸デバイス枠搭載機能名
    /// </summary>
    internal class SelectAxisDeviceCatalogueFunction : DeviceCatalogueFunctionBase, IDeviceCatalogueFunction
    {

        /// <summary>
        /// 軸デバイス枠の搭載が行われるデバイスオブジェクト
        /// </summary>
        private IMetaObject targetObject = null;

        /// <summary>
        /// perform軸搭載機能クラス　コンストラクタ
        /// Constructor of perform install axis class
        /// </summary>
        public SelectAxisDeviceCatalogueFunction(IMetaObject target)
        {
            // Stored as given; GetFilter returns false when it is null or its object is neither a
            // connector nor a device.
            this.targetObject = target;
        }

        #region 機能名

        /// <summary>
        /// 機能名
        /// </summary>
        public string FunctionName { get; set; }

        #endregion 機能名

        /// <summary>
        /// デバイス搭載時の追加コンテキストメニュー
        /// Additional context menu on install axis function
        /// </summary>
        public AddDeviceContext AddDeviceContext { get => AddDeviceContext.Second; }

        /// <summary>
        /// コネクタが対象ならノード搭載モード、デバイスが対象ならデバイス搭載モードとしてフィルタ条件準備
        /// if the target is a connector, set the node install mode, if it is a device, set device install mode and set filter 
        /// </summary>
        /// <param name="filter">フィルタ条件 / filter</param>
        /// <param name="context">コンテキスト(recall条件）/ context(The condition of recall)</param>
        /// <param name="allow">allow(Adhoc条件)</param>
        /// <returns>result of filter</returns>
        public bool GetFilter(out string[] filter, out IDeviceIdentification context, out IDeviceIdentification[] allow)
        {
            // Connector targets are tested first, so an object implementing both IConnector8 and
            // IDeviceObject5 takes the node branch.
            if (this.targetObject?.Object is IConnector8 nodeTarget)
            {
                // ノード接続
                filter = CreateFilter(nodeTarget);
                context = CreateContext(nodeTarget);
                allow = CreateAllowOnlyDevices(nodeTarget);
                return true;
            }
            else if (this.targetObject?.Object is IDeviceObject5 deviceTarget)
            {
                // デバイス接続
                filter = CreateFilter(deviceTarget);
                // Only the first connector's interface is inspected; an empty filter becomes
                // {"Common.RTEX"}, while a null filter stays null.
                if (deviceTarget.Connectors[0].Interface.Contains("Common.SoftMotion.RTEX"))
                {
                    if (filter != null && filter.Length == 0)
                    {
                        filter = new string[] { "Common.RTEX" };
                    }
                }
                context = CreateContext(deviceTarget);
                allow = CreateAllowOnlyDevices(deviceTarget);
                return true;
            }
            // Out parameters must all be assigned, so the unsupported case returns nulls together
            // with false.
            filter = null;
            context = null;
            allow = null;
            return false;
        }
        /// <summary>
        /// デバイスオブジェクトに追加可能なデバイスを取得
        /// </summary>
        /// <param name="deviceObject">デバイスオブジェクト</param>
        /// <param name="deviceDescriptions">取得結果</param>
        public void GetAllowDevice(IDeviceObject deviceObject, out List<DeviceIdentification> deviceDescriptions)
        {
            // A missing repository throws rather than yielding an empty list.
            IDeviceRepository deviceRepository = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
            if (deviceRepository == null)
                throw new Exception("Device is not exist.");
            IDeviceCatalogue existedComponentControl = ComponentManager.Singleton.CreateInstance<IDeviceCatalogue>(GMProgrammerGuidDefine.GUIDDEVICEREPOSITORYCONTROL);
            // The current sub-object count is passed as the insert position, so a device with 3
            // children is queried for position 3.
            string[] possibleInterfacesForInsert = deviceObject.GetPossibleInterfacesForInsert(deviceObject.MetaObject.SubObjectGuids.Length);
            existedComponentControl.Filter = existedComponentControl.CreateChildConnectorFilter(possibleInterfacesForInsert);
            deviceDescriptions = new List<DeviceIdentification>();
            foreach (IDeviceDescription existedDevice in deviceRepository.GetAllDevices())
            {
                // When no insertable interfaces are returned, nothing is added and the caller
                // receives an empty, non-null list.
                if (possibleInterfacesForInsert != null)
                {
                    if (!existedComponentControl.Filter.Match(existedDevice))
                        continue;
                    DeviceIdentification device = new DeviceIdentification(existedDevice.DeviceIdentification);
                    deviceDescriptions.Add(device);
                }
            }
        }

        /// <summary>
        /// 基底クラスで追加された追加許可デバイスに、SM3デバイスの追加を行う
        /// </summary>
        /// <returns>追加デバイスシグネチャ</returns>
        protected override IDeviceIdentification[] CreateAdditionalAllowOnlyDevices()
        {
            if (this.targetObject.Object is IDeviceObject5 deviceTarget)
            {
                // Both branches below depend on this result; the softmotion51051 branch only
                // checks whether it is empty.
                this.GetAllowDevice(this.targetObject.Object as IDeviceObject, out List<DeviceIdentification> allowDevices);

                if (GMObjectsHelper.CheckDeviceIdentification(this.targetObject, SpecifiedObject.softmotion51051))
                {
                    // Version.Parse throws if the non-simulation version is not a valid version
                    // string.
                    Version v = Version.Parse(deviceTarget.DeviceIdentificationNoSimulation.Version);
                    // 存在しない場合にはデフォルト値で代用
                    // Substitute by default values if it doesn't exist
                    Version sm3Version = v;
                    Version sm4Version = v;
                    if (allowDevices.Count != 0)
                    {
                        if (AxisDeviceDictionary.AXISDEVICEDICTIONARY.ContainsKey(v.ToString()))
                        {
                            // Both entries read the same dictionary value, so the two
                            // identifications always share one version.
                            sm3Version = Version.Parse(AxisDeviceDictionary.AXISDEVICEDICTIONARY[v.ToString()]);
                            sm4Version = Version.Parse(AxisDeviceDictionary.AXISDEVICEDICTIONARY[v.ToString()]);
                        }
                    }
                    // The result is two fixed identifications of type 8000, whatever the
                    // repository offered.
                    return new IDeviceIdentification[2] { new DeviceIdentification(8000, "16A9 5010", sm3Version.ToString()), new DeviceIdentification(8000, "16A9 5011", sm4Version.ToString()) };
                }
                else if (allowDevices.Count > 0)
                {
                    List<IDeviceIdentification> allowDevs = new List<IDeviceIdentification>();
                    if (GMObjectsHelper.IsGM1PDevice())
                    {
                        List<string> disMatch;
                        // Of the three suffixed variants, Axis8 keeps only _SM_008, Axis32 only
                        // _SM_032 and any other type only _SM_064; devices with none of these
                        // suffixes are kept.
                        if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.Axis8)
                        {
                            disMatch = new List<string> { "_SM_032", "_SM_064" };
                        }
                        else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.Axis32)
                        {
                            disMatch = new List<string> { "_SM_008", "_SM_064" };
                        }
                        else
                        {
                            disMatch = new List<string> { "_SM_008", "_SM_032" };
                        }
                        // A device is also dropped when the hidden list has an entry with its id
                        // whose DeviceVersion contains its version; both checks must pass for it
                        // to stay.
                        allowDevs = allowDevices
                            .Where(devId => !GMProgrammerDefine.GM1PHIDDENDEVICELIST.Any(device => device.DeviceId == devId.Id && device.DeviceVersion.Contains(devId.Version))
                                && !disMatch.Any(suffix => devId.Id.EndsWith(suffix)))
                            .Cast<IDeviceIdentification>()
                            .ToList();
                    }
                    else
                    {
                        // Outside GM1P, every device ending in one of the three suffixes is
                        // removed and the hidden list is not consulted.
                        allowDevs = allowDevices
                            .Where(dev => !new string[] { "_SM_008", "_SM_032", "_SM_064" }.Any(suffix => dev.Id.EndsWith(suffix)))
                            .Cast<IDeviceIdentification>()
                            .ToList();
                    }
                    return allowDevs.ToArray();
                }
            }
            // Reached for non-device targets and for devices other than softmotion51051 with no
            // allowed devices; callers get an empty array, not null.
            return new IDeviceIdentification[0];
        }
    }
}
