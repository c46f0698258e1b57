using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Utilities;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Device;
    using System;
    using System.Collections;

    internal class SelectUnitDeviceCatalogueFunction : IDeviceCatalogueFunction
    {
        ISlotDeviceObject targetSlotDevice = null;


        public SelectUnitDeviceCatalogueFunction(ISlotDeviceObject target)
        {
            targetSlotDevice = target;
        }

        public string FunctionName => GMCommon.Properties.Resources.APPEND_DEVICE_FUNCTION_NAME_SELECT;

        public AddDeviceContext AddDeviceContext => AddDeviceContext.SelectSlot;

        public bool GetFilter(out string[] filter, out IDeviceIdentification context, out IDeviceIdentification[] allow)
        {
            filter = CreateFilter(targetSlotDevice);
            context = CreateContext(targetSlotDevice);
            allow = CreateAllowOnlyDevices(targetSlotDevice);
            // The result reports only whether a slot was given; the outputs are filled in either
            // way.
            return targetSlotDevice != null;
        }

        public void GetAllowDevice(IDeviceObject deviceObject, out List<DeviceIdentification> deviceDescriptions)
        {
            // デバイスレポジトリを取得
            IDeviceRepository deviceRepos = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
            // Without a repository the call throws before any list exists.
            if (deviceRepos == null)
            {
                throw new Exception("Device is not exist.");
            }

            // デバイスカタログコントロールを取得
            IDeviceCatalogue deviceCatalog = ComponentManager.Singleton.CreateInstance<IDeviceCatalogue>(GMProgrammerGuidDefine.GUIDDEVICEREPOSITORYCONTROL);

            // デフォルトのフィルタを設定
            string[] filter = CreateFilter(targetSlotDevice);

            deviceCatalog.Filter = deviceCatalog.CreateChildConnectorFilter(filter);

            // 利用可能なデバイスを収集
            deviceDescriptions = new List<DeviceIdentification>();

            foreach (IDeviceDescription deviceDesc in deviceRepos.GetAllDevices())
            {
                // With a null filter nothing is collected and the list stays empty.
                if (filter != default)
                {
                    if (deviceCatalog.Filter.Match(deviceDesc) == false)
                    {
                        continue;
                    }

                    DeviceIdentification ident = new DeviceIdentification(deviceDesc.DeviceIdentification);
                    deviceDescriptions.Add(ident);
                }
            }

        }

        private string[] CreateFilter(ISlotDeviceObject slot) {
            return slot?.GetPossibleInterfacesForPlug();
        }

        private IDeviceIdentification CreateContext(ISlotDeviceObject slot) {
            // The context is the owner device's identification without simulation, located from
            // the slot's meta object.
            var device = GMObjectsHelper.GetOwnerDevice(((slot as IDeviceObject)?.MetaObject)) as IDeviceObject5;
            return device?.DeviceIdentificationNoSimulation;
        }

        private IDeviceIdentification[] CreateAllowOnlyDevices(ISlotDeviceObject slot) {
            var device = GMObjectsHelper.GetOwnerDevice(((slot as IDeviceObject)?.MetaObject)) as IDeviceObject5;
            if (device != default)
            {
                // （RC・ロボコン） 親デバイスの AllowOnly を仕様
                ArrayList allowOnlyDevices = new ArrayList();
                // AddRange keeps duplicates, so a device allowed on several connectors can appear
                // more than once.
                foreach (var conn in device.Connectors) {
                    if (conn is IConnector8 conn8) {
                        allowOnlyDevices.AddRange(conn8.AllowOnlyDevices);
                    }
                }

                if (GMObjectsHelper.CheckDeviceIdentification(device, SpecifiedObject.RobotControllerUnit))
                {
                    if (Version.TryParse(device.DeviceIdentificationNoSimulation.Version, out Version ver) &&
                        ver < new Version(1, 3, 1, 0))
                    {
                        GetAllowDevice(device, out var devices);

                        if (devices.Count != 0)
                        {
                            // Entries are added in ascending version order; each version string
                            // must parse, as Version.Parse throws otherwise.
                            devices.Sort((first, second) => Version.Parse(first.Version).CompareTo(Version.Parse(second.Version)));

                            foreach (var device2 in devices)
                            {
                                var dVer = Version.Parse(device2.Version);

                                // Roコンフィギュラブルの対応前(1.2_44542)のデバイスをROCNに認識させないようにする対策
                                if (device2.Id.ToUpper().Equals("16A9 0400") ||
                                    device2.Id.ToUpper().Equals("16A9 0500") ||
                                    device2.Id.ToUpper().Equals("16A9 0601") ||
                                    device2.Id.ToUpper().Equals("16A9 0600"))
                                {
                                    if (dVer != new Version(1, 0, 0, 0))
                                    {
                                        continue;
                                    }
                                }

                                allowOnlyDevices.Add(device2);
                            }
                        }
                    }
                }

                // CopyTo turns the untyped list into the typed array that GetFilter hands out.
                var result = new IDeviceIdentification[allowOnlyDevices.Count];
                allowOnlyDevices.CopyTo(result);
                return result;
            }
            else 
            {
                // Without an owning IDeviceObject5 the allowed list is null rather than empty.
                return null;
            }
        }
    }
}
