/*
 * Classifies objects in the open project's object tree and decides whether more children may be
 * added under them. Each check matches objects by device identification (type number plus id
 * string) or by interface type and a fixed instance name. The expected values come from one of
 * five per-family tables, selected by DeviceType. SetDeviceType sets DeviceType from the root
 * device of the active application, so it should run before the lookups are used on a newly opened
 * project. The limit checks count children, connections or servo motors in subtrees and record a
 * rejection text in EtherCatDeviceAddMessage. A few standalone utilities (identifier building,
 * percent escaping, connector parameter access, index conversion) share the same project access.
 */
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.TraceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Lorvolin.GMProgrammer.GMCommon
{
    /// <summary>
    /// Stateless apart from the static DeviceType, EtherCatDeviceAddMessage and
    /// IsECATMasterDeviceAppend members, which every caller in the process shares.
    /// </summary>
    public static class GMObjectsHelper
    {
        /// <summary>
        /// Maps each concrete DeviceIdentifire to the type and id a device must carry. Only Type
        /// and Id are ever compared in this file; the version string is stored but not read here.
        /// Group identifiers such as PLC, RTEX_DEVICE and DRIVE_RTEX have no entry; the switches in
        /// CheckDeviceIdentification and GetChildDeviceCount expand them into one or two entries.
        /// GetChildDeviceCount indexes this table directly, so an identifier without an entry would
        /// throw KeyNotFoundException there.
        /// </summary>
        private static readonly Dictionary<DeviceIdentifire, DeviceIdentification> SupportedDeviceIdentification =
            new Dictionary<DeviceIdentifire, DeviceIdentification>
            {
                {DeviceIdentifire.MODBUS_TCP_MASTER, new DeviceIdentification(88, "0000 0003", "3.5.15.0")},
                {DeviceIdentifire.MODBUS_TCP_SLAVE, new DeviceIdentification(89, "0000 0005", "3.5.15.0")},
                {DeviceIdentifire.MODBUS_MASTER_COM, new DeviceIdentification(90, "0000 0002", "3.5.15.0")},
                {DeviceIdentifire.MODBUS_SLAVE_COM, new DeviceIdentification(91, "0000 0001", "3.5.15.0")},
                {DeviceIdentifire.MODBUS_COM, new DeviceIdentification(92, "0000 0001", "3.5.15.0")},
                {DeviceIdentifire.MODBUS_SERIAL_DEVICE, new DeviceIdentification(94, "0000 0001", "3.5.15.0")},
                {DeviceIdentifire.RTEX_ETHERNET_SCANNER, new DeviceIdentification(100, "0000 100B", "3.5.15.20")},
                {DeviceIdentifire.ECAT_ETHERNET_SCANNER, new DeviceIdentification(100, "16A9 100B", "3.5.15.20")},
                {DeviceIdentifire.ETHERNET, new DeviceIdentification(110, "0000 0002", "4.2.0.0")},
                {DeviceIdentifire.MODBUS_TCP_SLAVE_DEVICE, new DeviceIdentification(115, "0000 0002", "3.5.15.0")},
                {DeviceIdentifire.RTEX_ETHERNET_ADAPTER, new DeviceIdentification(120, "0000 1016", "3.5.15.20")},
                {DeviceIdentifire.ECAT_ETHERNET_ADAPTER, new DeviceIdentification(120, "16A9 1016", "3.5.15.20")},
                {DeviceIdentifire.DRIVE_VIRTUAL, new DeviceIdentification(1024, "FFFF 0001", "4.0.0.0")},
                {DeviceIdentifire.FREE_ENCODER, new DeviceIdentification(1152, "FFFF 0001", "3.5.5.0")},
                {DeviceIdentifire.DRIVE_LOGICAL, new DeviceIdentification(1248, "FFFF 0001", "3.5.5.0")},
                {DeviceIdentifire.SIMULATION_DEVICE, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {DeviceIdentifire.PLC_AGM1CSRX16T1, new DeviceIdentification(4102, "16A9 0001", "1.0.0.0")},
                {DeviceIdentifire.RTEX_MASTER, new DeviceIdentification(8000, "16A9 5000", "1.0.0.0")},
                {DeviceIdentifire.RTEX_DEVICE_A5N, new DeviceIdentification(8000, "16A9 5010", "1.0.0.0")},
                {DeviceIdentifire.RTEX_DEVICE_A6N, new DeviceIdentification(8000, "16A9 5011", "1.0.0.0")},
                {DeviceIdentifire.DRIVE_RTEX_A5N, new DeviceIdentification(1029, "16A9 5020", "1.0.0.0")},
                {DeviceIdentifire.DRIVE_RTEX_A6N, new DeviceIdentification(1029, "16A9 5021", "1.0.0.0")},  
                {DeviceIdentifire.UNIT_CONFIGURATION, new DeviceIdentification(40000, "16A9 0010", "1.0.0.0")},
                {DeviceIdentifire.CPU_IO, new DeviceIdentification(40000, "16A9 0100", "1.0.0.0")},
                {DeviceIdentifire.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", "1.0.0.0")},
                {DeviceIdentifire.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", "1.0.0.0")},
                {DeviceIdentifire.AGM1X64D21, new DeviceIdentification(40000, "16A9 0200", "1.0.0.0")},
                {DeviceIdentifire.AGM1Y64T1, new DeviceIdentification(40000, "16A9 0202", "1.0.0.0")},
                {DeviceIdentifire.AGM1XY64D2T1, new DeviceIdentification(40000, "16A9 0206", "1.0.0.0")},  
                {DeviceIdentifire.EtherCAT_Master, new DeviceIdentification(64, "0000 1002", "3.5.15.30")},  
                {DeviceIdentifire.EtherCATP_Master, new DeviceIdentification(64, "0000 0001", "2.0.1.0")},
            };

        /// <summary>
        /// Table for the RTEX family. Entries with a device identification are matched by type and
        /// id, usually together with the instance name. Entries with type 0 and a null id describe
        /// non-device objects, matched by interface and name. The instance name also drives the
        /// GetAllObjects lookup in GetMetaObject. The LAN ports share one type/id pair, so only
        /// their names tell them apart.
        /// </summary>
        private static readonly Dictionary<SpecifiedObject, DeviceIdentification> RTEXSpecifiedObjectDictionary =
            new Dictionary<SpecifiedObject, DeviceIdentification>
            {
                {SpecifiedObject.Project, new DeviceIdentification(0, null, null, null)},
                {SpecifiedObject.Device, new DeviceIdentification(4102, "16A9 0001", null, "Device")},
                {SpecifiedObject.PlcLogic, new DeviceIdentification(0, null, null, "Plc Logic")},
                {SpecifiedObject.Application, new DeviceIdentification(0, null, null, "Application")},
                {SpecifiedObject.LibraryManager, new DeviceIdentification(0, null, null, "LibraryManager")},
                {SpecifiedObject.TaskConfig, new DeviceIdentification(0, null, null, "Task Configuration")},
                {SpecifiedObject.MotionFolder, new DeviceIdentification(0, null, null, "1_Motion")},
                {SpecifiedObject.MotionTask, new DeviceIdentification(0, null, null, "MotionTask")},
                {SpecifiedObject.UserFolder, new DeviceIdentification(0, null, null, "2_User")},
                {SpecifiedObject.SystemFolder, new DeviceIdentification(0, null, null, "3_System")},
                {SpecifiedObject.SimulationDevice, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {SpecifiedObject.RtexMaster, new DeviceIdentification(8000, "16A9 5000", null, "RTEX_Master")},
                {SpecifiedObject.SoftMotion, new DeviceIdentification(0, null, null, "SoftMotion General Axis Pool")},
                {SpecifiedObject.UnitConfig, new DeviceIdentification(40000, "16A9 0010", null, "Unit_Configuration")},
                {SpecifiedObject.LANPort1, new DeviceIdentification(110, "0000 0002", null, "LANPort1")},
                {SpecifiedObject.LANPort2, new DeviceIdentification(110, "0000 0002", null, "LANPort2")},
                {SpecifiedObject.CPU_IO, new DeviceIdentification(40000, "16A9 0100", null, "CPU_IO")},
                {SpecifiedObject.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", null, "CPU_PWM")},
                {SpecifiedObject.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", null, "CPU_HSC")},
            };
        
        /// <summary>
        /// Same layout as the RTEX table, but with a different Device id and an EcatMaster entry in
        /// place of RtexMaster. Because RtexMaster is absent, RTEX-only lookups return null or
        /// false while this family is active.
        /// </summary>
        private static readonly Dictionary<SpecifiedObject, DeviceIdentification> ECATSpecifiedObjectDictionary =
            new Dictionary<SpecifiedObject, DeviceIdentification>
            {
                {SpecifiedObject.Project, new DeviceIdentification(0, null, null, null)},
                {SpecifiedObject.Device, new DeviceIdentification(4102, "16A9 0002", null, "Device")},
                {SpecifiedObject.PlcLogic, new DeviceIdentification(0, null, null, "Plc Logic")},
                {SpecifiedObject.Application, new DeviceIdentification(0, null, null, "Application")},
                {SpecifiedObject.LibraryManager, new DeviceIdentification(0, null, null, "LibraryManager")},
                {SpecifiedObject.TaskConfig, new DeviceIdentification(0, null, null, "Task Configuration")},
                {SpecifiedObject.MotionFolder, new DeviceIdentification(0, null, null, "1_Motion")},
                {SpecifiedObject.MotionTask, new DeviceIdentification(0, null, null, "MotionTask")},
                {SpecifiedObject.UserFolder, new DeviceIdentification(0, null, null, "2_User")},
                {SpecifiedObject.SystemFolder, new DeviceIdentification(0, null, null, "3_System")},
                {SpecifiedObject.SimulationDevice, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {SpecifiedObject.EcatMaster, new DeviceIdentification(64, "0000 1002", null, "EtherCAT_Master_SoftMotion")},
                {SpecifiedObject.SoftMotion, new DeviceIdentification(0, null, null, "SoftMotion General Axis Pool")},
                {SpecifiedObject.UnitConfig, new DeviceIdentification(40000, "16A9 0010", null, "Unit_Configuration")},
                {SpecifiedObject.LANPort1, new DeviceIdentification(110, "0000 0002", null, "LANPort1")},
                {SpecifiedObject.LANPort2, new DeviceIdentification(110, "0000 0002", null, "LANPort2")},
                {SpecifiedObject.CPU_IO, new DeviceIdentification(40000, "16A9 0100", null, "CPU_IO")},
                {SpecifiedObject.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", null, "CPU_PWM")},
                {SpecifiedObject.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", null, "CPU_HSC")},
            };
        
        /// <summary>
        /// Unlike the ECAT table, this one has no SoftMotion entry, so GetMetaObject and
        /// CheckDefaultObject return null or false for SoftMotion under this family. The master
        /// entry also carries a different id and name.
        /// </summary>
        private static readonly Dictionary<SpecifiedObject, DeviceIdentification> ECAT08SpecifiedObjectDictionary =
            new Dictionary<SpecifiedObject, DeviceIdentification>
            {
                {SpecifiedObject.Project, new DeviceIdentification(0, null, null, null)},
                {SpecifiedObject.Device, new DeviceIdentification(4102, "16A9 0006", null, "Device")},
                {SpecifiedObject.PlcLogic, new DeviceIdentification(0, null, null, "Plc Logic")},
                {SpecifiedObject.Application, new DeviceIdentification(0, null, null, "Application")},
                {SpecifiedObject.LibraryManager, new DeviceIdentification(0, null, null, "LibraryManager")},
                {SpecifiedObject.TaskConfig, new DeviceIdentification(0, null, null, "Task Configuration")},
                {SpecifiedObject.MotionFolder, new DeviceIdentification(0, null, null, "1_Motion")},
                {SpecifiedObject.MotionTask, new DeviceIdentification(0, null, null, "MotionTask")},
                {SpecifiedObject.UserFolder, new DeviceIdentification(0, null, null, "2_User")},
                {SpecifiedObject.SystemFolder, new DeviceIdentification(0, null, null, "3_System")},
                {SpecifiedObject.SimulationDevice, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {SpecifiedObject.EcatMaster, new DeviceIdentification(64, "0000 0001", null, "EtherCAT_Master")},
                {SpecifiedObject.UnitConfig, new DeviceIdentification(40000, "16A9 0010", null, "Unit_Configuration")},
                {SpecifiedObject.LANPort1, new DeviceIdentification(110, "0000 0002", null, "LANPort1")},
                {SpecifiedObject.LANPort2, new DeviceIdentification(110, "0000 0002", null, "LANPort2")},
                {SpecifiedObject.CPU_IO, new DeviceIdentification(40000, "16A9 0100", null, "CPU_IO")},
                {SpecifiedObject.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", null, "CPU_PWM")},
                {SpecifiedObject.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", null, "CPU_HSC")},
            };
        
        /// <summary>
        /// Identical to the ECAT08 table except for the Device id, which SetDeviceType uses to
        /// recognise this family.
        /// </summary>
        private static readonly Dictionary<SpecifiedObject, DeviceIdentification> ECAT32SpecifiedObjectDictionary =
            new Dictionary<SpecifiedObject, DeviceIdentification>
            {
                {SpecifiedObject.Project, new DeviceIdentification(0, null, null, null)},
                {SpecifiedObject.Device, new DeviceIdentification(4102, "16A9 0007", null, "Device")},
                {SpecifiedObject.PlcLogic, new DeviceIdentification(0, null, null, "Plc Logic")},
                {SpecifiedObject.Application, new DeviceIdentification(0, null, null, "Application")},
                {SpecifiedObject.LibraryManager, new DeviceIdentification(0, null, null, "LibraryManager")},
                {SpecifiedObject.TaskConfig, new DeviceIdentification(0, null, null, "Task Configuration")},
                {SpecifiedObject.MotionFolder, new DeviceIdentification(0, null, null, "1_Motion")},
                {SpecifiedObject.MotionTask, new DeviceIdentification(0, null, null, "MotionTask")},
                {SpecifiedObject.UserFolder, new DeviceIdentification(0, null, null, "2_User")},
                {SpecifiedObject.SystemFolder, new DeviceIdentification(0, null, null, "3_System")},
                {SpecifiedObject.SimulationDevice, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {SpecifiedObject.EcatMaster, new DeviceIdentification(64, "0000 0001", null, "EtherCAT_Master")},
                {SpecifiedObject.UnitConfig, new DeviceIdentification(40000, "16A9 0010", null, "Unit_Configuration")},
                {SpecifiedObject.LANPort1, new DeviceIdentification(110, "0000 0002", null, "LANPort1")},
                {SpecifiedObject.LANPort2, new DeviceIdentification(110, "0000 0002", null, "LANPort2")},
                {SpecifiedObject.CPU_IO, new DeviceIdentification(40000, "16A9 0100", null, "CPU_IO")},
                {SpecifiedObject.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", null, "CPU_PWM")},
                {SpecifiedObject.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", null, "CPU_HSC")},
            };
        
        /// <summary>
        /// Identical to the ECAT08 table except for the Device id, which SetDeviceType uses to
        /// recognise this family.
        /// </summary>
        private static readonly Dictionary<SpecifiedObject, DeviceIdentification> ECAT64SpecifiedObjectDictionary =
            new Dictionary<SpecifiedObject, DeviceIdentification>
            {
                {SpecifiedObject.Project, new DeviceIdentification(0, null, null, null)},
                {SpecifiedObject.Device, new DeviceIdentification(4102, "16A9 0008", null, "Device")},
                {SpecifiedObject.PlcLogic, new DeviceIdentification(0, null, null, "Plc Logic")},
                {SpecifiedObject.Application, new DeviceIdentification(0, null, null, "Application")},
                {SpecifiedObject.LibraryManager, new DeviceIdentification(0, null, null, "LibraryManager")},
                {SpecifiedObject.TaskConfig, new DeviceIdentification(0, null, null, "Task Configuration")},
                {SpecifiedObject.MotionFolder, new DeviceIdentification(0, null, null, "1_Motion")},
                {SpecifiedObject.MotionTask, new DeviceIdentification(0, null, null, "MotionTask")},
                {SpecifiedObject.UserFolder, new DeviceIdentification(0, null, null, "2_User")},
                {SpecifiedObject.SystemFolder, new DeviceIdentification(0, null, null, "3_System")},
                {SpecifiedObject.SimulationDevice, new DeviceIdentification(4097, "0000 000a", "3.5.21.10")},
                {SpecifiedObject.EcatMaster, new DeviceIdentification(64, "0000 0001", null, "EtherCAT_Master")},
                {SpecifiedObject.UnitConfig, new DeviceIdentification(40000, "16A9 0010", null, "Unit_Configuration")},
                {SpecifiedObject.LANPort1, new DeviceIdentification(110, "0000 0002", null, "LANPort1")},
                {SpecifiedObject.LANPort2, new DeviceIdentification(110, "0000 0002", null, "LANPort2")},
                {SpecifiedObject.CPU_IO, new DeviceIdentification(40000, "16A9 0100", null, "CPU_IO")},
                {SpecifiedObject.CPU_PWM, new DeviceIdentification(40000, "16A9 0110", null, "CPU_PWM")},
                {SpecifiedObject.CPU_HSC, new DeviceIdentification(40000, "16A9 0120", null, "CPU_HSC")},
            };

        /// <summary>
        /// Selects the per-family table by DeviceType. Every lookup indexes this dictionary with
        /// the current DeviceType, so any SpecifiedDeviceType value assigned to DeviceType must
        /// have an entry here or the lookup throws.
        /// </summary>
        private static readonly Dictionary<SpecifiedDeviceType, Dictionary<SpecifiedObject, DeviceIdentification>> SpecifiedObjectDictionary = new()
        {
            { SpecifiedDeviceType.RTEX, RTEXSpecifiedObjectDictionary },
            { SpecifiedDeviceType.ECAT, ECATSpecifiedObjectDictionary },
            { SpecifiedDeviceType.ECAT08, ECAT08SpecifiedObjectDictionary },
            { SpecifiedDeviceType.ECAT32, ECAT32SpecifiedObjectDictionary },
            { SpecifiedDeviceType.ECAT64, ECAT64SpecifiedObjectDictionary },
        };

        /// <summary>
        /// Starts as RTEX and stays so until SetDeviceType recognises another root device or a
        /// caller assigns the property.
        /// </summary>
        private static SpecifiedDeviceType deviceType = SpecifiedDeviceType.RTEX;
        /// <summary>
        /// Changing this switches the table used by every lookup and the numeric limits returned by
        /// GetLimitMotorCount and GetLimitSlaveCount.
        /// </summary>
        public static SpecifiedDeviceType DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }
        public static Hashtable StoredNodeState { get; set; } = new Hashtable();
        /// <summary>
        /// The EtherCAT limit checks write a formatted resource text here only when they refuse.
        /// They never clear it, so after a success it may still hold the text from an earlier
        /// refusal.
        /// </summary>
        public static string EtherCatDeviceAddMessage { get; set; } = string.Empty;
        /// <summary>
        /// One-shot switch read by CanAppendObject. That method resets it to false before running
        /// the EtherCAT check, so the check runs only once per setting. CanPasteEtherCatDevice also
        /// resets it on success.
        /// </summary>
        public static bool IsECATMasterDeviceAppend { get; set; }

        /// <summary>
        /// Walks from the active application up through its parents to the top-level object and
        /// reads that object's identification. It sets DeviceType when the type is 4102 and the id
        /// equals one of the five Device ids in the tables. DeviceType stays unchanged when there
        /// is no project or active application, when the top object is not an IDeviceObject5, or
        /// when its id is unknown.
        /// </summary>
        public static void SetDeviceType()
        {
            IDeviceObject5 iDeviceObject = null;
            var prj = SystemInstances.Engine.Projects.PrimaryProject;
            // An empty Guid in ActiveApplication means no application is active, so there is no
            // device to classify.
            if (prj is not null && prj.ActiveApplication != default(Guid))
            {
                var appId = prj.ActiveApplication;
                var appmo = SystemInstances.ObjectMgr.GetObjectToRead(prj.Handle, appId);
                // Stops at the first object whose parent Guid is empty, which is the top of the
                // tree. For an application placed under PLC logic under the device, this loop
                // takes two steps.
                while (appmo is not null && appmo.ParentObjectGuid != default)
                {
                    appmo = SystemInstances.ObjectMgr.GetObjectToRead(prj.Handle, appmo.ParentObjectGuid);
                }
                if (appmo is not null)
                {
                    iDeviceObject = appmo?.Object as IDeviceObject5;
                }

                if (iDeviceObject is not null)
                {
                    // The no-simulation identification is used so that the family is recognised
                    // from the real device identity. The ids are compared case-insensitively; for
                    // example "16a9 0002" still selects ECAT.
                    if (iDeviceObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                        iDeviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0002", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceType = SpecifiedDeviceType.ECAT;
                    }
                    else if (iDeviceObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                            iDeviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0001", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceType = SpecifiedDeviceType.RTEX;
                    }
                    else if (iDeviceObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                            iDeviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0006", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceType = SpecifiedDeviceType.ECAT08;
                    }
                    else if (iDeviceObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                            iDeviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0007", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceType = SpecifiedDeviceType.ECAT32;
                    }
                    else if (iDeviceObject.DeviceIdentificationNoSimulation.Type == 4102 &&
                            iDeviceObject.DeviceIdentificationNoSimulation.Id.Equals("16A9 0008", StringComparison.OrdinalIgnoreCase))
                    {
                        DeviceType = SpecifiedDeviceType.ECAT64;
                    }
                }
            }
        }

        /// <summary>
        /// Mutable holder implementing IDeviceIdentification, so table entries can be passed
        /// straight to the comparison overloads that take the interface. InstanceName is an extra
        /// field that those comparisons ignore.
        /// </summary>
        public class DeviceIdentification : IDeviceIdentification
        {
            public DeviceIdentification(int type = 0, string id = null, string version = null, string name = null)
            {
                Type = type;
                Id = id;
                Version = version;
                InstanceName = name;
            }

            public int Type { get; set; }
            public string Id { get; set; }
            public string Version { get; set; }
            public string InstanceName { get; set; }
        }


        #region MetaObject Access
        /// <summary>
        /// Gets a meta-object from a project.
        /// </summary>
        /// <param name="handle">The project that contains the object.</param>
        /// <param name="id">The id of the object.</param>
        /// <returns>The object corresponding to the id or <c>null</c>.</returns>
        public static IMetaObject GetMetaObject(int handle, Guid id)
        {
            // An empty Guid returns null without asking the object manager, so callers can pass an
            // unset parent Guid directly.
            return id == Guid.Empty
                       ? null
                       : SystemInstances.ObjectMgr.GetObjectToRead(handle, id);
        }

        /// <summary>
        /// Returns the meta object of an specified object
        /// </summary>
        public static IMetaObject GetMetaObject(SpecifiedObject specified)
        {
            // Without a primary project there is no handle to search, so the lookup yields null.
            if (SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                return null;
            }
            int handle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            return GetMetaObject(handle, specified);
        }


        /// <summary>
        /// Returns the meta object of an specified object
        /// </summary>
        public static IMetaObject GetMetaObject(int handle, SpecifiedObject specified)
        {
            bool checkDeviceID = false;
            // Kinds missing from the active family's table (for example SoftMotion for ECAT08, or
            // RtexMaster for any ECAT family) return null here instead of throwing on the indexer
            // below.
            if (!SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                return null;
            }

            DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];


            // Candidates are the objects the object manager returns for the table's instance name.
            // The loop then returns the first candidate whose object has the expected kind.
            Guid[] allMetaObjects = SystemInstances.ObjectMgr.GetAllObjects(handle, ident.InstanceName);
            foreach (Guid metaId in allMetaObjects)
            {
                IMetaObject metaObject = GetMetaObject(handle, metaId);

                // Non-device kinds accept the first candidate implementing the expected interface.
                // Device kinds set checkDeviceID and are tested by identification after the
                // switch. Kinds with no case, such as Project, SimulationDevice and the CPU
                // modules, never match, and the method ends with null.
                switch (specified)
                {
                    case SpecifiedObject.PlcLogic:
                        if (metaObject?.Object is IPlcLogicObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.Application:
                        if (metaObject?.Object is IApplicationObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.LibraryManager:
                        if (metaObject?.Object is ILibManObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.TaskConfig:
                        if (metaObject?.Object is ITaskConfigObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.SoftMotion:
                        if (metaObject?.Object is IExplicitConnector)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.MotionFolder:
                    case SpecifiedObject.UserFolder:
                    case SpecifiedObject.SystemFolder:
                        if (metaObject?.Object is IFolderObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.MotionTask:
                        if (metaObject?.Object is ITaskObject)
                        {
                            return metaObject;
                        }
                        continue;

                    case SpecifiedObject.Device:
                    case SpecifiedObject.RtexMaster:
                    case SpecifiedObject.EcatMaster:
                    case SpecifiedObject.UnitConfig:
                    case SpecifiedObject.LANPort1:
                    case SpecifiedObject.LANPort2:
                        // specified does not change inside the loop, so once this is set it
                        // applies to every candidate, which is why it is never reset.
                        checkDeviceID = true;
                        break;
                }

                if (checkDeviceID)
                {
                    IDeviceObject iDeviceObject = metaObject?.Object as IDeviceObject;
                    if (iDeviceObject is not null)
                    {
                        // A candidate matches if it carries either the table's identification or
                        // the simulation device's identification. So the named Device, master or
                        // port is still found when its identification equals the simulation device
                        // entry.
                        if (CheckDeviceIdentification(iDeviceObject, ident) || CheckDeviceIdentification(iDeviceObject, SpecifiedObjectDictionary[DeviceType][SpecifiedObject.SimulationDevice]))
                            return metaObject;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns the first object that GetAllObjects yields for the name and whose Name equals
        /// instanceName exactly. The ContainsKey guard cannot fail for the five current tables,
        /// because each of them has a SimulationDevice entry.
        /// </summary>
        public static IMetaObject GetMetaObjectFromSimulationDevice(int handle, string instanceName)
        {
            SpecifiedObject specified = SpecifiedObject.SimulationDevice;
            if (!SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                return null;
            }

            DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];

            var allMetaObjects = SystemInstances.ObjectMgr.GetAllObjects(handle, instanceName);
            foreach (Guid metaId in allMetaObjects)
            {
                IMetaObject metaObject = GetMetaObject(handle, metaId);
                if (metaObject != null)
                {
                    // Exact, case-sensitive comparison, so only an object with precisely this name
                    // is returned even if GetAllObjects yields others.
                    if (metaObject.Name == instanceName)
                    {
                       return metaObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the parent object of the given object.
        /// </summary>
        /// <param name="obj">Any object.</param>
        /// <returns>The parent object of the given object.</returns>
        public static IMetaObject GetParent(IMetaObject obj)
        {
            // obj must not be null. A top-level object has an empty parent Guid and yields null.
            return obj.ParentObjectGuid == Guid.Empty
                       ? null
                       : GetMetaObject(obj.ProjectHandle, obj.ParentObjectGuid);
        }

        /// <summary>
        /// build a valid identifier from a source string regulated by the same as CoDeSys uses
        /// </summary>
        /// <param name="source"></param>
        /// <returns>a valid identifier</returns>
        public static string BuildIdentifier(string source)
        {
            // Null or empty input yields an empty string without touching the language scanner.
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            // Tracks whether the last appended character was an underscore. Runs of disallowed
            // characters therefore collapse into one underscore; for example "a - b" becomes
            // "a_b".
            bool lastWasUnderline = false;
            StringBuilder sb = new StringBuilder();
            // prefix a leading number
            if (("0123456789").IndexOf(source[0]) >= 0)
            {
                // The digit itself is still copied by the loop below, so "1st axis" becomes
                // "_1st_axis".
                sb.Append('_');
                lastWasUnderline = true;
            }
            // convert illegal characters
            foreach (char c in source)
            {
                // Only ASCII letters and digits are kept. Every other character, including an
                // underscore in the input and any non-ASCII letter, becomes part of a single
                // underscore run; "a__b" therefore becomes "a_b".
                if (c >= '0' && c <= '9' || c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z')
                {
                    sb.Append(c);
                    lastWasUnderline = false;
                }
                else if (!lastWasUnderline)
                {
                    sb.Append('_');
                    lastWasUnderline = true;
                }
            }
            // remove ending undrerlines
            string rst = sb.ToString().TrimEnd('_');
            //check whether the name is a keyword.
            ILMScanner scanner = SystemInstances.LanguageModelMgr.CreateScanner(rst, false, false, false, false);
            // Only the first token of the result is examined. A result that scans as a keyword or
            // other non-identifier token gets a trailing underscore, which turns it into an
            // ordinary identifier.
            scanner.GetNext(out IToken tk);
            if (tk.Type != TokenType.Identifier)
            {
                return rst + "_";
            }
            return rst;
        }

        /// <summary>
        /// to check a identifier is valid and unique.
        /// </summary>
        /// <param name="handle">the project</param>
        /// <param name="name">the identifier to be checked</param>
        /// <param name="prohibits">the characters which should be prohibited to use</param>
        /// <param name="allows">the characters which are allow to be overlapped</param>
        /// <returns>Whether the identifier is valid or not</returns>
        public static bool IsUniqueIdentifier(int handle, string name, string[] prohibits = null, string[] allows = null)
        {
            // The name must first pass GMCommonUtil.IsValidIdentifier. The prohibited list is
            // checked before the allowed list, so a name in both is rejected. Both lists are
            // compared as whole names with exact, case-sensitive equality, not character by
            // character.
            if (GMCommonUtil.IsValidIdentifier(name, true, true, true, true))
            {
                if (prohibits != null && prohibits.Contains(name))
                {
                    return false;
                }
                if (allows != null && allows.Contains(name))
                {
                    return true;
                }
                // A name from the allowed list never reaches this point. Any other name is unique
                // only when the project search returns no object at all.
                Guid[] all = SystemInstances.ObjectMgr.GetAllObjects(handle, name);

                return all.Length == 0;
            }
            return false;
        }
        #endregion

        #region CheckDevice
        /// <summary>
        /// Reads the target's direct parent, so target must have one. When the parent is an
        /// explicit connector, the device that owns that connector is returned. Otherwise the
        /// parent itself is returned if it is a device, and null if it is not.
        /// </summary>
        public static IDeviceObject GetOwnerDevice(IMetaObject target)
        {
            IMetaObject o = SystemInstances.ObjectMgr.GetObjectToRead(target.ProjectHandle, target.ParentObjectGuid);
            IExplicitConnector con = o.Object as IExplicitConnector;
            if (con != null)
            {
                return con.GetDeviceObject();
            }
            return o.Object as IDeviceObject;
        }

        /// <summary>
        /// Tests only the direct parent in the object tree against the specified kind. Any
        /// exception during the lookup or check is turned into false.
        /// </summary>
        public static bool IsParent(IMetaObject obj, SpecifiedObject specified)
        {
            try
            {
                if (!(obj is null))
                {
                    IMetaObject o = GetMetaObject(obj.ProjectHandle, obj.ParentObjectGuid);
                    return CheckDefaultObject(o, specified);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Like IsParent, but it works on the structured view node for the object and delegates the
        /// parent test to GMStructuredViewHelper.IsParent. Exceptions also yield false.
        /// </summary>
        public static bool IsParentNode(IMetaObject obj, SpecifiedObject specified)
        {
            try
            {
                if (!(obj is null))
                {
                    ISVNode node = GMStructuredViewHelper.GetNode(obj.ProjectHandle, obj.ObjectGuid);
                    return GMStructuredViewHelper.IsParent(node, specified);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CheckDeviceIdentification(IMetaObject target, DeviceIdentifire identifire)
        {
            return CheckDeviceIdentification(target?.Object as IDeviceObject, identifire);
        }

        /// <summary>
        /// Group identifiers match either of their two variants, for example RTEX_DEVICE matches
        /// A5N or A6N. The EtherCAT slave kinds test only the type number. Identifiers with no
        /// table entry reach the default branch and yield false.
        /// </summary>
        public static bool CheckDeviceIdentification(IDeviceObject target, DeviceIdentifire identifire)
        {
            switch (identifire)
            {
                case DeviceIdentifire.PLC:
                    return CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.PLC_AGM1CSRX16T1]);

                case DeviceIdentifire.RTEX_DEVICE:
                    return CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.RTEX_DEVICE_A5N]) ||
                           CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.RTEX_DEVICE_A6N]);

                case DeviceIdentifire.DRIVE_RTEX:
                    return CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.DRIVE_RTEX_A5N]) ||
                           CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.DRIVE_RTEX_A6N]);

                case DeviceIdentifire.EtherCAT_ServoMotor_Slave:
                case DeviceIdentifire.EtherCAT_ExceptServoMotor:
                    // Only the type number 0x41 is compared, so the id is ignored. target must not
                    // be null on this path.
                    return target.DeviceIdentification.Type == 0x41; // don't check ID

                case DeviceIdentifire.EtherCAT_ServoMotor_Drive:
                    // Tests the parent device's type rather than the target's own type. This
                    // requires target's parent to exist and to be a device object.
                    return ((GetParent(target.MetaObject).Object as IDeviceObject).DeviceIdentification.Type == 0x41); // don't check ID

                case DeviceIdentifire.SIMULATION_DEVICE:
                    return CheckDeviceIdentification(target, SupportedDeviceIdentification[DeviceIdentifire.SIMULATION_DEVICE]);

                default:
                    // TryGetValue makes unknown identifiers return false instead of throwing.
                    return SupportedDeviceIdentification.TryGetValue(identifire, out DeviceIdentification ident) && CheckDeviceIdentification(target, ident);
            }
        }

        public static bool CheckDeviceIdentification(IMetaObject target, IDeviceIdentification ident)
        {
            return CheckDeviceIdentification(target?.Object as IDeviceObject, ident);
        }

        public static bool CheckDeviceIdentification(IDeviceObject target, IDeviceIdentification ident)
        {
            // Only Type and Id are passed on, so the Version and InstanceName of a
            // DeviceIdentification never affect the match.
            return CheckDeviceIdentification(target, ident.Type, ident.Id);
        }

        public static bool CheckDeviceIdentification(IMetaObject target, int type, string id)
        {
            return CheckDeviceIdentification(target?.Object as IDeviceObject, type, id);
        }

        public static bool CheckDeviceIdentification(IDeviceObject target, int type, string id)
        {
            // A null device never matches. The id comparison ignores case, so "16a9 0001" matches
            // "16A9 0001". An entry with a null id never matches, because String.Equals with a
            // null value is false.
            return target != null && target.DeviceIdentification.Type == type &&
                   target.DeviceIdentification.Id.Equals(id, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks whether the object can be matched to an specified default.
        /// </summary>
        /// <param name="target">The object to be checked.</param>
        /// <param name="specified">The specified default type.</param>
        /// <returns><c>True</c> if the object can be matched to the specified type.</returns>
        public static bool CheckDeviceIdentification(IMetaObject target, SpecifiedObject specified)
        {
            // Non-device kinds need the expected interface and the exact table name. The LAN ports
            // need the shared port identification plus a literal name. Every other kind is matched
            // by identification alone with no name check. Folder and task kinds reach the default
            // branch with a null id and therefore never match.
            if (!SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                return false;
            }

            DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];
            switch (specified)
            {
                case SpecifiedObject.PlcLogic:
                    return target?.Object is IPlcLogicObject && target.Name == ident.InstanceName;

                case SpecifiedObject.Application:
                    return target?.Object is IApplicationObject && target.Name == ident.InstanceName;

                case SpecifiedObject.LibraryManager:
                    return target?.Object is ILibManObject && target.Name == ident.InstanceName;

                case SpecifiedObject.TaskConfig:
                    return target?.Object is ITaskConfigObject && target.Name == ident.InstanceName;

                case SpecifiedObject.SoftMotion:
                    return target?.Object is IExplicitConnector && target.Name == ident.InstanceName;

                case SpecifiedObject.LANPort1:
                    // Both LAN port entries carry the same type and id, so the name is the only
                    // thing that distinguishes port 1 from port 2.
                    return CheckDeviceIdentification(target, ident) && target.Name == "LANPort1";

                case SpecifiedObject.LANPort2:
                    return CheckDeviceIdentification(target, ident) && target.Name == "LANPort2";

                default:
                    return CheckDeviceIdentification(target, ident);
            }
        }

        /// <summary>
        /// Checks whether the object can be matched to an specified default.
        /// </summary>
        /// <param name="target">The object to be checked.</param>
        /// <param name="specified">The specified default type.</param>
        /// <returns><c>True</c> if the object can be matched to the specified type.</returns>
        public static bool CheckDeviceIdentification(IDeviceObject target, SpecifiedObject specified)
        {
            // Overload for callers that already hold the device object. Only SoftMotion is
            // special-cased; every other kind is matched by identification alone.
            if (!SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                return false;
            }

            DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];
            switch (specified)
            {
                case SpecifiedObject.SoftMotion:
                    // The table name is read through the device's MetaObject, so that property
                    // must be set for this branch.
                    return target is IExplicitConnector && target.MetaObject.Name == ident.InstanceName;

                default:
                    return CheckDeviceIdentification(target, ident);
            }
        }

        /// <summary>
        /// Checks whether the object is one of the default objects.
        /// </summary>
        /// <param name="obj">The object to be checked.</param>
        /// <returns><c>True</c> if the object is on of the default objects.</returns>
        public static bool CheckDefaultObject(IMetaObject obj)
        {
            // Tries every kind in the active family's table and stops at the first match. Kinds
            // missing from the table, such as RtexMaster under ECAT, are never tried.
            foreach (SpecifiedObject spec in SpecifiedObjectDictionary[DeviceType].Keys)
            {
                if (CheckDefaultObject(obj, spec))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks whether the object is on of the specified default objects.
        /// </summary>
        /// <param name="obj">The object to be checked.</param>
        /// <param name="specified">The specifed type.</param>
        /// <returns><c>True</c> if the object is the specified default.</returns>
        public static bool CheckDefaultObject(IMetaObject obj, SpecifiedObject specified)
        {
            // A null object or a kind missing from the active family's table yields false, so
            // callers may pass the result of GetParent without a null check.
            if (obj == null || !SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                return false;
            }

            DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];
            switch (specified)
            {
                case SpecifiedObject.Project:
                    // Matches any project object with no name check; the table entry for Project
                    // is not used.
                    return typeof(IProject).IsAssignableFrom(obj.Object.GetType());

                case SpecifiedObject.PlcLogic:
                    return typeof(IPlcLogicObject).IsAssignableFrom(obj.Object.GetType()) && obj.Name == ident.InstanceName;

                case SpecifiedObject.Application:
                    return typeof(IApplicationObject).IsAssignableFrom(obj.Object.GetType()) && obj.Name == ident.InstanceName;

                case SpecifiedObject.LibraryManager:
                    return typeof(ILibManObject).IsAssignableFrom(obj.Object.GetType()) && obj.Name == ident.InstanceName;

                case SpecifiedObject.TaskConfig:
                    return typeof(ITaskConfigObject).IsAssignableFrom(obj.Object.GetType()) && obj.Name == ident.InstanceName;

                case SpecifiedObject.SoftMotion:
                    return typeof(IExplicitConnector).IsAssignableFrom(obj.Object.GetType()) && obj.Name == ident.InstanceName;

                case SpecifiedObject.MotionFolder:
                case SpecifiedObject.UserFolder:
                case SpecifiedObject.SystemFolder:
                    // A folder must be recognised as a default folder by the structured view and
                    // also carry exactly the table name, for example "2_User".
                    return CheckDefaultFolder(obj) && obj.Name == ident.InstanceName;

                case SpecifiedObject.Device:
                    // The root device may carry its real identification or the simulation device
                    // identification, but in both cases it must be named exactly "Device".
                    return (CheckDeviceIdentification(obj, ident) ||
                        CheckDeviceIdentification(obj, SupportedDeviceIdentification[DeviceIdentifire.SIMULATION_DEVICE]))
                            && obj.Name == ident.InstanceName;
                case SpecifiedObject.SimulationDevice:
                    // Simulation device entries have no instance name, so only the identification
                    // is compared.
                    return CheckDeviceIdentification(obj, ident);
                
                default:
                    // Prefix match on the name. For example, a device named "RTEX_Master_1" with
                    // the master identification still counts as RtexMaster, and "LANPort12" would
                    // also satisfy the LANPort1 prefix here. Kinds with a null id, such as
                    // MotionTask, never match here.
                    return CheckDeviceIdentification(obj, ident) && obj.Name.StartsWith(ident.InstanceName);
            }
        }

        /// <summary>
        /// Takes the name separately from the device, so a device can be checked against a name it
        /// does not carry yet. Unlike the meta-object overload, the name must equal the table name
        /// exactly.
        /// </summary>
        public static bool CheckDefaultObject(IDeviceObject obj, string name, SpecifiedObject specified)
        {
            if (SpecifiedObjectDictionary[DeviceType].ContainsKey(specified))
            {
                DeviceIdentification ident = SpecifiedObjectDictionary[DeviceType][specified];
                return CheckDeviceIdentification(obj, ident) && name == ident.InstanceName;
            }
            return false;
        }

        /// <summary>
        /// Check all of the default folders.
        /// </summary>
        /// <param name="obj">The folder to be checked.</param>
        /// <returns><c>True</c> if the folder is one of the system/motion/user default.</returns>
        public static bool CheckDefaultFolder(IMetaObject obj)
        {
            // Delegates to the structured view's default folder test. A null object yields false.
            if (obj is not null)
            {
                ISVNode node = GMStructuredViewHelper.GetNode(obj.ProjectHandle, obj.ObjectGuid);
                return GMStructuredViewHelper.CheckDefaultFolder(node);
            }
            return false;
        }

        /// <summary>
        /// Checks whether the objects corresponding to the given id allows aditional sub-objects.
        /// </summary>
        /// <param name="target">Any given object.</param>
        /// <returns>Whether new sub-objects can be added or not.</returns>
        public static bool IsLimitDevice(IMetaObject target)
        {
            // Returns true when target can take no more children. Limits depend on the kind of
            // target: the root Device, the masters, the unit configuration, the LAN ports and
            // Modbus/Ethernet devices are checked as devices, the SoftMotion pool as a connector,
            // and the Motion and User folders as folders. Anything not listed is never full.
            if (target?.Object is IDeviceObject)
            {
                if (CheckDefaultObject(target, SpecifiedObject.Device))
                {
                    int cnt = GetChildDeviceCount(target, DeviceIdentifire.MODBUS_COM);
                    return cnt >= 1;
                }

                if (CheckDefaultObject(target, SpecifiedObject.RtexMaster))
                {
                    int drvCnt = GetChildDeviceCount(target, DeviceIdentifire.DRIVE_RTEX);
                    int serverDeviceLimit = GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0))
                        ? 32
                        : 16;

                    return drvCnt >= serverDeviceLimit;
                }

                if (CheckDefaultObject(target, SpecifiedObject.EcatMaster))
                {
                    if (GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)))
                    {
                        // On the newer device version, the master is full exactly when
                        // EnableEtherCatDeviceCommand reports that the slave limit is reached.
                        return !EnableEtherCatDeviceCommand(target);
                    }
                    else
                    {
                        var powerCnt = GetChildDeviceCountEtherCAT(target);
                        // On older device versions every direct sub-object counts, whatever its
                        // kind, against GetLimitSlaveCount.
                        return powerCnt >= GetLimitSlaveCount();
                    }
                }

                if (CheckDefaultObject(target, SpecifiedObject.UnitConfig))
                {
                    int subCnt = GetChildDeviceCount(target);
                    // The CPU modules do not count against the limit. For example, 18 device
                    // children including one each of CPU_IO, CPU_PWM and CPU_HSC leave 15, which
                    // makes the unit configuration full.
                    subCnt = subCnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_IO);
                    subCnt = subCnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_PWM);
                    subCnt = subCnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_HSC);

                    return subCnt >= 15;
                }

                // A simulation device named "LANPort1" is treated as port 1, so simulated projects
                // get the same limit of 16 connections.
                if (CheckDefaultObject(target, SpecifiedObject.LANPort1) ||
                    (CheckDefaultObject(target, SpecifiedObject.SimulationDevice) && target.Name == "LANPort1"))
                {
                    int cnt = GetConnectionCount(target);
                    return cnt >= 16;
                }

                // Port 2 allows 32 connections, counted the same way as for port 1.
                if (CheckDefaultObject(target, SpecifiedObject.LANPort2) ||
                    (CheckDefaultObject(target, SpecifiedObject.SimulationDevice) && target.Name == "LANPort2"))
                {
                    int cnt = GetConnectionCount(target);
                    return cnt >= 32;
                }

                IDeviceObject targetObj = target.Object as IDeviceObject;
                // A MODBUS_COM device is full as soon as it has any device child.
                if (CheckDeviceIdentification(targetObj, DeviceIdentifire.MODBUS_COM))
                {
                    return GetChildDeviceCount(target) >= 1;
                }

                if (CheckDeviceIdentification(targetObj, DeviceIdentifire.MODBUS_TCP_MASTER))
                {
                    IMetaObject parentObj = GetParent(target);
                    // A TCP master has no limit of its own; it inherits whether its parent,
                    // normally a LAN port, is full. A null parent yields false.
                    return IsLimitDevice(parentObj);
                }

                if (CheckDeviceIdentification(targetObj, DeviceIdentifire.RTEX_ETHERNET_SCANNER) ||
                    CheckDeviceIdentification(targetObj, DeviceIdentifire.ECAT_ETHERNET_SCANNER))
                {
                    IMetaObject parentObj = GetParent(target);
                    // Scanners likewise inherit their parent's limit.
                    return IsLimitDevice(parentObj);
                }

                if (CheckDeviceIdentification(targetObj, DeviceIdentifire.RTEX_ETHERNET_ADAPTER) ||
                    CheckDeviceIdentification(targetObj, DeviceIdentifire.ECAT_ETHERNET_ADAPTER))
                {
                    int cnt = GetChildDeviceCount(target);
                    IMetaObject parentObj = GetParent(target);
                    // An adapter with children already counts as one connection on its port, and
                    // adding more children does not raise that count. Only an empty adapter on a
                    // full port is reported as full.
                    return cnt == 0 && IsLimitDevice(parentObj);
                }
            }
            else if (target?.Object is IExplicitConnector)
            {
                if (CheckDefaultObject(target, SpecifiedObject.SoftMotion))
                {
                    // Both the RTEX and ECAT families allow 20 devices under the SoftMotion pool.
                    // The other families have no SoftMotion entry, so CheckDefaultObject fails
                    // first and false is returned.
                    if (DeviceType == SpecifiedDeviceType.RTEX)
                    {
                        return GetChildDeviceCount(target) >= 20;
                    }
                    else if (DeviceType == SpecifiedDeviceType.ECAT)
                    {
                        return GetChildDeviceCount(target) >= 20;
                    }
                }
            }
            else if (target?.Object is IFolderObject)
            {
                if (CheckDefaultObject(target, SpecifiedObject.MotionFolder))
                {
                    ISVNode node = GMStructuredViewHelper.GetNode(target.ProjectHandle, target.ObjectGuid);
                    // Counts the children of the structured view node, not of the object tree. So
                    // a Motion folder holding any single item is full.
                    return node.Children.Length >= 1;
                }

                if (CheckDefaultObject(target, SpecifiedObject.UserFolder))
                {
                    ISVNode node = GMStructuredViewHelper.GetNode(target.ProjectHandle, target.ObjectGuid);
                    // The User folder accepts up to 50 items in the structured view.
                    return node.Children.Length >= 50;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the project is online mode.
        /// </summary>
        /// <returns></returns>
        public static bool IsOnlineDevice()
        {
            // Returns false when there is no project, when the project is a library file, when the
            // top-level device is in simulation mode or is not an IDeviceObject4, or when no
            // IOnlineDevice3 exists for that device.
            if (SystemInstances.Engine.Projects.PrimaryProject == null)
            {
                return false;
            }

            // The file name is lowercased before the extension test, so any mix of upper and lower
            // case in the extension is recognised.
            if (Path.GetFileName(SystemInstances.Engine.Projects.PrimaryProject.Path).ToLower().EndsWith(GMProgrammerDefine.LIBRARYEXTENSION))
            {
                return false;
            }

            int handle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            Guid app = SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
            if (SystemInstances.ObjectMgr.ExistsObject(handle, app))
            {
                IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(handle, app);
                // Climbs with lightweight stubs to the top-level object; only that final object is
                // loaded in full.
                while (stub.ParentObjectGuid != Guid.Empty)
                {
                    stub = SystemInstances.ObjectMgr.GetMetaObjectStub(handle, stub.ParentObjectGuid);
                }
                IMetaObject device = SystemInstances.ObjectMgr.GetObjectToRead(handle, stub.ObjectGuid);
                if (device is null)
                {
                    return false;
                }

                if (device.Object is IDeviceObject4 idevice)
                {
                    if (idevice.SimulationMode)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                // The online device is looked up by the Guid of the top-level device, not of the
                // application.
                IOnlineDevice3 od = SystemInstances.OnlineMgr.GetOnlineDevice(stub.ObjectGuid) as IOnlineDevice3;
                if (od == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether the objects corresponding to the given id allows aditional sub-objects or locked by TRACE object.
        /// </summary>
        /// <param name="target">Any given object.</param>
        /// <returns>Whether new sub-objects can be added or not.</returns>
        public static bool IsLimitObject(IMetaObject target)
        {
            // Same folder limits as IsLimitDevice. For the root Device, however, the limit is one
            // trace object, not one MODBUS_COM device.
            if (target?.Object is IFolderObject)
            {
                if (CheckDefaultObject(target, SpecifiedObject.MotionFolder))
                {
                    ISVNode node = GMStructuredViewHelper.GetNode(target.ProjectHandle, target.ObjectGuid);
                    return node.Children.Length >= 1;
                }
                if (CheckDefaultObject(target, SpecifiedObject.UserFolder))
                {
                    ISVNode node = GMStructuredViewHelper.GetNode(target.ProjectHandle, target.ObjectGuid);
                    return node.Children.Length >= 50;
                }
            }
            else if (target?.Object is IDeviceObject)
            {
                if (CheckDefaultObject(target, SpecifiedObject.Device))
                {
                    int cnt = GetChildDeviceTraceCount(target);
                    return cnt >= 1;
                }
            }

            return false;
        }

        /// <summary>
        /// To check whether the project is 1P device model or not.
        /// </summary>
        /// <returns></returns>
        public static bool IsGM1PDevice()
        {
            // Reads the backing field, so the result is the same as checking DeviceType against
            // the three ECAT0x families; RTEX and ECAT give false.
            return deviceType == SpecifiedDeviceType.ECAT08 || 
                deviceType == SpecifiedDeviceType.ECAT32 ||
                deviceType == SpecifiedDeviceType.ECAT64;
        }

        /// <summary>
        /// Return the maximum number of slaves to connect a slave port.
        /// </summary>
        public static int GetLimitMotorCount()
        {
            // Servo motor limit per family: ECAT 32, ECAT08 12, ECAT32 32, ECAT64 64, and 32 for
            // RTEX or any other value.
            if (DeviceType == SpecifiedDeviceType.ECAT)
            {
                return 32;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT08)
            {
                return 12;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT32)
            {
                return 32;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT64)
            {
                return 64;
            }
            return 32;
        }

        /// <summary>
        /// Return the maximum number of salves to connect a EtherCAT master port.
        /// </summary>
        public static int GetLimitSlaveCount()
        {
            // Slave limit per family: ECAT 32, ECAT08 16, ECAT32 32, ECAT64 64, and 32 otherwise.
            // Only ECAT08 differs from the motor limit (16 slaves against 12 motors).
            if (DeviceType == SpecifiedDeviceType.ECAT)
            {
                return 32;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT08)
            {
                return 16;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT32)
            {
                return 32;
            }
            else if (DeviceType == SpecifiedDeviceType.ECAT64)
            {
                return 64;
            }
            return 32;
        }

        /// <summary>
        /// Checks whether the objects corresponding to the given id allows aditional sub-objects.
        /// </summary>
        /// <param name="target">Any given object.</param>
        /// <returns>Whether new sub-objects can be added or not.</returns>
        public static bool CanAppendObject(IMetaObject target)
        {
            // The result is the opposite of IsLimitObject: true means a child may be added. A null
            // target is refused.
            if (target == null)
            {
                return false;
            }

            if (CheckDefaultObject(target, SpecifiedObject.Device))
            {
                // Check TRACE object
                int cnt = GetChildDeviceTraceCount(target);
                // The root Device takes at most one trace object; any existing trace refuses
                // another.
                return cnt < 1;
            }
            else if (CheckDefaultObject(target, SpecifiedObject.Application))
            {
                int cnt = GetChildAxisgroupCount(target);
                // An application takes at most three axis groups; with 0, 1 or 2 present another
                // may be added.
                return cnt < 3;
            }

            return true;
        }

        /// <summary>
        /// Checks whether the objects corresponding to the given id allows aditional sub-objects.
        /// </summary>
        /// <param name="target">Any given object.</param>
        /// <returns>Whether new sub-objects can be added or not.</returns>
        public static bool CanAppendObject(IMetaObject target, IDeviceObject device)
        {
            // The checks run in a fixed order: root Device, then RTEX master, then SoftMotion
            // pool, then EtherCAT master, then unit configuration, then LAN ports, then the
            // generic rules for Modbus and Ethernet parents. The first check that matches target
            // decides the result. device is the object about to be added and is dereferenced by
            // the unit configuration and LAN port checks.
            if (target == null)
            {
                return false;
            }

            if (CheckDefaultObject(target, SpecifiedObject.Device))
            {
                // Only one MODBUS_COM child is allowed, with the same version-dependent zero count
                // as in IsLimitDevice.
                int cnt = GetChildDeviceCount(target, DeviceIdentifire.MODBUS_COM);
                return cnt < 1;
            }

            SpecifiedObject lmt = SpecifiedObject.Project;
            DeviceIdentifire limitDevice = DeviceIdentifire.MODBUS_TCP_MASTER;
            int limitPowerCount = 0;
            int limitSoftMotionCount = 0;
            int maxLimit = 0;
            int addingDeviceCount = 0;

            // These defaults are only used by the RTEX branch just below.
            lmt = SpecifiedObject.RtexMaster;
            limitDevice = DeviceIdentifire.RTEX_DEVICE;
            maxLimit = GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0))
                        ? 32
                        : 16;

            // ----------------------------- for RTEX ------------------------------
            if (DeviceType == SpecifiedDeviceType.RTEX &&
                CheckDefaultObject(target, lmt))
            {
                // Counts RTEX_DEVICE A5N and A6N children of the master that the project lookup
                // finds, not of target itself, and then adds the one being added. With a limit of
                // 16: 15 existing plus 1 gives 16, which is allowed; 16 plus 1 gives 17, which is
                // refused.
                limitPowerCount = GetChildDeviceCount(lmt, limitDevice);

                addingDeviceCount = 1;
                limitPowerCount += addingDeviceCount;

                return limitPowerCount <= maxLimit;
            }
            // ----------------------------- for SoftMotion ------------------------------
            else if (DeviceType == SpecifiedDeviceType.RTEX &&
                     CheckDefaultObject(target, SpecifiedObject.SoftMotion))
            {
                // Counts device children of the SoftMotion pool found in the project, plus the new
                // one. With 19 existing the total is 20, which is allowed; with 20 existing the
                // total is 21, which is refused.
                limitSoftMotionCount = GetChildDeviceCount(SpecifiedObject.SoftMotion);

                addingDeviceCount = 1;
                limitSoftMotionCount += addingDeviceCount;

                return limitSoftMotionCount <= 20;
            }
            // ----------------------------- for EtherCAT ------------------------------
            else if ((DeviceType == SpecifiedDeviceType.ECAT ||
                     DeviceType == SpecifiedDeviceType.ECAT08 ||
                     DeviceType == SpecifiedDeviceType.ECAT32 ||
                     DeviceType == SpecifiedDeviceType.ECAT64) &&
                     CheckDefaultObject(target, SpecifiedObject.EcatMaster))
            {
                // The flag is cleared before the check so that it applies only to this call. When
                // the flag is false or the version check fails, no later branch matches an
                // EtherCAT master, and the method ends with true.
                if (GMCommonUtil.CheckDeviceVersion(new Version(1, 4, 1, 0)) && IsECATMasterDeviceAppend == true)
                {
                    IsECATMasterDeviceAppend = false;
                    return CanAppendEtherCATDevice(target, device, true);
                }
            }

            if (CheckDefaultObject(target, SpecifiedObject.UnitConfig))
            {
                if (CheckDeviceIdentification(device, DeviceIdentifire.CPU_IO) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.CPU_PWM) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.CPU_HSC))
                {
                    // CPU_IO, CPU_PWM and CPU_HSC may each appear only once. The count uses the
                    // new device's own identification, so only children of the same module kind
                    // block it.
                    return GetChildDeviceCount(target, device.DeviceIdentification) == 0 ? true : false;
                }
                else
                {
                    int cnt = GetChildDeviceCount(target);
                    cnt = cnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_IO);
                    cnt = cnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_PWM);
                    cnt = cnt - GetChildDeviceCount(target, DeviceIdentifire.CPU_HSC);

                    // All other modules share a limit of 15, not counting the three CPU module
                    // kinds.
                    return cnt < 15;
                }
            }

            else if (CheckDefaultObject(target, SpecifiedObject.LANPort1))
            {
                // Port 1 accepts one TCP master and TCP slave devices up to 16 connections.
                // Scanners, adapters and everything else are refused.
                if (CheckDeviceIdentification(device, DeviceIdentifire.MODBUS_TCP_MASTER))
                {
                    return GetChildDeviceCount(target, device.DeviceIdentification) == 0 ? true : false;
                }
                else if (CheckDeviceIdentification(device, DeviceIdentifire.MODBUS_TCP_SLAVE_DEVICE))
                {
                    return GetConnectionCount(target) < 16;
                }
                else
                {
                    return false;
                }
            }
            else if (CheckDefaultObject(target, SpecifiedObject.LANPort2))
            {
                // Port 2 accepts one TCP master and one device of each scanner and adapter
                // identification, plus TCP slave devices up to 32 connections.
                if (CheckDeviceIdentification(device, DeviceIdentifire.MODBUS_TCP_MASTER) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.RTEX_ETHERNET_SCANNER) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.ECAT_ETHERNET_SCANNER) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.RTEX_ETHERNET_ADAPTER) ||
                    CheckDeviceIdentification(device, DeviceIdentifire.ECAT_ETHERNET_ADAPTER))
                {
                    return GetChildDeviceCount(target, device.DeviceIdentification) == 0 ? true : false;
                }
                else if (CheckDeviceIdentification(device, DeviceIdentifire.MODBUS_TCP_SLAVE_DEVICE))
                {
                    return GetConnectionCount(target) < 32;
                }
                else
                {
                    return false;
                }
            }

            // Check children of each IDeviceObject.
            IDeviceObject targetObj = target.Object as IDeviceObject;
            // A MODBUS_COM device takes a child only while it has none.
            if (CheckDeviceIdentification(targetObj, DeviceIdentifire.MODBUS_COM))
            {
                return GetChildDeviceCount(target) < 1;
            }

            if (CheckDeviceIdentification(targetObj, DeviceIdentifire.MODBUS_TCP_MASTER) ||
                CheckDeviceIdentification(targetObj, DeviceIdentifire.RTEX_ETHERNET_SCANNER) ||
                CheckDeviceIdentification(targetObj, DeviceIdentifire.ECAT_ETHERNET_SCANNER) ||
                CheckDeviceIdentification(targetObj, DeviceIdentifire.RTEX_ETHERNET_ADAPTER) ||
                CheckDeviceIdentification(targetObj, DeviceIdentifire.ECAT_ETHERNET_ADAPTER))
            {
                // Children of a TCP master, scanner or adapter consume connections of the LAN port
                // above them, so the port's count decides. If the parent is not a LAN port the add
                // is refused.
                IMetaObject parentTarget = GetParent(target);
                if (CheckDefaultObject(parentTarget, SpecifiedObject.LANPort1))
                {
                    return GetConnectionCount(parentTarget) < 16;
                }
                else if (CheckDefaultObject(parentTarget, SpecifiedObject.LANPort2))
                {
                    // An adapter that already has children counts as a single connection, so
                    // another child does not change the port's count and is always allowed.
                    if ((CheckDeviceIdentification(targetObj, DeviceIdentifire.RTEX_ETHERNET_ADAPTER) ||
                        CheckDeviceIdentification(targetObj, DeviceIdentifire.ECAT_ETHERNET_ADAPTER)) &&
                        GetChildDeviceCount(target) != 0)
                    {
                        return true;
                    }
                    return GetConnectionCount(parentTarget) < 32;
                }
                else
                {
                    return false;
                }
            }

            // Targets that no rule above covers accept children without limit.
            return true;
        }

        /// <summary>
        /// Compares only servo motors. Enabled motors already under the EtherCAT master are
        /// counted; target is used when it is the master, otherwise the master is looked up. Every
        /// type-1027 device below the candidate is then added, disabled or not, and the call
        /// refuses when the sum exceeds GetLimitMotorCount. For example, with ECAT08 (limit 12), 10
        /// existing motors plus a candidate with 3 gives 13, which is refused and sets
        /// EtherCatDeviceAddMessage.
        /// </summary>
        public static bool CanShowEtherCATDevice(IMetaObject target, IDeviceObject device)
        {

            uint limitServo = (uint)GetLimitMotorCount();
            int addingServoMotorCount = 0;
            int addingServoAMP = 0;
            int addingNotServoAMP = 0;
            // Either master identification lets target itself be counted; for any other target the
            // counts come from the default EcatMaster, and stay zero if it is missing.
            if (CheckDeviceIdentification(target, DeviceIdentifire.EtherCAT_Master) || CheckDeviceIdentification(target, DeviceIdentifire.EtherCATP_Master))
            {
                GetEtherCatDeviceCount(target, out addingServoMotorCount, out addingServoAMP, out addingNotServoAMP);
            }
            else
            {
                //Device get, ComboBox the upper is included.
                IMetaObject ecatMaster = GetMetaObject(SpecifiedObject.EcatMaster);
                if (ecatMaster != null && (CheckDeviceIdentification(ecatMaster, DeviceIdentifire.EtherCAT_Master) || CheckDeviceIdentification(ecatMaster, DeviceIdentifire.EtherCATP_Master)))
                {
                    GetEtherCatDeviceCount(ecatMaster, out addingServoMotorCount, out addingServoAMP, out addingNotServoAMP);
                }
            }
            int limitServoMotorCount = 0;
            int limitServoAMPCount = 0;
            int limitNotServoAMPCount = 0;
            // Device added
            GetEtherCatDeviceCount(device.MetaObject, out limitServoMotorCount, out limitServoAMPCount, out limitNotServoAMPCount, false);

            if (limitServoMotorCount > 0)
            {
                if (addingServoMotorCount + limitServoMotorCount > limitServo)
                {
                    EtherCatDeviceAddMessage = string.Format(Properties.Resources.EtherCatDeviceAddMessage_Message, Properties.Resources.EtherCatDeviceAddMessage_EtherCATMotor);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the objects corresponding to the given id allows aditional sub-objects. (for EtherCAT)
        /// </summary>
        /// <param name="target">Any given object.</param>
        /// <returns>Whether new sub-objects can be added or not.</returns>
        public static bool CanAppendEtherCATDevice(IMetaObject target, IDeviceObject device, bool checkDisable = true)
        {
            // Existing counts come from the EtherCAT master when target is an explicit connector,
            // otherwise from target itself. The candidate's counts come from its description in
            // the device repository, not from the project tree. The motor limit is checked first,
            // then the slave limit, and each refusal sets its own message.
            uint limitServo = (uint)GetLimitMotorCount();
            int addingServoMotorCount = 0;
            int addingServoAMPCount = 0;
            int addingNotServoAMPCount = 0;
            // Check the number of already exists objects
            if (target.Object is IExplicitConnector)
            {
                //Device get, ComboBox the upper is included.
                IMetaObject ecatMaster = GetMetaObject(SpecifiedObject.EcatMaster);
                if (ecatMaster != null && ecatMaster.Object is IDeviceObject)
                {
                    GetEtherCatDeviceCount(ecatMaster, out addingServoMotorCount, out addingServoAMPCount, out addingNotServoAMPCount);
                }
            }
            else
            {
                GetEtherCatDeviceCount(target, out addingServoMotorCount, out addingServoAMPCount, out addingNotServoAMPCount);
            }

            int limitServoMotorCount = 0;
            int limitServoAMPCount = 0;
            int limitNotServoAMPCount = 0;

            // Device added
            if (device is ISlotDeviceObject && checkDisable)
            {
                // With checkDisable, a disabled slot device is always allowed, because it
                // contributes nothing to either limit.
                if (device.Disable)
                {
                    return true;
                }
            }
            GetEtherCatDeviceCountFromAddingDevice(out limitServoMotorCount, out limitServoAMPCount, out limitNotServoAMPCount, device.DeviceIdentification);

            if (limitServoMotorCount > 0)
            {
                if (addingServoMotorCount + limitServoMotorCount > limitServo)
                {
                    EtherCatDeviceAddMessage = string.Format(Properties.Resources.EtherCatDeviceAddMessage_Message, Properties.Resources.EtherCatDeviceAddMessage_EtherCATMotor);
                    return false;
                }
            }

            // Slot devices are only checked against the motor limit. Other devices also count as
            // one slave: for ECAT08 (limit 16), 15 existing slaves plus 1 gives 16, which is
            // allowed, while 16 plus 1 gives 17, which is refused.
            if (!(device is ISlotDeviceObject))
            {
                if (limitServoAMPCount > 0 || limitNotServoAMPCount > 0)
                {
                    if (addingServoAMPCount + addingNotServoAMPCount + limitServoAMPCount + limitNotServoAMPCount > GetLimitSlaveCount())
                    {
                        EtherCatDeviceAddMessage = string.Format(Properties.Resources.EtherCatDeviceAddMessage_Message, Properties.Resources.EtherCatDeviceAddMessage_BesidesTheServoAmplifier);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the device description from the device repository. Each child element that is a
        /// Connector with deviceType="1027", or a DeviceIdentification whose text contains
        /// "1027&lt;/Type&gt;", adds one motor. For example, two such connectors give 2 motors, 1
        /// servo amplifier and 0 other slaves. When the repository has no description, all three
        /// counts stay zero and the candidate adds nothing to either limit.
        /// </summary>
        public static void GetEtherCatDeviceCountFromAddingDevice(out int addingServoMotorCount, out int addingServoAMP, out int addingNotServoAMP, IDeviceIdentification deviceIdentification)
        {
            addingServoMotorCount = 0;
            addingServoAMP = 0;
            addingNotServoAMP = 0;
            // Retrieves entire devices XML described settings.
            IDeviceRepository deviceRepository = _3S.ElreVia.Core.Components.ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IDeviceRepository>();
            XmlNode XMLnode = deviceRepository.GetXmlDeviceNode(deviceIdentification);
            if (XMLnode != null)
            {
                foreach (XmlNode items in XMLnode.ChildNodes)
                {
                    // Check servo motor connector node in slave's settings XML.
                    if (items.Name.Equals("Connector") &&
                        items.InnerXml.Contains("deviceType=\"1027\""))
                    {
                        addingServoMotorCount += 1;
                    }
                    // Check servo motor vender specific identification node in slave's settings XML.
                    else if (items.Name.Equals("DeviceIdentification") &&
                        items.InnerXml.Contains("1027</Type>"))
                    {
                        addingServoMotorCount += 1;
                    }
                }
                // A described device is classified exactly once: as a servo amplifier if it has at
                // least one motor, otherwise as another slave.
                if (addingServoMotorCount > 0)
                {
                    addingServoAMP += 1;
                }
                else
                {
                    addingNotServoAMP += 1;
                }
            }
        }

        /// <summary>
        /// Each direct child of targetObject is one slave. A child with any type-1027 device in its
        /// subtree counts as a servo amplifier, otherwise as another slave. servoMotorCount is the
        /// total over all children of type-1027 devices that pass the disable rules. For example,
        /// child A with two enabled drives and child B with none gives servoAMP 1, notServoAMP 1
        /// and servoMotorCount 2. Disabling A leaves servoAMP at 1 but drops the motor count to 0.
        /// A null target yields zeros.
        /// </summary>
        public static void GetEtherCatDeviceCount(IMetaObject targetObject, out int servoMotorCount, out int servoAMP, out int notServoAMP, bool checkDisable = true)
        {
            servoMotorCount = 0;
            servoAMP = 0;
            notServoAMP = 0;
            IDeviceObject device = null;
            int[] results = new int[2] { 0, 0 };
            List<IMetaObject> treeMetaObjects = new List<IMetaObject>();
            foreach (var guid in targetObject?.SubObjectGuids ?? new Guid[0])
            {
                IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(targetObject.ProjectHandle, guid);
                device = metaObject?.Object as IDeviceObject;
                // Only the per-child device count is reset; the enabled-motor total in results[1]
                // deliberately accumulates across all children.
                results[0] = 0;
                treeMetaObjects.Clear();
                // The path list starts as master then child, so a disabled device anywhere on the
                // way down suppresses the motors below it.
                treeMetaObjects.Add(targetObject);
                treeMetaObjects.Add(metaObject);
                // Children that are neither devices nor have sub-objects are not walked. They
                // still increment notServoAMP below, because results[0] stays zero.
                if (device != null || (metaObject != null && metaObject.SubObjectGuids != null && metaObject.SubObjectGuids.Length > 0))
                {
                    CalculateTheNumberOfECATDevices(targetObject, metaObject, checkDisable, ref results, ref treeMetaObjects);
                }
                if (results[0] > 0)
                {
                    servoAMP = servoAMP + 1;
                }
                else if (!(results[0] > 0))
                {
                    notServoAMP = notServoAMP + 1;
                }
            }
            if (results != null && results.Length == 2)
            {
                // results always has two elements here, so the accumulated enabled-motor total is
                // always copied out.
                servoMotorCount = results[1];
            }
        }

        /// <summary>
        /// Only a device node that is the default EtherCAT master, or whose type is 0x41, can
        /// receive a paste. The counts under the master are combined with what the pasted objects
        /// add, then checked against the motor limit first and the slave limit second. On success
        /// the append flag is cleared.
        /// </summary>
        public static bool CanPasteEtherCatDevice(System.Collections.ArrayList objectsToPaste, ISVNode seleteNode)
        {
            uint limitServo = (uint)GetLimitMotorCount();
            IDeviceObject devcie = seleteNode.GetObjectToRead().Object as IDeviceObject;
            if (devcie == null)
            {
                return false;
            }
            if (!(GMStructuredViewHelper.CheckDefaultObject(seleteNode, SpecifiedObject.EcatMaster) || devcie.DeviceIdentification.Type == 0x41))
            {
                return false;
            }
            // Check the number of already exists objects.
            int addingServoMotorCount = 0;
            int addingServoAMPCount = 0;
            int addingNotServoAMPCount = 0;
            int limitServoMotorCount = 0;

            IMetaObject mo = null;
            // Pasting onto the master counts the master itself. Pasting onto a type 0x41 device
            // counts the project's default EcatMaster instead.
            if (GMStructuredViewHelper.CheckDefaultObject(seleteNode, SpecifiedObject.EcatMaster))
            {
                mo = seleteNode.GetObjectToRead();
            }
            else if (devcie.DeviceIdentification.Type == 0x41)
            {
                mo = GetMetaObject(SpecifiedObject.EcatMaster);
            }
            GetEtherCatDeviceCount(mo, out addingServoMotorCount, out addingServoAMPCount, out addingNotServoAMPCount);

            foreach (IPastedObject po in objectsToPaste)
            {
                if (po?.Object is IDeviceObject && ((IDeviceObject)po.Object).DeviceIdentification.Type == 1027 &&
                    !((IDeviceObject)po.Object).Disable)
                {
                    ISVNode parentSV = GMStructuredViewHelper.GetNode(po.ParentSVNodeGuid);
                    IPastedObject addNodeIPasteObject = null;
                    // A pasted enabled type-1027 device adds a motor only if its original parent
                    // node's name matches another pasted object that is an enabled device, meaning
                    // the parent was copied in the same batch.
                    if (objectsToPaste.Cast<IPastedObject>().Any() && objectsToPaste.Cast<IPastedObject>().Where(x => x.Name.Equals(parentSV.Name)).Any())
                    {
                        addNodeIPasteObject = objectsToPaste.Cast<IPastedObject>().Where(x => x.Name.Equals(parentSV.Name)).First();
                    }
                    if (addNodeIPasteObject != null && addNodeIPasteObject?.Object is IDeviceObject && addNodeIPasteObject?.Object != null && !((IDeviceObject)addNodeIPasteObject.Object).Disable)
                    {
                        addingServoMotorCount++;
                    }
                }

                // A pasted object whose original parent is the EtherCAT master is a new slave.
                // This requires the master to exist and the pasted Guid to resolve in the primary
                // project.
                if (po.ParentSVNodeGuid == GetMetaObject(SpecifiedObject.EcatMaster).ObjectGuid)
                {
                    int handle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                    IMetaObject metaObject = GetMetaObject(handle, po.ObjectGuid);

                    if (metaObject.SubObjectGuids.Count() <= 0)
                    {
                        // A pasted slave with no sub-objects counts as another slave and needs no
                        // further inspection.
                        addingNotServoAMPCount++;
                        continue;
                    }

                    foreach (Guid guid in metaObject.SubObjectGuids)
                    {
                        IMetaObject obj = GetMetaObject(handle, guid);
                        if (obj?.Object is IDeviceObject)
                        {
                            IDeviceObject device = obj?.Object as IDeviceObject;
                            if (device != null)
                            {
                                if (device.DeviceIdentification.Type == 1027)
                                {
                                    limitServoMotorCount++;
                                }
                            }
                        }
                    }
                    if (limitServoMotorCount > 0)
                    {
                        addingServoAMPCount++;
                    }
                    else
                    {
                        addingNotServoAMPCount++;
                    }
                }
            }
            // Device added.
            if (addingServoMotorCount > limitServo)
            {
                EtherCatDeviceAddMessage = string.Format(Properties.Resources.EtherCatDeviceAddMessage_Message, Properties.Resources.EtherCatDeviceAddMessage_EtherCATMotor);
                return false;
            }
            else if (addingNotServoAMPCount + addingServoAMPCount > GetLimitSlaveCount())
            {
                EtherCatDeviceAddMessage = string.Format(Properties.Resources.EtherCatDeviceAddMessage_Message, Properties.Resources.EtherCatDeviceAddMessage_EtherCATDevice);
                return false;
            }
            // Clearing the flag here means a following CanAppendObject call does not repeat the
            // EtherCAT check for this paste.
            IsECATMasterDeviceAppend = false;
            return true;
        }

        /// <summary>
        /// to get the communication cycle meta-object in the opened project
        /// </summary>
        /// <returns>the communication cycle meta-object if success;otherwise, null</returns>
        public static IParameter GetRTEXMasterCommunicationCycle()
        {
            // Returns the host parameter with id 2231369730 from the first connector with
            // ModuleType 8004 on the first device named exactly "RTEX_Master". It returns null
            // without a project or when no such connector exists.
            if (SystemInstances.Engine.Projects.PrimaryProject is null)
            {
                return null;
            }

            int handle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            Guid[] guidArray = SystemInstances.ObjectMgr.GetAllObjects(handle, "RTEX_Master");
            foreach (Guid guid in guidArray)
            {
                IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(handle, guid);
                // GetAllObjects may return more than the exact name, so an exact, case-sensitive
                // comparison filters the results.
                if (metaObject.Name.Equals("RTEX_Master"))
                {
                    // metaObject.Object is dereferenced, so each returned Guid is assumed to
                    // resolve to a loaded object.
                    if (typeof(IDeviceObject).IsAssignableFrom(metaObject.Object.GetType()))
                    {
                        IDeviceObject device = metaObject.Object as IDeviceObject;
                        IConnectorCollection gcConnectorCollection = device.Connectors;
                        foreach (IConnector gcConnector in gcConnectorCollection)
                        {
                            if (gcConnector.ModuleType == 8004)
                            {
                                IParameter gcParameter = gcConnector.HostParameterSet.GetParameter(2231369730L);
                                return gcParameter;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// to set the MAC ID value of the param_MAC_ID of the specific RTEX device or EtherCAT device
        /// </summary>
        /// <param name="gUID_In"></param>
        /// <param name="mAC_ID_In"></param>
        public static void SetMACID(Guid gUID_In, int mAC_ID_In)
        {
            // Opens the object for modification and writes the decimal text of the value into
            // parameter 1 of every connector with ModuleType 8005. It then commits the object with
            // SetObject. Without a project, or when the object is not found, nothing is changed.
            if (SystemInstances.Engine.Projects.PrimaryProject is null)
            {
                return;
            }

            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToModify(GetMetaObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, gUID_In));
            if (metaObject != null)
            {
                IDeviceObject iDeviceObject = metaObject.Object as IDeviceObject;
                IConnectorCollection iConnectors = iDeviceObject.Connectors;
                foreach (IConnector iConnector in iConnectors)
                {
                    if (iConnector.ModuleType == 8005)
                    {
                        IParameter iParam = iConnector.HostParameterSet.GetParameter(1L);
                        iParam.Value = mAC_ID_In.ToString();
                    }
                }
                // Runs once after all matching connectors have been updated, so the changes are
                // stored in a single write.
                SystemInstances.ObjectMgr.SetObject(metaObject, true);
            }
        }

        /// <summary>
        /// Reads parameter 1 of the first connector with ModuleType 8005 and parses it as an
        /// integer; a non-numeric value makes Int32.Parse throw. It returns null without a project,
        /// when the object is missing, or when no such connector exists.
        /// </summary>
        public static Nullable<int> GetMACID(Guid gUID_In)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject is null)
            {
                return null;
            }

            IMetaObject metaObject = GetMetaObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, gUID_In);
            if (metaObject != null)
            {
                IDeviceObject iDeviceObject = metaObject.Object as IDeviceObject;
                IConnectorCollection iConnectors = iDeviceObject.Connectors;
                foreach (IConnector iConnector in iConnectors)
                {
                    if (iConnector.ModuleType == 8005)
                    {
                        IParameter iParam = iConnector.HostParameterSet.GetParameter(1L);
                        return Int32.Parse(iParam.Value);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same pattern as SetMACID, but it writes parameter 1300 on every connector with
        /// ModuleType 1029.
        /// </summary>
        public static void SetDeviceByte(Guid gUID_In, int deviceByte_In)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject is null)
            {
                return;
            }

            IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToModify(GetMetaObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, gUID_In));
            if (metaObject != null)
            {
                IDeviceObject iDeviceObject = metaObject.Object as IDeviceObject;
                IConnectorCollection iConnectors = iDeviceObject.Connectors;
                foreach (IConnector iConnector in iConnectors)
                {
                    if (iConnector.ModuleType == 1029)
                    {
                        IParameter iParam = iConnector.HostParameterSet.GetParameter(1300L);
                        iParam.Value = deviceByte_In.ToString();
                    }
                }
                SystemInstances.ObjectMgr.SetObject(metaObject, true);
            }
        }

        /// <summary>
        /// Reads parameter 1300 of the first connector with ModuleType 1029. If that connector
        /// exists but lacks the parameter, the result is 2. It returns null without a project,
        /// object or connector.
        /// </summary>
        public static Nullable<int> GetDeviceByte(Guid gUID_In)
        {
            if (SystemInstances.Engine.Projects.PrimaryProject is null)
            {
                return null;
            }

            IMetaObject metaObject = GetMetaObject(SystemInstances.Engine.Projects.PrimaryProject.Handle, gUID_In);
            if (metaObject != null)
            {
                IDeviceObject iDeviceObject = metaObject.Object as IDeviceObject;
                IConnectorCollection iConnectors = iDeviceObject.Connectors;
                foreach (IConnector iConnector in iConnectors)
                {
                    if (iConnector.ModuleType == 1029)
                    {
                        IParameter iParam = iConnector.HostParameterSet.GetParameter(1300L);
                        return iParam == null ? 2 : Int32.Parse(iParam.Value);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a zero-based index to one-based, for example 0 to 1. int.MaxValue throws
        /// OverflowException instead of wrapping to a negative number.
        /// </summary>
        public static int OneIndexed(int indexZeroIndexed_In)
        {
            int oneIndexed_Out = 0;

            if (indexZeroIndexed_In == int.MaxValue)
            {
                throw new OverflowException();
            }

            oneIndexed_Out = indexZeroIndexed_In + 1;
            return oneIndexed_Out;
        }

        /// <summary>
        /// Converts a one-based index to zero-based, for example 1 to 0. int.MinValue throws
        /// OverflowException instead of wrapping.
        /// </summary>
        public static int ZeroIndexed(int indexOneIndexed_In)
        {
            int indexZeroIndexed_Out = 0;

            if (indexOneIndexed_In == int.MinValue)
            {
                throw new OverflowException();
            }

            indexZeroIndexed_Out = indexOneIndexed_In - 1;
            return indexZeroIndexed_Out;
        }
        /// <summary>
        /// Check SoftMotion task cycle.
        /// </summary>
        /// <param name="taskInterval">Task cycle.</param>
        /// <returns>Whether high-speed task or not.</returns>
        public static bool CheckTaskInterval(int taskInterval)
        {
            // Returns true if any task in the task configuration, except the one named exactly
            // "MotionTask", has a shorter interval than taskInterval. Intervals in "ms" are
            // multiplied by 1000 before the comparison. For example, a parsed 2 with unit "ms"
            // becomes 2000, which is below 4000, so the result is true. A missing task
            // configuration, or an interval that cannot be converted or parsed, contributes
            // nothing.
            var tmpObj = GMObjectsHelper.GetMetaObject(SpecifiedObject.TaskConfig);
            if (tmpObj == null)
            {
                return false;
            }
            foreach (var guid in tmpObj?.SubObjectGuids)
            {
                IMetaObject metaObject = SystemInstances.ObjectMgr.GetObjectToRead(tmpObj.ProjectHandle, guid);
                ITaskObject taskObject = metaObject?.Object as ITaskObject;
                if (taskObject != null)
                {
                    if (taskObject.Name != "MotionTask")
                    {
                        if (GMCommonUtil.IECTimeToTimeUnit(taskObject.Interval, out string strTime, out string strUnit))
                        {
                            // The "t#" prefix is removed before parsing, and only a value that
                            // parses as a whole integer is compared.
                            if (int.TryParse(strTime.Replace("t#", string.Empty), out int tmp))
                            {
                                if (taskObject.IntervalUnit.Equals("ms"))
                                {
                                    tmp *= 1000;
                                }

                                if (tmp < taskInterval)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion



        #region Check Name
        /// <summary>
        /// Only the two literal placeholder strings count as empty; the comparison is exact, and
        /// null or "" yield false.
        /// </summary>
        public static bool IsEmptyName(string nameIn)
        {
            if ("<Empty>" == nameIn || "<空>" == nameIn)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// An identification with type 0 and id "0000 0000" denotes the empty entry. deviceIn must
        /// not be null.
        /// </summary>
        public static bool IsEmptyName(IDeviceIdentification deviceIn)
        {
            if (0 == deviceIn.Type && "0000 0000" == deviceIn.Id)
            {
                return true;
            }
            return false;
        }
        #endregion



        #region Escape String
        /// <summary>
        /// Keeps ASCII letters, digits, underscore, hyphen, dot and space. Every other character is
        /// written as its UTF-8 bytes in %XX form with uppercase hex; for example "a/b" becomes
        /// "a%2Fb" and "é" becomes "%C3%A9". stName must not be null.
        /// </summary>
        public static string EscapeString(string stName)
        {
            char[] chars = new char[1];
            // Doubling the length is only the initial capacity; the builder still grows when many
            // characters expand to several bytes.
            System.Text.StringBuilder stString = new System.Text.StringBuilder(stName.Length * 2);
            foreach (var oneChar in stName)
            {
                if (((oneChar >= 'a' && oneChar <= 'z') ||
                    (oneChar >= 'A' && oneChar <= 'Z') ||
                    (oneChar >= '0' && oneChar <= '9')) ||
                    ("_-. ".IndexOf(oneChar) >= 0))
                {
                    stString.Append(oneChar);
                }
                else
                {
                    chars[0] = oneChar;
                    foreach (byte oneByte in System.Text.Encoding.UTF8.GetBytes(chars))
                    {
                        stString.AppendFormat("%{0:X2}", oneByte);
                    }
                }
            }
            return stString.ToString();
        }
        #endregion

        public static ILibManObject GetLibManObject()
        {
            // Without a primary project the handle is -1, which is still passed to the object
            // manager.
            int handle = null != SystemInstances.Engine.Projects.PrimaryProject ?
                SystemInstances.Engine.Projects.PrimaryProject.Handle : -1;
            var allObjects = SystemInstances.ObjectMgr.GetAllObjects(handle);
            // Returns the first library manager object found in the whole project, with no name
            // check, unlike GetMetaObject for LibraryManager.
            foreach (var oneObject in allObjects)
            {
                IMetaObject oLibManIMetaObject = GetMetaObject(handle, oneObject);
                ILibManObject oLibManILibManObject = oLibManIMetaObject?.Object as ILibManObject;
                if (null != oLibManILibManObject)
                {
                    return oLibManILibManObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true while the master still has room for another slave. The count of servo
        /// amplifiers plus other slaves under target is compared with GetLimitSlaveCount. For
        /// ECAT08 (limit 16), 15 slaves keep the command enabled and 16 disable it.
        /// </summary>
        public static bool EnableEtherCatDeviceCommand(IMetaObject target)
        {
            uint limitServo = (uint)GetLimitSlaveCount();
            int addingServoMotorCount = 0;
            int addingServoAMPCount = 0;
            int addingNotServoAMPCount = 0;
            // Check the number of already exists objects
            IMetaObject metaObject = target as IMetaObject;
            GetEtherCatDeviceCount(metaObject, out addingServoMotorCount, out addingServoAMPCount, out addingNotServoAMPCount);

            if (addingServoAMPCount + addingNotServoAMPCount >= limitServo)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the number of all children corresponding to the specified default types.
        /// </summary>
        /// <param name="specified">The specified default type.</param>
        /// <returns>The number of all children corresponding to the specified default type.</returns>
        private static int GetChildDeviceCount(SpecifiedObject specified)
        {
            // Resolves the default object in the primary project; if it is missing, the count is
            // 0.
            IMetaObject target = GetMetaObject(specified);
            return GetChildDeviceCount(target);
        }

        /// <summary>
        /// Gets the number of all children regardless of the type.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <returns>The number of all children.</returns>
        private static int GetChildDeviceCount(IMetaObject target)
        {
            // Counts only direct sub-objects that are devices, not deeper descendants; a null
            // target counts 0.
            int cnt = 0;
            if (target != null)
            {
                foreach (var guid in target.SubObjectGuids)
                {
                    IMetaObject subObj = GetMetaObject(target.ProjectHandle, guid);
                    cnt += subObj?.Object is IDeviceObject ? 1 : 0;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Gets the number of TRACE children.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <returns>The number of all children corresponding to the default type.</returns>
        private static int GetChildDeviceTraceCount(IMetaObject target)
        {
            // Counts direct sub-objects that are trace objects; a null target counts 0.
            int cnt = 0;
            if (target != null)
            {
                foreach (var guid in target.SubObjectGuids)
                {
                    IMetaObject subObj = GetMetaObject(target.ProjectHandle, guid);
                    cnt += subObj?.Object is ITraceObject ? 1 : 0;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Gets the number of axisgroup children.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <returns>The number of all children corresponding to the default type.</returns>
        private static int GetChildAxisgroupCount(IMetaObject target)
        {
            // Counts direct sub-objects that are axis group objects; a null target counts 0.
            int cnt = 0;
            if (target != null)
            {
                foreach (var guid in target.SubObjectGuids)
                {
                    IMetaObject subObj = GetMetaObject(target.ProjectHandle, guid);
                    cnt += subObj?.Object is IAxisGroupObject ? 1 : 0;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Gets the number of all children corresponding to the specified default types.
        /// </summary>
        /// <param name="specified">The specified default type.</param>
        /// <param name="identifire">The device identifire.</param>
        /// <returns>The number of all children corresponding to the specified default type.</returns>
        private static int GetChildDeviceCount(SpecifiedObject specified, DeviceIdentifire identifire)
        {
            IMetaObject target = GetMetaObject(specified);
            return GetChildDeviceCount(target, identifire);
        }

        /// <summary>
        /// Gets the number of all children corresponding to the type.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <param name="deviceIdentifier_In">The device identifire.</param>
        /// <returns>The number of all children corresponding to the default type.</returns>
        private static int GetChildDeviceCount(IMetaObject target, DeviceIdentifire deviceIdentifier_In)
        {
            int deviceCount = 0;
            switch (deviceIdentifier_In)
            {
                case DeviceIdentifire.PLC:
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[DeviceIdentifire.PLC_AGM1CSRX16T1]);
                    break;

                case DeviceIdentifire.RTEX_DEVICE:
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[DeviceIdentifire.RTEX_DEVICE_A5N]);
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[DeviceIdentifire.RTEX_DEVICE_A6N]);
                    break;

                case DeviceIdentifire.DRIVE_RTEX:
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[DeviceIdentifire.DRIVE_RTEX_A5N]);
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[DeviceIdentifire.DRIVE_RTEX_A6N]);
                    break;

                case DeviceIdentifire.MODBUS_COM:
                    if (GMCommonUtil.CheckDeviceVersion(new Version(1, 5, 1, 0)))
                    {
                        deviceCount = 0;
                    }
                    else
                    {
                        deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[deviceIdentifier_In]);
                    }
                    break;

                default:
                    deviceCount += GetChildDeviceCount(target, SupportedDeviceIdentification[deviceIdentifier_In]);
                    break;
            }

            return deviceCount;
        }

        /// <summary>
        /// Gets the number of all children by their device identification.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <param name="ident">The device identification.</param>
        /// <returns>The number of all children corresponding to the device identification.</returns>
        private static int GetChildDeviceCount(IMetaObject target, IDeviceIdentification ident)
        {
            // A direct device child counts when its type and id match ident; the id comparison
            // ignores case.
            int cnt = 0;
            if (target != null)
            {
                foreach (var guid in target.SubObjectGuids)
                {
                    IMetaObject subObj = GetMetaObject(target.ProjectHandle, guid);
                    IDeviceObject dev = subObj?.Object as IDeviceObject;
                    if (dev != null && CheckDeviceIdentification(dev, ident))
                    {
                        cnt++;
                    }
                }
            }
            return cnt;
        }

        /// <summary>
        /// Gets the number of all children by their pre-defiend device identification.
        /// </summary>
        /// <param name="metaObject_In"> The parent object to be evaluated. </param>
        /// <returns> The number of all children corresponding to the device identification. </returns>
        private static int GetChildDeviceCountEtherCAT(IMetaObject metaObject_In)
        {
            // Counts every direct sub-object Guid, whatever its kind; a null object counts 0.
            int childCount = 0;
            if (metaObject_In is not null)
            {
                childCount = metaObject_In.SubObjectGuids.Length;
            }
            return childCount;
        }

        /// <summary>
        /// Gets the number of connections to all children.
        /// </summary>
        /// <param name="target">The parent object to be evaluated.</param>
        /// <returns>The number of connections.</returns>
        private static int GetConnectionCount(IMetaObject target)
        {
            // Only Ethernet port devices, or simulation devices whose name contains "LANPort"
            // followed by digits, have connections; anything else counts 0. Per child: a TCP slave
            // device counts 1, an adapter counts 1 only if it has device children, and any other
            // child counts its device children. For example, 4 slave devices, an adapter with one
            // child and a TCP master with 3 slaves give 4 + 1 + 3 = 8.
            int cnt = 0;
            if (CheckDeviceIdentification(target, DeviceIdentifire.ETHERNET) ||
                (CheckDeviceIdentification(target, DeviceIdentifire.SIMULATION_DEVICE) && Regex.IsMatch(target.Name, @"LANPort([0-9]+)")))
            {
                foreach (Guid guid in target.SubObjectGuids)
                {
                    IMetaObject subObj = GetMetaObject(target.ProjectHandle, guid);
                    if (CheckDeviceIdentification(subObj, DeviceIdentifire.MODBUS_TCP_SLAVE_DEVICE))
                    {
                        cnt++;
                    }
                    else if (CheckDeviceIdentification(subObj, DeviceIdentifire.RTEX_ETHERNET_ADAPTER) ||
                        CheckDeviceIdentification(subObj, DeviceIdentifire.ECAT_ETHERNET_ADAPTER))
                    {
                        cnt += GetChildDeviceCount(subObj) == 0 ? 0 : 1;
                    }
                    else
                    {
                        cnt += GetChildDeviceCount(subObj);
                    }
                }
            }

            return cnt;
        }

        /// <summary>
        /// Recursive walk of one slave's subtree. calculationResults[0] counts every type-1027
        /// device. calculationResults[1] counts those that pass the disable rule: with
        /// checkDisable, a device is skipped if it is disabled itself or if any device on the path
        /// in treeMetaObjects is disabled; without it, every type-1027 device counts. A node that
        /// has sub-objects is only descended into, and its own type is not counted.
        /// </summary>
        private static void CalculateTheNumberOfECATDevices(IMetaObject parrentMetaObj, IMetaObject metaObject, bool checkDisable, ref int[] calculationResults, ref List<IMetaObject> treeMetaObjects)
        {
            IDeviceObject device;
            // A missing or wrongly sized array is replaced, and because it is passed by ref the
            // caller sees the new array.
            if (calculationResults == null || calculationResults.Length != 2)
            {
                calculationResults = new int[2];
            }
            if (metaObject == null)
            {
                return;
            }
            else if (metaObject?.SubObjectGuids != null && metaObject.SubObjectGuids.Length > 0)
            {
                foreach (var guid in metaObject?.SubObjectGuids)
                {
                    IMetaObject subMetaObject = SystemInstances.ObjectMgr.GetObjectToRead(metaObject.ProjectHandle, guid);
                    // treeMetaObjects acts as the current path. The sub-object is pushed before it
                    // is inspected or descended into and removed afterwards, so sibling branches
                    // never see each other's disabled state.
                    treeMetaObjects.Add(subMetaObject);
                    if (subMetaObject != null && subMetaObject.SubObjectGuids != null && subMetaObject.SubObjectGuids.Length > 0)
                    {
                        IExplicitConnector connector = subMetaObject.Object as IExplicitConnector;
                        if (connector != null)
                        {
                            IDeviceObject dev = connector.GetDeviceObject();
                        }
                        CalculateTheNumberOfECATDevices(metaObject, subMetaObject, checkDisable, ref calculationResults, ref treeMetaObjects);
                    }
                    else if (subMetaObject != null && subMetaObject?.Object is IDeviceObject)
                    {
                        device = subMetaObject?.Object as IDeviceObject;
                        if (device != null && device.DeviceIdentification.Type == 1027)
                        {
                            calculationResults[0]++;
                            // A disabled device with checkDisable is counted in [0] but not in
                            // [1]. An enabled one is first added to [1] and then taken back if the
                            // path holds a disabled device, so one disabled ancestor removes
                            // exactly one count.
                            if (checkDisable && !device.Disable)
                            {
                                calculationResults[1]++;
                                foreach (IMetaObject treeObj in treeMetaObjects)
                                {
                                    if (treeObj?.Object is IDeviceObject && ((IDeviceObject)treeObj.Object).Disable)
                                    {
                                        calculationResults[1]--;
                                        break;
                                    }
                                }
                            }
                            else if (!checkDisable)
                            {
                                calculationResults[1] += 1;
                            }
                        }
                    }
                    // Pops the sub-object so the path again ends at metaObject before the next
                    // sibling.
                    treeMetaObjects.Remove(subMetaObject);
                }
            }
            else if (metaObject?.Object is IDeviceObject)
            {
                // Reached when the starting object has no sub-objects, such as a leaf slave handed
                // in directly by GetEtherCatDeviceCount; it is counted with the same rules as a
                // leaf in the loop above.
                device = metaObject?.Object as IDeviceObject;
                if (device != null && device.DeviceIdentification.Type == 1027)
                {
                    calculationResults[0]++;
                    if (checkDisable && !device.Disable)
                    {
                        calculationResults[1]++;
                        foreach (IMetaObject treeObj in treeMetaObjects)
                        {
                            if (treeObj?.Object is IDeviceObject && ((IDeviceObject)treeObj.Object).Disable)
                            {
                                calculationResults[1]--;
                                break;
                            }
                        }
                    }
                    else if (!checkDisable)
                    {
                        calculationResults[1] += 1;
                    }
                }
            }
        }
    }
}
