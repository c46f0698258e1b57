namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using Lorvolin.GMProgrammer.GMCommon;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.DeviceObject;
    using System;

    /// <summary>
    /// 表示制御クラス（Disableオブジェクト）
    /// </summary>
    [TypeGuid("{13FDBDBE-5A3B-4E96-9F28-C2D16D873040}")]
    public class GMDisableDeviceFactory : IHideDeviceDisableFactory
    {
        /// <summary>
        /// 対象機種定義（IDと種類のペア）
        /// </summary>
        private DeviceIdAndType[] targetDevices = new DeviceIdAndType[]
        {
            new DeviceIdAndType("16A9 5000", 8000),
            new DeviceIdAndType("16A9 0010", 40000),
            new DeviceIdAndType("0000 0001", 92),
            new DeviceIdAndType("0000 0002", 110),
            new DeviceIdAndType("0000 1002", 64),
            new DeviceIdAndType("0000 0001", 64),
            new DeviceIdAndType("16A9 0100", 40000),
            new DeviceIdAndType("16A9 0110", 40000),
            new DeviceIdAndType("16A9 0120", 40000),
            new DeviceIdAndType("0000 0000", 0),
            new DeviceIdAndType("16A9 0400", 40000),
            new DeviceIdAndType("16A9 0500", 40000),
            new DeviceIdAndType("16A9 0801", 40000),
            new DeviceIdAndType("16A9 0804", 40000),
            new DeviceIdAndType("16A9 0805", 40000),
            new DeviceIdAndType("16A9 0601", 40000),
            new DeviceIdAndType("16A9 0600", 40000),
            new DeviceIdAndType("16A9 0200", 40000),
            new DeviceIdAndType("16A9 0207", 40000),
            new DeviceIdAndType("16A9 0206", 40000),
            new DeviceIdAndType("16A9 0203", 40000),
            new DeviceIdAndType("16A9 0202", 40000),
        };

        /// <summary>
        /// 一致结果的优先级（デバイス配下以下）
        /// </summary>
        /// <param name="mo">判断対象</param>
        /// <returns>どの優先順位で表示するか</returns>
        public int GetMatch(IMetaObject mo)
        {
            // Only objects whose Object is an IDeviceObject are candidates; anything else gets -1
            // before the table is looked at.
            IDeviceObject device = mo.Object as IDeviceObject;
            if (device == null)
            {
                return -1;
            }

            foreach (DeviceIdAndType targetDevice in targetDevices)
            {
                // The Id is upper-cased before comparison, matching the upper-case form in which
                // every table Id is written.
                DeviceIdAndType target = new DeviceIdAndType(device.DeviceIdentification.Id.ToUpper(), device.DeviceIdentification.Type);
                if (target.Equals(targetDevice))
                {
                    // A table match claims the object at once, before any ancestor lookup is made.
                    return 200; // 優先順位（200以降を指定すると、コードで指定した表示となる）
                }
            }

            // 機種别有効EtherCATボタークラスの場合（1.4.1.0以降のバージョンのみ）
            if (GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
            {
                // 以下のオブジェクトの場合
                if (mo.Object is ISlotDeviceObject || mo.Object is IDeviceObject)
                {
                    // 親のGUIDが設定されているとき
                    IMetaObject checkObject = mo;
                    // Walks upward starting from the parent, so the object itself is never tested
                    // as the EtherCAT master. The loop ends at an object whose ParentObjectGuid is
                    // empty, or when a lookup yields null.
                    while (checkObject != null && checkObject.ParentObjectGuid != System.Guid.Empty)
                    {
                        // Each step reads the parent through the object manager, using the project
                        // handle of the object reached so far.
                        checkObject = SystemInstances.ObjectMgr.GetObjectToRead(checkObject.ProjectHandle, checkObject.ParentObjectGuid);

                        // デバイスがEtherCATオブジェクト（参考：GMObjectsHelper.CheckDeviceIdentification）
                        if (GMObjectsHelper.CheckDeviceIdentification(checkObject, DeviceIdentifire.PLCIOEtherCATMaster) ||
                            GMObjectsHelper.CheckDeviceIdentification(checkObject, DeviceIdentifire.ECUMOEtherCATMaster))
                        {
                            // An EtherCAT master ancestor of either the PLCIO or the ECUMO kind,
                            // at any depth, claims the object.
                            return 200; // 優先順位（200以降を指定すると、コードで指定した表示となる）
                        }
                    }
                }
            }

            // No table match and no EtherCAT master ancestor, or the version check failed: the
            // object is not claimed.
            return -1;
        }

        /// <summary>
        /// Disableにより表示/非表示の制御を行う
        /// </summary>
        /// <param name="mo">判断対象</param>
        /// <returns>true：非表示；false：表示</returns>
        /// <remarks>
        /// true（非表示）には、上の優先順位で表示を制御している基準では、
        /// 非表示とならない場合、強制的に非表示にする
        /// </remarks>
        public bool HideDisableDevice(IMetaObject mo)
        {
            IDeviceObject device = mo.Object as IDeviceObject;
            if (device == null)
            {
                // A non-device object is never forced hidden.
                return false;
            }
            else if (GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
            {
                // The pair is built once and reused for every comparison in this branch.
                DeviceIdAndType target = new DeviceIdAndType(device.DeviceIdentification.Id.ToUpper(), device.DeviceIdentification.Type);

                // Only indices 0 to 8, the first nine entries, are checked here; the other
                // thirteen hide a device only when the version check fails. For example, a device
                // with Id "16A9 0400" and type 40000 is index 10, so this loop does not hide it
                // and it falls through to the EtherCAT rule.
                for (int i = 0; i <= 8; i++)
                {
                    if (target.Equals(targetDevices[i]))
                    {
                        return true;
                    }
                }

                // 機種别有効EtherCATボタークラスの場合（1.4.1.0以降のバージョンのみ）
                if (GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                {
                    // 以下のオブジェクトの場合
                    if (mo.Object is ISlotDeviceObject || mo.Object is IDeviceObject)
                    {
                        // 親のGUIDが設定されているとき
                        IMetaObject checkObject = mo;
                        // Same ancestor walk as in GetMatch, beginning at the parent.
                        while (checkObject != null && checkObject.ParentObjectGuid != System.Guid.Empty)
                        {
                            checkObject = SystemInstances.ObjectMgr.GetObjectToRead(checkObject.ProjectHandle, checkObject.ParentObjectGuid);

                            // デバイスがEtherCATオブジェクト（参考：GMObjectsHelper.CheckDeviceIdentification）
                            if (GMObjectsHelper.CheckDeviceIdentification(checkObject, DeviceIdentifire.PLCIOEtherCATMaster) ||
                                GMObjectsHelper.CheckDeviceIdentification(checkObject, DeviceIdentifire.ECUMOEtherCATMaster))
                            {
                                // Disableな場合
                                if (device.Disable)
                                {
                                    // Only a disabled device under an EtherCAT master is decided
                                    // here: it is hidden when CanShowEtherCATDevice refuses it for
                                    // that master. An enabled device lets the loop keep climbing,
                                    // so higher EtherCAT masters are checked too, and it finally
                                    // reaches false.
                                    return (!GMObjectsHelper.CanShowEtherCATDevice(checkObject as IMetaObject, device));
                                }
                            }
                        }
                    }
                }

                // Not in the first nine entries and not a disabled device under an EtherCAT
                // master, so it is not forced hidden.
                return false;
            }
            else
            {
                // When the version check fails, any of the 22 entries hides the device and no
                // EtherCAT rule applies.
                foreach (DeviceIdAndType targetDevice in targetDevices)
                {
                    DeviceIdAndType target = new DeviceIdAndType(device.DeviceIdentification.Id.ToUpper(), device.DeviceIdentification.Type);
                    if (target.Equals(targetDevice))
                    {
                        return true;
                    }
                }

                // No entry matched, so the device is not forced hidden.
                return false;
            }
        }
    }
}
