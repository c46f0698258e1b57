/*
 * Holds per-device data for child device lists. DeviceIdAndType is a key of device id and type
 * with case-insensitive id equality, and ChildDeviceAxis describes one axis slot under a device.
 * Each axis entry follows one of two naming paths, chosen by IsRTEXDevice. RTEX entries build Name
 * from the device and its first sub-object, and carry a Byte value gated by the device version
 * check against 1.4.1.0. Other entries keep a default identifier derived from the device info.
 * Set, Copy, Clone and Delete all branch on the instance's own IsRTEXDevice, which Clone fixes
 * through the constructor.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon;
using System;
using System.Xml.Serialization;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    internal class DeviceIdAndType
    {
        //----------------------------------------
        // Fields for get infomation
        //----------------------------------------
        string id = string.Empty;
        int type = 0;

        /// <summary>
        /// Invalid input is only logged to the message service and never leaves the constructor. A
        /// null or empty id is stored as an empty string. A zero type is accepted only with the id
        /// "0000 0000", but it is stored even when rejected.
        /// </summary>
        internal DeviceIdAndType(string id, int type)
        {
            try
            {
                if (id == string.Empty || id == null)
                {
                    // This assigns the parameter, not the field, so a null id reaches the field as
                    // string.Empty and later id.Equals calls never see null.
                    id = string.Empty;
                    throw new System.ArgumentNullException();
                }
                else if (type == 0 && id != "0000 0000")
                {
                    throw new System.ArgumentNullException();
                }
                else
                {
                    //Do nothing
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error(string.Format("{0} {1}", ex.Message, ex.StackTrace));
            }

            this.id = id;
            this.type = type;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            else
            {
                var d = (DeviceIdAndType)obj;
                // Ids compare ordinally ignoring case, so "abcd 0001" and "ABCD 0001" with the
                // same type are equal. The type must match exactly.
                if (id.Equals(d.id, StringComparison.OrdinalIgnoreCase) && type == d.type)
                    return true;
                else
                    return false;
            }
        }

        //---------------------------------------------------------
        // DIN00891: Production of device objects which match to the same DeviceIdAndType object is not accepted.
        // Need to override GetHashCode in order to see “4170 9100” and “4170 9101” is difference.
        //---------------------------------------------------------
        public override int GetHashCode()
        {
            int hash = type.GetHashCode();
            if (id != null)
            {
                // Upper-casing before hashing gives ids that differ only in case the same hash,
                // matching the case-insensitive Equals. The type hash is mixed in by XOR.
                hash ^= id.ToUpperInvariant().GetHashCode();
            }
            return hash;
        }
    }

    /// <summary>
    /// One axis slot in a device's child list. Its fields come from a meta object at construction,
    /// or later through Set, Copy or Clone.
    /// </summary>
    internal class ChildDeviceAxis : ChildDeviceBase, IChildDevice
    {
        //----------------------------------------
        // Field for get information
        //----------------------------------------
        /// <summary>Index only for network axis</summary>
        public int Number { get; set; } = 0;
        public string Name { get; set; } = "-";

        public ChildDeviceAxis(
            int number,
            IMetaObject obj = null,
            bool isRTEXDevice_In = false,
            int byteDefaultDevice_In = 1
        ) : base(obj)
        {
            Number = number;
            IsRTEXDevice = isRTEXDevice_In;

            if (obj == null)
            {
                Name = "-";
            }
            else
            {
                Name = obj.Name;
                // Assumes the meta object's Object is an IDeviceObject. The device info is read
                // here but used only on the non-RTEX path.
                var deviceInfo = (obj.Object as IDeviceObject).DeviceInfo;
                if (IsRTEXDevice)
                {
                    UpdateNameForDescription(obj);
                    // When the device version check fails, Byte is 0 whatever the argument is.
                    // Otherwise it takes byteDefaultDevice_In, which defaults to 1 here.
                    Byte = GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)) ? byteDefaultDevice_In : 0;
                }
                else
                {
                    // The default instance name wins when the device info is IDeviceInfo2 and
                    // provides one. Otherwise the device's own name is turned into an identifier.
                    if (deviceInfo is IDeviceInfo2 deviceInfo2 && deviceInfo2.DefaultInstanceName != null)
                    {
                        NameDefaultDevice = GMObjectsHelper.BuildIdentifier(deviceInfo2.DefaultInstanceName);
                    }
                    else
                    {
                        NameDefaultDevice = GMObjectsHelper.BuildIdentifier(deviceInfo.Name);
                    }
                }
            }
        }

        public string NameDevice_SubLevel { get; set; }

        public string NameDevice { get; set; }

        public bool IsRTEXDevice { get; set; }

        public string NameDefaultDevice { get; set; }

        public string Model
        {
            // Deleted entries report "-". Otherwise a description set through Set takes priority
            // over the live device object's info.
            get
            {
                //----------------------------------------
                // Deleted return "-"
                //----------------------------------------
                if (Deleted == false && Data is IDeviceDescription description)
                {
                    return description.DeviceInfo.Name;
                }
                else if (Deleted == false && DeviceObject != null)
                {
                    return DeviceObject.DeviceInfo.Name;
                }
                return "-";
            }
        }

        public int Byte { get; set; }

        public void Set(string name, IDeviceDescription deviceDescription_In = null, string nameDevice_In = null, string nameDevice_SubLevel_In = null, int index_In = 0, string nameDefaultDeviceIn = null, int byteDefaultDevice_In = 2)
        {
            // Calls the one-argument Set overload from the base class, since this class's own Set
            // expects a string first.
            this.Set(deviceDescription_In);
            Name = name;
            if (IsRTEXDevice)
            {
                NameDevice = nameDevice_In;
                NameDevice_SubLevel = nameDevice_SubLevel_In;
                Number = index_In;
                // Uses the same version gate as the constructor, but the default here is 2. A Set
                // without an explicit byte on a passing version therefore stores 2.
                Byte = GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)) ? byteDefaultDevice_In : 0;
            }
            else
            {
                // An existing default name is kept; the argument only fills it while it is still
                // null.
                NameDefaultDevice = NameDefaultDevice ?? nameDefaultDeviceIn;
            }
        }
        public override void Copy(Object obj)
        {
            // Objects of other types are ignored. This instance's IsRTEXDevice, not the source's,
            // chooses which fields are copied, and Number keeps its current value.
            if (obj is ChildDeviceAxis src)
            {
                base.Copy(src);
                Name = src.Name;
                if (IsRTEXDevice)
                {
                    NameDevice = src.NameDevice;
                    NameDevice_SubLevel = src.NameDevice_SubLevel;
                    Byte = GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)) ? src.Byte : 0;
                }
                else
                {
                    NameDefaultDevice = src.NameDefaultDevice;
                }
            }
        }

        /// DIN00889: Delete RTEX L1 Axes list of RTEX master device
        public override void Delete()
        {
            base.Delete();
            // Resets every naming field; Number, Byte and IsRTEXDevice keep their values after
            // deletion.
            Name = "-";
            NameDevice = null;
            NameDevice_SubLevel = null;
            NameDefaultDevice = null;
        }

        public bool IsEmpty()
        {
            // An entry counts as empty once deleted, or when it has neither a device description
            // nor a meta object.
            return Deleted || (Data == null && MetaObject == null);
        }

        public IChildDevice Clone()
        {
            // The constructor first derives names from the meta object, and the Set calls below
            // then overwrite them with this entry's current values.
            var newSlave = new ChildDeviceAxis(
                Number,
                MetaObject,
                IsRTEXDevice);

            if (Deleted)
            {
                newSlave.Delete();
            }
            else
            {
                if (IsRTEXDevice)
                {
                    // On a passing version the current Byte is carried over. Otherwise Set's own
                    // version gate stores 0 anyway, so no byte is passed.
                    if (GMCommonUtil.CheckDeviceVersion(new System.Version(1, 4, 1, 0)))
                    {
                        newSlave.Set(Name, Data, NameDevice, NameDevice_SubLevel, Number, null, Byte);
                    }
                    else
                    {
                        newSlave.Set(Name, Data, NameDevice, NameDevice_SubLevel, Number);
                    }
                }
                else
                {
                    // The 0 index is ignored on the non-RTEX path of Set, so the clone keeps the
                    // Number given to the constructor.
                    newSlave.Set(Name, Data, null, null, 0, NameDefaultDevice);
                }
            }

            return newSlave;
        }

        public void UpdateNameForDescription(IMetaObject metaObject_In)
        {
            NameDevice = metaObject_In.Name;

            // Requires at least one sub-object. The first sub-object GUID is resolved in the
            // primary project, and its name becomes the sub-level name.
            NameDevice_SubLevel = GMObjectsHelper.GetMetaObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, metaObject_In.SubObjectGuids[0]).Name;

            Name = string.Format(GMProgrammerDefine.NAMEDESCRIPTIONDEVICEONEAXIS,
                        metaObject_In.Name,
                        NameDevice_SubLevel);
        }

        public void UpdateNameForDescription()
        {
            // Rebuilds Name from the stored device and sub-level names without querying the
            // project.
            Name = string.Format(GMProgrammerDefine.NAMEDESCRIPTIONDEVICEONEAXIS,
                        NameDevice,
                        NameDevice_SubLevel);
        }
    }
}
