/*
 * Supplies a device catalogue with what it needs to append a device under the object passed to the
 * constructor: an interface filter, a context device and a list of allowed devices. GetFilter
 * tries the target's object first as an IConnector8, then as an IDeviceObject5. It passes the
 * object to the CreateFilter, CreateContext and CreateAllowOnlyDevices helpers inherited from
 * DeviceCatalogueFunctionBase, and when neither cast works all three outputs are null and it
 * returns false. CreateAdditionalAllowOnlyDevices overrides a base member and returns a fixed list
 * of device identifications chosen by what kind of object the target is.
 */
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    using _3S.ElreVia.Core.Device;

    internal class AppendDeviceCatalogueFunction : DeviceCatalogueFunctionBase, IDeviceCatalogueFunction
    {
        /// <summary>
        /// Set only by the constructor; when it is null, both casts in GetFilter fail and the
        /// method returns false.
        /// </summary>
        IMetaObject targetObject = null;


        public AppendDeviceCatalogueFunction(IMetaObject target)
        {
            targetObject = target;
        }

        public string FunctionName => GMCommon.Properties.Resources.APPEND_DEVICE_FUNCTION_NAME_ADD;

        public AddDeviceContext AddDeviceContext => AddDeviceContext.Append;

        public bool GetFilter(out string[] filter, out IDeviceIdentification context, out IDeviceIdentification[] allow)
        {
            // The connector case is tested first, so an object that is both an IConnector8 and an
            // IDeviceObject5 is handled as a connector.
            if (targetObject?.Object is IConnector8 connector)
            {
                filter = CreateFilter(connector);
                context = CreateContext(connector);
                allow = CreateAllowOnlyDevices(connector);
                return true;
            }
            else 
            {
                if (targetObject?.Object is IDeviceObject5 deviceObj)
                {
                    filter = CreateFilter(deviceObj);
                    context = CreateContext(deviceObj);
                    allow = CreateAllowOnlyDevices(deviceObj);
                    return true;
                }

                // Out parameters must be assigned on every path, so the no-match case sets each
                // one to null before reporting false.
                filter = null;
                context = null;
                allow = null;
                return false;
            }
        }

        protected override IDeviceIdentification[] CreateAdditionalAllowOnlyDevices() {
            // Branches are tried in order and the first match wins; an IIOBoard10 object counts
            // here only when it is named "Device", and below only when named "LANPort1" or
            // "LANPort2", so its name decides which list it gets.
            if (GMObjectsHelper.CheckDeviceIdentification(targetObject, SpecifiedObject.Controller)
                || (GMObjectsHelper.CheckDeviceIdentification(targetObject, SpecifiedObject.IIOBoard10) && targetObject.Name == "Device"))
            {
                return new IDeviceIdentification[] { new DeviceIdentification(92, "0000 0001", string.Empty), };
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(targetObject, 88, "0000 0003"))
            {
                return new IDeviceIdentification[] { new DeviceIdentification(89, "0000 0005", string.Empty), };
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(targetObject, 120, "0000 1016"))
            {
                return new IDeviceIdentification[] { new DeviceIdentification(102, "0000 1016", string.Empty), };
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(targetObject, 120, "16A9 1016"))
            {
                return new IDeviceIdentification[] { new DeviceIdentification(102, "16A9 1016", string.Empty), };
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(targetObject,SpecifiedObject.ILanPort1)
                || (GMObjectsHelper.CheckDeviceIdentification(targetObject, SpecifiedObject.IIOBoard10) && targetObject.Name == "LANPort1"))
            {
                return new IDeviceIdentification[] { 
                    new DeviceIdentification(88, "0000 0003", string.Empty), 
                    new DeviceIdentification(115, "0000 0002", string.Empty), 
                };
            }
            else if (GMObjectsHelper.CheckDeviceIdentification(targetObject,SpecifiedObject.ILanPort2)
                || (GMObjectsHelper.CheckDeviceIdentification(targetObject, SpecifiedObject.IIOBoard10) && targetObject.Name == "LANPort2"))
            {
                // Four entries: the first two are the same as the LANPort1 list, and the last two
                // depend on GMObjectsHelper.DeviceType.
                IDeviceIdentification[] result = new IDeviceIdentification[4];
                result[0] = new DeviceIdentification(88, "0000 0003", string.Empty);
                result[1] = new DeviceIdentification(115, "0000 0002", string.Empty);

                // GM1 uses the "0000" forms of the type 100 and 120 identifiers, while
                // GM4_CORRECTION, GM2, GM3 and RECONFIGURABLE_GM2 all use the "16A9" forms.
                if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM1) {
                    result[2] = new DeviceIdentification(100, "0000 100B", string.Empty);
                    result[3] = new DeviceIdentification(120, "0000 1016", string.Empty);
                }
                else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM4_CORRECTION)
                {
                    result[2] = new DeviceIdentification(100, "16A9 100B", string.Empty);
                    result[3] = new DeviceIdentification(120, "16A9 1016", string.Empty);
                }
                else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM2)
                {
                    result[2] = new DeviceIdentification(100, "16A9 100B", string.Empty);
                    result[3] = new DeviceIdentification(120, "16A9 1016", string.Empty);
                }
                else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.GM3)
                {
                    result[2] = new DeviceIdentification(100, "16A9 100B", string.Empty);
                    result[3] = new DeviceIdentification(120, "16A9 1016", string.Empty);
                }
                else if (GMObjectsHelper.DeviceType == SpecifiedDeviceType.RECONFIGURABLE_GM2)
                {
                    result[2] = new DeviceIdentification(100, "16A9 100B", string.Empty);
                    result[3] = new DeviceIdentification(120, "16A9 1016", string.Empty);
                }

                return result;
            }
            else
            {
                 // Any other target gets an empty array, not null.
                 return new IDeviceIdentification[] { };
            }
        }
    }
}
