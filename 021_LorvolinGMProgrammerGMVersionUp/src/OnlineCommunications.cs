/*
 * Talks to a connected controller through vendor-specific tagged services. It lists the
 * controller's units, reads and changes its operating mode, starts a firmware update, downloads a
 * file, polls update progress and requests a reboot. One static IOnlineDevice3 in onlineDevice3 is
 * shared by every method, and CanConnectDevice or GetSelectOnlineDevice must set it first, because
 * the command methods dereference it without a null check. Each command builds a service in group
 * (VENDORID << 16) plus a group constant, writes its request tags and executes it synchronously.
 * It accepts the reply only when the reply's command group and command number equal the expected
 * reply constants. EndAsync releases the shared connection made with the static connectObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using _3S.ElreVia.Core.Objects;

namespace Lorvolin.GMProgrammer.GMVersionUp
{
    /// <summary>
    /// Holds the protocol constants, the unit-code lookup tables and the shared online device;
    /// every member is static, so all callers work on the same connection.
    /// </summary>
    public static class OnlineCommunications
    {
        /// <summary>
        /// GM VendorID
        /// GM通信VendorID
        /// </summary>
        public static readonly long VENDORID = 0x16A9;

        /// <summary>
        /// Unit ServiceGroup
        /// Unit 通信ServiceGroup
        /// </summary>
        public static readonly long UNITSERVICEGROUP = 0x102;

        /// <summary>
        /// Unit ServiceGroup Reply
        /// Unitct 通信ServiceGroup回答
        /// </summary>
        public static readonly long UNITSERVICEGROUPREPLY = 0x182;

        /// <summary>
        /// GM Mode ServiceGroup
        /// GM Mode 通信ServiceGroup
        /// </summary>
        public static readonly long MODESERVICEGROUP = 0x105;

        /// <summary>
        /// GM Mode ServiceGroup Reply
        /// GM Mode 通信ServiceGroup回答
        /// </summary>
        public static readonly long MODESERVICEGROUPREPLY = 0x185;

        /// <summary>
        /// GM Mode ServiceGroup Reply
        /// GM Mode 通信ServiceGroup回答
        /// </summary>
        public static readonly int TAGREPLY = 0x01;

        /// <summary>
        /// GM Mode ServiceGroup Reply Error Num
        /// GM Mode 通信ServiceGroup回答错误码
        /// </summary>
        public static readonly int TAGERRORNUM = 0x02;

        /// <summary>
        /// GM Mode ServiceGroup Reply Data
        /// GM Mode 通信ServiceGroup回答数据
        /// </summary>
        public static readonly int TAGDATA = 0x03;

        /// <summary>
        /// GM Mode Result
        /// GM Mode 通信返回结果
        /// </summary>
        public static readonly int RESULTOK = 0x00;

        /// <summary>
        /// GM Mode Result
        /// GM ModeModeTypeCommand通信返回结果
        /// </summary>
        public static readonly int RESULTFAILED = 0x01;

        /// <summary>
        /// GM Mode Result
        /// GM Mode 通信返回结果
        /// </summary>
        public static readonly int RESULTERRORPRAMETER = 0x02;

        /// <summary>
        /// GM Mode Result
        /// GM Mode 通信返回结果
        /// </summary>
        public static readonly int RESULTMODEERROR = 0x27;

        #region UnitInformationCommand / UnitInformationの情報取得通信

        /// <summary>
        /// command number
        /// コマンド番号
        /// </summary>
        public static readonly int COMMANDDEVICES = 0x01;

        /// <summary>
        /// tag number
        /// タグ番号
        /// </summary>
        public static readonly int TAG1RESPONEDEVICES = 0x01;
        /// <summary>
        /// In the unit list reply, GetConnectedDeviceListCommand reads tag 1 as the result code and
        /// tag 3 as the packed 32-byte unit records.
        /// </summary>
        public static readonly int TAG2RESPONEDEVICES = 0x02;
        /// <summary>
        /// Tag 3 bytes are walked in 32-byte steps; the record layout is described in
        /// GetConnectedDeviceListCommand.
        /// </summary>
        public static readonly int TAG3RESPONEDEVICES = 0x03;

        #endregion UnitInformationCommand / UnitInformationの情報取得通信

        #region RunOrStopCommand / 状態取得通信

        /// <summary>
        /// command number
        /// コマンド番号
        /// </summary>
        public static readonly int COMMANDRUNORSTOP = 0x03;

        /// <summary>
        /// Request tag of the run/stop command: GetGMRunOrStopCommand writes 1 into it and
        /// GetUpdateStatusCommand writes 2.
        /// </summary>
        public static readonly int TAGCOMMANDRUNORSTOP = 0x01;

        /// <summary>
        /// tag number
        /// タグ番号
        /// </summary>
        public static readonly int TAG1RESPONERUNORSTOP = 0x01;

        /// <summary>
        /// GetGMRunOrStopCommand reads tag 2 of the reply as the current mode, while
        /// GetUpdateStatusCommand reads the same tag as an error code.
        /// </summary>
        public static readonly int TAG2RESPONERUNORSTOP = 0x02;
        /// <summary>
        /// Only GetUpdateStatusCommand reads tag 3, as a byte block whose first eight bytes hold a
        /// unit number and a status code.
        /// </summary>
        public static readonly int TAG3RESPONERUNORSTOP = 0x03;

        /// <summary>
        /// Mode values compared against tag 2 in GetGMRunOrStopCommand: none, stop and update give
        /// Result false, and run gives Result true with the mode switch message.
        /// </summary>
        public static readonly int TAGNONE = 0x00;
        public static readonly int TAGSTOP = 0x01;
        public static readonly int TAGRUN = 0x02;
        public static readonly int TAGUPDATE = 0x03;

        #endregion RunOrStopCommand / 状態取得通信

        #region

        /// <summary>
        /// command number
        /// コマンド番号
        /// </summary>
        public static readonly int COMMANDUPDATESTART = 0x02;

        /// <summary>
        /// 对象数量
        /// タグ番号
        /// </summary>
        public static readonly int TAG1COMMANDUPDATESTART = 0x01;

        /// <summary>
        /// 设备信息
        /// タグ番号
        /// </summary>
        public static readonly int TAG2COMMANDUPDATESTART = 0x02;

        /// <summary>
        /// Reply tag whose value must equal RESULTOK for UpdateStartCommand to return true.
        /// </summary>
        public static readonly int TAGRESPONEUPDATESTART = 0x01;

        #endregion

        #region GmStandardModeChangeCommand / GmStandardMode到的遷移

        /// <summary>
        /// command number
        /// コマンド番号
        /// </summary>
        public static readonly int COMMANDUPDATEMODE = 0x01;

        /// <summary>
        /// The mode command shares number 0x01 with COMMANDDEVICES, and the service group
        /// (MODESERVICEGROUP versus UNITSERVICEGROUP) keeps them apart. The request tag carries 1
        /// from UpdateModeChangeCommand and 2 from RebootCommand.
        /// </summary>
        public static readonly int TAGCOMMANDUPDATEMODE = 0x01;
        public static readonly int TAGRESPONEUPDATEMODE = 0x01;

        public static readonly long MAINVERSIONMASK = 0xFF000000;
        public static readonly long SUBVERSIONMASK = 0xFF0000;
        public static readonly long SERVICEPACKMASK = 0xFF00;
        public static readonly long PATCHVERSIONMASK = 0xFF;

        #endregion GmStandardModeChangeCommand / GmStandardMode到的遷移

        /// <summary>
        /// Maps an eight-digit upper-case hex unit code, as produced by ToString("X2") on a
        /// record's code field, to a product number. GetConnectedDeviceListCommand reads it with
        /// the indexer, so a code missing here throws KeyNotFoundException, and that method's catch
        /// turns it into an empty list.
        /// </summary>
        public static readonly Dictionary<string, string> SLOTDEVICENUMBERDICTIONARY =
            new Dictionary<string, string>
            {
                ["16A90001"]="AGM1CSRX16T",
                ["16A90002"] = "AGM1CSEC16T/P",
                ["16A90006"] = "AGM1CEEC008",
                ["16A90007"] = "AGM1CEEC032",
                ["16A90008"] = "AGM1CEEC064",
                ["16A90200"] = "AGM1X64D2",
                ["16A90202"] = "AGM1Y64T",
                ["16A90206"] = "AGM1XY64D2T",
                ["16A90400"] = "AGM1AD8",
                ["16A90500"] = "AGM1DA4",
                ["16A90601"] = "AGM1PG04L",
                ["16A90600"] = "AGM1PG04T",
                ["16A90207"] = "AGM1XY64D2P",
                ["16A90203"] = "AGM1Y64P",
                ["16A90801"] = "AGM1NSCS1M1",
                ["16A90804"] = "AGM1NSCM2",
                ["16A90805"] = "AGM1NSCS2"

            };
        /// <summary>
        /// Driver GUID that AddStandardGateway looks for among the installed gateway drivers.
        /// </summary>
        internal static readonly Guid TCPDriverGUID = new Guid("{1a8061b1-cbef-4374-910e-34758a8b914c}");

        /// <summary>
        /// Codes listed here get a fixed unit name; any other code is treated as a slot unit and
        /// named from its record position.
        /// </summary>
        private static readonly Dictionary<string, string> DEVICENUMBERDICTIONARY = new Dictionary<string, string>
        {
            ["16A90001"] = "Device(AGM1CSRX16T)",
            ["16A90002"] = "Device(AGM1CSEC16)",
            ["16A90006"] = "Device(AGM1CEEC008)",
            ["16A90007"] = "Device(AGM1CEEC032)",
            ["16A90008"] = "Device(AGM1CEEC064)"
        };
        /// <summary>
        /// Keyed by product number, not by unit code; GetConnectedDeviceinfo checks each listed
        /// unit's ProductNo against it.
        /// </summary>
        private static readonly Dictionary<string, string> SLOTDEVICENAMEDICTIONARY = new Dictionary<string, string>
        {
            ["AGM1X64D2"] = "64IN",
            ["AGM1Y64T"] = "64OUT",
            ["AGM1XY64D2T"] = "32IN_32OUT",
            ["AGM1AD8"] = "Analog_8IN",
            ["AGM1DA4"] = "Analog_4OUT",
            ["AGM1PG04L"] = "Pulse_4Axes",
            ["AGM1PG04T"] = "Pulse_4Axes",
            ["AGM1XY64D2P"] = "32IN_32OUT",
            ["AGM1Y64P"] = "64OUT",
            ["AGM1NSCS1M1"] = "Serial_Com",
            ["AGM1NSCM2"] = "Serial_Com",
            ["AGM1NSCS2"] = "Serial_Com",
        };

        /// <summary>
        /// Shared by all methods: set by CanConnectDevice or GetSelectOnlineDevice, and read by
        /// every command and by EndAsync.
        /// </summary>
        private static IOnlineDevice3 onlineDevice3;

        /// <summary>
        /// Resolves the online device from the primary project's active application and connects it
        /// if needed. Returns false when there is no project, the application object is missing,
        /// the root object cannot be read, is not an IDeviceObject4 or is in simulation mode, no
        /// online device exists, or connecting throws.
        /// </summary>
        internal static bool CanConnectDevice()
        {
            if (SystemInstances.Engine.Projects.PrimaryProject != null)
            {
                int projectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                Guid appGuid = SystemInstances.Engine.Projects.PrimaryProject.ActiveApplication;
                if (SystemInstances.ObjectMgr.ExistsObject(projectHandle, appGuid))
                {
                    //MetaObjectStubの取得に成功
                    IMetaObjectStub appstub = SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, appGuid);
                    // Climbs parent links to the topmost object; that object, not the application,
                    // is what gets checked as the device and looked up online.
                    while (appstub.ParentObjectGuid != Guid.Empty)
                    {
                        appstub = SystemInstances.ObjectMgr.GetMetaObjectStub(projectHandle, appstub.ParentObjectGuid);
                    }
                    var gmMetaObject = SystemInstances.ObjectMgr.GetObjectToRead(projectHandle, appstub.ObjectGuid);
                    if (gmMetaObject == null)
                    {
                        return false;
                    }
                    else
                    {
                        IDeviceObject4 deviceObject = gmMetaObject.Object as IDeviceObject4;
                        if (deviceObject != null)
                        {
                            if (deviceObject.SimulationMode)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        // The lookup result replaces the shared onlineDevice3 even when it is
                        // null, so a failed lookup here also clears a device chosen earlier.
                        onlineDevice3 = SystemInstances.OnlineMgr.GetOnlineDevice(appstub.ObjectGuid) as IOnlineDevice3;

                        if (onlineDevice3 == null)
                        {
                            return false;
                        }
                        try
                        {
                            if (!onlineDevice3.IsConnected)
                            {
                                // Uses the static connectObject, the same key that EndAsync passes
                                // to SharedDisconnect.
                                onlineDevice3.SharedConnect(connectObject);
                            }
                            return true;
                        }
                        catch
                        {
                            // If the device reports connected despite the exception, the shared
                            // connection is released before returning false.
                            if (onlineDevice3.IsConnected)
                            {
                                onlineDevice3.SharedDisconnect(connectObject);
                            }
                            return false;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Gets the connecting device information.
        /// 接続しているスレーブの情報を取得する
        /// </summary>
        internal static List<DeviceInfo> GetConnectedDeviceinfo()
        {
            // The list returned comes from GetConnectedDeviceListCommand and is empty on any
            // failure. onlineDevice3 must already be set, since that method reads it outside its
            // try block.
            List<DeviceInfo> deviceInfos = new List<DeviceInfo>();
            deviceInfos = GetConnectedDeviceListCommand();
            List<DeviceInfo> realDeviceInfos = new List<DeviceInfo>();
            foreach (var deviceInfo in deviceInfos)
            {
                //Slot時の名称設定
                if (SLOTDEVICENAMEDICTIONARY.ContainsKey(deviceInfo.ProductNo))
                {
                    DeviceInfo realDeviceInfo = new DeviceInfo()
                    {
                        UnitName = SLOTDEVICENAMEDICTIONARY[deviceInfo.ProductNo],
                        ProductNo = deviceInfo.ProductNo,
                        ProductVersion = deviceInfo.ProductVersion
                    };
                    realDeviceInfos.Add(realDeviceInfo);
                }
            }
            return deviceInfos;
        }

        #region 機器の接続状態

        /// <summary>
        /// Sends COMMANDDEVICES in the unit service group and decodes the unit records of the
        /// reply. Returns an empty list when the device is disconnected, the header does not match,
        /// the result tag is not RESULTOK, or decoding throws.
        /// </summary>
        internal static List<DeviceInfo> GetConnectedDeviceListCommand()
        {
            List<DeviceInfo> deviceInfos = new List<DeviceInfo>();
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter taggedService = onlineDevice3.CreateService(
                        (VENDORID << 16) + UNITSERVICEGROUP, COMMANDDEVICES);
                    IServiceReader reply = onlineDevice3.ExecuteService(taggedService);
                    // The reply group is compared with the bare UNITSERVICEGROUPREPLY value,
                    // without the vendor prefix used in the request group.
                    if ((long)reply.Header.CommandGroup == UNITSERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDDEVICES)
                    {
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAG1RESPONEDEVICES)
                            {
                                uint result = tag.ReadUInt();
                                if (result != RESULTOK)
                                {
                                    // A failing result code discards any records already parsed
                                    // from a data tag that came earlier in the reply.
                                    return new List<DeviceInfo>();
                                }
                            }
                            else if ((int)tag.TagId == TAG3RESPONEDEVICES)
                            {
                                byte[] deviceData = tag.ReadBytes();
                                // Records are 32 bytes, and the loop advances by 32 in both
                                // branches. Offsets 32, 64 and 96 are skipped, so records are read
                                // at 0, 128, 160 and so on. Each record needs at least 16 bytes
                                // from its start; otherwise BitConverter throws and the catch
                                // returns an empty list.
                                for (int i = 0; i < deviceData.Length;)
                                {
                                    //ヘッダー行のためスキップする
                                    if (i == 32 || i == 64 || i == 96)
                                    {
                                        i += 32;
                                        continue;
                                    }

                                    //デバイス情報
                                    var deviceInfo = new DeviceInfo();
                                    // Record layout, read in machine byte order: state at +0, unit
                                    // code at +4, packed version at +8, hardware version at +12.
                                    deviceInfo.UnitState = BitConverter.ToInt32(deviceData, i);
                                    // X2 only sets a minimum of two digits; a code such as
                                    // 0x16A90200 prints as the eight characters "16A90200",
                                    // matching the dictionary keys.
                                    deviceInfo.UnitCode = BitConverter.ToInt32(deviceData, i + 4).ToString("X2");
                                    if (DEVICENUMBERDICTIONARY.ContainsKey(deviceInfo.UnitCode))
                                    {
                                        deviceInfo.UnitName = DEVICENUMBERDICTIONARY[deviceInfo.UnitCode];
                                    }
                                    else
                                    {
                                        // Slot names come from a table keyed by 40000 and the code
                                        // split after four characters, so "16A90200" becomes "16A9
                                        // 0200". The slot number is i/32-3, so the record at
                                        // offset 128 is Slot1 and the one at 160 is Slot2.
                                        var slotkey = Tuple.Create(40000, deviceInfo.UnitCode.Insert(4, " "));
                                        deviceInfo.UnitName = "Slot" + (i/32-3).ToString() + "_" + GMProgrammerDefine.SLOTDEVICENAMEDICTIONARY[slotkey];
                                    }
                                    // Indexer lookup: an unknown code throws, and the whole call
                                    // then returns an empty list.
                                    deviceInfo.ProductNo = SLOTDEVICENUMBERDICTIONARY[deviceInfo.UnitCode];
                                    var versionInt = BitConverter.ToInt32(deviceData, i + 8);
                                    var mainVersion = (versionInt & MAINVERSIONMASK) >> 24;
                                    var subVersion = (versionInt & SUBVERSIONMASK) >> 16;
                                    var servicePack = (versionInt & SERVICEPACKMASK) >> 8;
                                    var patchVersion = (versionInt & PATCHVERSIONMASK);
                                    deviceInfo.ProductVersion = mainVersion.ToString() + "."
                                                                                       + subVersion.ToString() + "."
                                                                                       + servicePack.ToString() + "."
                                                                                       + patchVersion.ToString();
                                    // Stored as a decimal string, unlike the hex unit code.
                                    deviceInfo.HardVersion = BitConverter.ToInt32(deviceData, i + 12).ToString();
                                    deviceInfos.Add(deviceInfo);
                                    i += 32;
                                }
                            }
                        }
                        return deviceInfos;
                    }
                }
                catch
                {
                    return new List<DeviceInfo>();
                }
            }
            return deviceInfos;
        }

        #endregion 機器の接続状態

        #region ランモードの取得

        /// <summary>
        /// Sends COMMANDRUNORSTOP with value 1 and maps the reported mode onto Result. Result
        /// starts true with the state-get-failed message and becomes false only when tag 2 reports
        /// none, stop or update.
        /// </summary>
        internal static ExcuteCommandResult GetGMRunOrStopCommand()
        {
            ExcuteCommandResult result = new ExcuteCommandResult();
            result.Result = true;
            result.Message = Resources.VersionUp_Stategetfailed;
            // When the device is disconnected, the initial true result and failure message are
            // returned unchanged.
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter writer = onlineDevice3.CreateService(
                        (VENDORID << 16) + MODESERVICEGROUP, COMMANDRUNORSTOP);
                    byte[] readbyte = BitConverter.GetBytes(1);
                    writer.AddDataTag(TAGCOMMANDRUNORSTOP, ContentAlignment.Align40).Write(readbyte);

                    IServiceReader reply = onlineDevice3.ExecuteService(writer);
                    if ((long)reply.Header.CommandGroup == MODESERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDRUNORSTOP)
                    {
                        // Tags are handled in reply order, so a mode tag after a failing result
                        // tag still overwrites Result and ResultUint.
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAG1RESPONERUNORSTOP)
                            {
                                // A failing result code keeps Result true, records the code in
                                // ResultUint and switches to the failed-or-unregistered message.
                                uint res = tag.ReadUInt();
                                if (res != RESULTOK)
                                {
                                    result.Result = true;
                                    result.ResultUint = res;
                                    result.Message = Resources.VersionUp_StategetfailedOrUnregistered;
                                }
                            }
                            else if ((int)tag.TagId == TAG2RESPONERUNORSTOP)
                            {
                                uint mode = tag.ReadUInt();
                                if (mode == TAGSTOP || mode == TAGNONE)
                                {
                                    result.Result = false;
                                    result.ResultUint = mode;
                                }
                                else if (mode == TAGUPDATE)
                                {
                                    result.Result = false;
                                    result.ResultUint = mode;
                                }
                                else if (mode == TAGRUN)
                                {
                                    result.Result = true;
                                    result.ResultUint = mode;
                                    // Run mode keeps Result true and sets the mode switch message.
                                    result.Message = Resources.VersionUp_ModeSwitchMessage;
                                }
                                else
                                {
                                    // Any other mode value is handled like a failed read, keeping
                                    // the value in ResultUint.
                                    result.Result = true;
                                    result.ResultUint = mode;
                                    result.Message = Resources.VersionUp_StategetfailedOrUnregistered;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception also yields true, with the exception text as the message.
                    result.Result = true;
                    result.Message = ex.Message;
                    return result;
                }
            }
            return result;
        }

        #endregion ランモードの取得

        #region UpdateModeChangeCommandランモードからのモード変更

        /// <summary>
        /// The controller is asked to enter update mode by sending 1 on the mode command. Result
        /// is false if the device is disconnected or the reply header does not match.
        /// </summary>
        internal static ExcuteCommandResult UpdateModeChangeCommand()
        {
            // Starts false with the mode switch message, which is what a disconnected device or a
            // mismatched header returns.
            ExcuteCommandResult result = new ExcuteCommandResult();
            result.Result = false;
            result.Message = Resources.VersionUp_ModeSwitchMessage;
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter write = onlineDevice3.CreateService(
                        (VENDORID << 16) + MODESERVICEGROUP, COMMANDUPDATEMODE);
                    // BitConverter gives four bytes in machine order, so 1 goes out as 01 00 00 00
                    // on a little-endian host.
                    byte[] readbyte = BitConverter.GetBytes(1);
                    write.AddDataTag(TAGCOMMANDUPDATEMODE, ContentAlignment.Align40).Write(readbyte);

                    IServiceReader reply = onlineDevice3.ExecuteService(write);
                    if ((long)reply.Header.CommandGroup == MODESERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDUPDATEMODE)
                    {
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAGRESPONEUPDATEMODE)
                            {
                                uint res = tag.ReadUInt();
                                // Only RESULTOK gives true. RESULTMODEERROR (0x27) keeps the mode
                                // switch message, while RESULTFAILED, RESULTERRORPRAMETER and
                                // unknown codes set the mode change failed message.
                                if (res == RESULTOK)
                                {
                                    result.Result = true;
                                }
                                else if (res == RESULTFAILED)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                                else if (res == RESULTERRORPRAMETER)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                                else if (res == RESULTMODEERROR)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModeSwitchMessage;
                                }
                                else
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception gives false, with the exception text as the message.
                    result.Result = false;
                    result.Message = ex.Message;
                    return result;
                }
            }
            return result;
        }

        #endregion UpdateModeChangeCommandランモードからのモード変更

        #region UpdateStartCommand

        /// <summary>
        /// Sends COMMANDUPDATESTART with the number of units to update and a 128-byte table of
        /// 8-byte entries, one per unit in list order. Returns true only if the reply's
        /// TAGRESPONEUPDATESTART tag equals RESULTOK; disconnection, a header mismatch, bad input
        /// or any exception give false.
        /// </summary>
        internal static bool UpdateStartCommand(List<DeviceInfo> deviceInfos)
        {
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter writer = onlineDevice3.CreateService(
                        (VENDORID << 16) + MODESERVICEGROUP, COMMANDUPDATESTART);
                    //更新対象数量
                    int count = 0;
                    // Only units whose UpdateVersion differs from the no-change text are counted,
                    // yet the table below gets an entry for every unit in the list.
                    foreach (var deviceInfo in deviceInfos)
                    {
                        if (deviceInfo.UpdateVersion != Resources.VersionUp_NoChange)
                        {
                            count += 1;
                        }
                    }
                    byte[] countByte = BitConverter.GetBytes(count);
                    writer.AddDataTag(TAG1COMMANDUPDATESTART, ContentAlignment.Align40).Write(countByte);

                    //デバイス情報
                    byte[] updateData = new byte[128];
                    // The table holds 16 entries of 8 bytes. A 17th unit makes Array.Copy throw,
                    // and the catch returns false; entries past the last unit stay zero.
                    int cnt = 0;
                    foreach (var deviceInfo in deviceInfos)
                    {
                        // A unit left unchanged is sent with version 0 in place of a target
                        // version.
                        if (deviceInfo.UpdateVersion == Resources.VersionUp_NoChange)
                        {
                            // The unit code must be eight hex digits so that four bytes reach the
                            // Array.Copy below; for "16A90200" the bytes are 16 A9 02 00.
                            byte[] unitCode = new byte[deviceInfo.UnitCode.Length / 2];
                            //unit的code数值转换为byte[]，高位在前
                            for (int k = 0; k < unitCode.Length; k++)
                            {
                                unitCode[k] = Convert.ToByte(deviceInfo.UnitCode.Substring(k * 2, 2).Trim(), 16);
                            }
                            //unit的code数值，大小反转
                            byte[] reverseunitCode = new byte[unitCode.Length];
                            for (int k = 0; k < reverseunitCode.Length; k++)
                            {
                                // Reversing gives 00 02 A9 16, the little-endian order of
                                // 0x16A90200.
                                reverseunitCode[k] = unitCode[unitCode.Length - k - 1];
                            }

                            byte[] unitCodeBytes = reverseunitCode;
                            byte[] versionBytes = BitConverter.GetBytes(0);
                            byte[] dataPart = new byte[8];
                            System.Array.Copy(unitCodeBytes, 0, dataPart, 0, 4);
                            System.Array.Copy(versionBytes, 0, dataPart, 4, 4);
                            // Entry n starts at byte 8*n, with the unit code in bytes 0 to 3 and
                            // the version in bytes 4 to 7.
                            System.Array.Copy(dataPart, 0, updateData, 8 * cnt, 8);
                            cnt++;
                        }
                        else
                        {
                            byte[] unitCode = new byte[deviceInfo.UnitCode.Length / 2];
                            //unit的code数值转换为byte[]，高位在前
                            for (int k = 0; k < unitCode.Length; k++)
                            {
                                unitCode[k] = Convert.ToByte(deviceInfo.UnitCode.Substring(k * 2, 2).Trim(), 16);
                            }
                            //unit的code数值，大小反转
                            byte[] reverseunitCode = new byte[unitCode.Length];
                            for (int k = 0; k < reverseunitCode.Length; k++)
                            {
                                reverseunitCode[k] = unitCode[unitCode.Length - k - 1];
                            }

                            //ファームバージョン
                            string[] version = deviceInfo.UpdateVersion.Split('.');
                            uint mainVersion = Convert.ToUInt32(version[0]) << 24;
                            uint subVersion = Convert.ToUInt32(version[1]) << 16;
                            uint servicePack = Convert.ToUInt32(version[2]) << 8;
                            uint patchVersion = Convert.ToUInt32(version[3]);
                            uint result = mainVersion | subVersion | servicePack | patchVersion;
                            byte[] updateversion = BitConverter.GetBytes(result);

                            byte[] unitCodeBytes = reverseunitCode;
                            byte[] versionBytes = updateversion;
                            byte[] dataPart = new byte[8];
                            System.Array.Copy(unitCodeBytes, 0, dataPart, 0, 4);
                            System.Array.Copy(versionBytes, 0, dataPart, 4, 4);
                            System.Array.Copy(dataPart, 0, updateData, 8 * cnt, 8);
                            cnt++;
                        }
                    }
                    writer.AddDataTag(TAG2COMMANDUPDATESTART, ContentAlignment.Align40).Write(updateData);

                    IServiceReader reply = onlineDevice3.ExecuteService(writer);
                    if ((long)reply.Header.CommandGroup == MODESERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDUPDATESTART)
                    {
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAGRESPONEUPDATESTART)
                            {
                                uint res = tag.ReadUInt();
                                if (res == RESULTOK)
                                {
                                    return true;
                                }
                            }
                        }
                        // A matching reply without an OK result tag falls through to false.
                        return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        #endregion UpdateStartCommand

        #region RebootCommandリブートコマンド

        /// <summary>
        /// This uses the same mode command as UpdateModeChangeCommand, but with the value 2, which
        /// requests the reboot. Result is false if the device is disconnected or the reply header
        /// does not match. The deviceInfos argument is not read.
        /// </summary>
        internal static ExcuteCommandResult RebootCommand(List<DeviceInfo> deviceInfos)
        {
            ExcuteCommandResult result = new ExcuteCommandResult();
            result.Result = false;
            result.Message = Resources.VersionUp_ModeSwitchMessage;
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter writer = onlineDevice3.CreateService(
                        (VENDORID << 16) + MODESERVICEGROUP, COMMANDUPDATEMODE);
                    // Value 2 goes out on the same tag as the update mode request, and result
                    // codes map to Result and Message exactly as in UpdateModeChangeCommand.
                    byte[] data = BitConverter.GetBytes(2);
                    writer.AddDataTag(TAGCOMMANDUPDATEMODE, ContentAlignment.Align40).Write(data);

                    IServiceReader reply = onlineDevice3.ExecuteService(writer);
                    if ((long)reply.Header.CommandGroup == MODESERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDUPDATEMODE)
                    {
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAGRESPONEUPDATEMODE)
                            {
                                uint res = tag.ReadUInt();
                                if (res == RESULTOK)
                                {
                                    result.Result = true;
                                }
                                else if (res == RESULTFAILED)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                                else if (res == RESULTERRORPRAMETER)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                                else if (res == RESULTMODEERROR)
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModeSwitchMessage;
                                }
                                else
                                {
                                    result.Result = false;
                                    result.Message = Resources.VersionUp_ModechangeFailed;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    result.Result = false;
                    result.Message = ex.Message;
                    return result;
                }
            }
            return result;
        }

        #endregion RebootCommandリブートコマンド

        /// <summary>
        /// Polls update progress by sending COMMANDRUNORSTOP with value 2 and records the reply in
        /// deviceUpdateStatus, which is changed in place and also returned. Disconnection, a header
        /// mismatch or an exception return the list without adding an entry.
        /// </summary>
        internal static List<UpdateStatus> GetUpdateStatusCommand(List<UpdateStatus> deviceUpdateStatus)
        {
            UpdateStatus updateStatus = new UpdateStatus();
            if (onlineDevice3.IsConnected)
            {
                try
                {
                    ITaggedServiceWriter writer = onlineDevice3.CreateService(
                        (VENDORID << 16) + MODESERVICEGROUP, COMMANDRUNORSTOP);
                    byte[] readbyte = BitConverter.GetBytes(2);
                    writer.AddDataTag(TAGCOMMANDRUNORSTOP, ContentAlignment.Align40).Write(readbyte);

                    IServiceReader reply = onlineDevice3.ExecuteService(writer);
                    if ((long)reply.Header.CommandGroup == MODESERVICEGROUPREPLY &&
                        (int)reply.Header.Command == COMMANDRUNORSTOP)
                    {
                        foreach (IServiceTagReader tag in reply)
                        {
                            if ((int)tag.TagId == TAG1RESPONERUNORSTOP)
                            {
                                uint res = tag.ReadUInt();
                                // Tag 1 holds the command reply and tag 2 an error code; both land
                                // on the fresh status object first.
                                updateStatus.CommandReply = res;
                            }
                            else if ((int)tag.TagId == TAG2RESPONERUNORSTOP)
                            {
                                uint errorcode = tag.ReadUInt();
                                updateStatus.ErrorCode = errorcode;
                            }
                            else if ((int)tag.TagId == TAG3RESPONERUNORSTOP)
                            {
                                // The status block must hold at least eight bytes: a unit number
                                // at offset 0 and a status code at offset 4, kept as upper-case
                                // hex.
                                byte[] unitStatus = tag.ReadBytes();
                                byte[] device = new byte[4];
                                Array.Copy(unitStatus, device, 4);
                                string code = BitConverter.ToInt32(unitStatus, 4).ToString("X2").ToUpper();

                                //デバイス情報
                                int devi = BitConverter.ToInt32(device, 0);
                                // If the last recorded entry is for the same unit, that entry is
                                // taken out, refreshed with this poll's reply, error code and
                                // status, and re-added below; a new unit number appends a new
                                // entry. Polling unit 1 twice and then unit 2 leaves two entries.
                                if (deviceUpdateStatus.Count != 0 && deviceUpdateStatus.Last().DeviceStatus.Item1.Equals(devi))
                                {
                                    UpdateStatus polledStatus = updateStatus;
                                    updateStatus = deviceUpdateStatus.Last();
                                    deviceUpdateStatus.Remove(updateStatus);
                                    updateStatus.CommandReply = polledStatus.CommandReply;
                                    updateStatus.ErrorCode = polledStatus.ErrorCode;
                                    updateStatus.DeviceStatus = Tuple.Create(devi, code);
                                }
                                else
                                {
                                    Tuple<int, string> deviceset = Tuple.Create(devi, code);
                                    updateStatus.DeviceStatus = deviceset;
                                }
                            }
                        }
                        // Appended even when the reply had no tag 3, in which case DeviceStatus is
                        // not set by this method.
                        deviceUpdateStatus.Add(updateStatus);
                        return deviceUpdateStatus;
                    }
                }
                catch
                {
                    return deviceUpdateStatus;
                }
            }
            else
            {
                return deviceUpdateStatus;
            }
            return deviceUpdateStatus;
        }

        #region ファイルダウンロード

        /// <summary>
        /// Ownership of file passes to this method: it is closed in every path once the null checks
        /// pass. The return value is true only if a poll saw Finished, including the poll made
        /// once the wait handle was signalled.
        /// </summary>
        internal static bool TriggerFileDownload(FileStream file, string filePath)
        {
            bool downloadResult = false;

            if (file != null && onlineDevice3 != null && onlineDevice3 != null)
            {
                // This local connectObject hides the static field, so the SharedConnect here and
                // the SharedDisconnect in finally pass this object, not the one used by
                // CanConnectDevice and GetSelectOnlineDevice.
                object connectObject = new object();
                IFileDownload2 download = null;
                IAsyncResult async = null;

                try
                {
                    onlineDevice3.SharedConnect(connectObject);
                    onlineDevice3.CreateDirFunctionService();
                    // The target path is filePath joined with the file's own name, without its
                    // local directory.
                    download = onlineDevice3.CreateFileDownload(file, Path.Combine(filePath, Path.GetFileName(file.Name))) as IFileDownload2;
                    async = download.BeginDownload(true, null, null);
                    long num = 0L;
                    long sizeOfJob = -1L;
                    long sizeCompleted = 0L;
                    // Polls every 10 ms until the wait handle signals, and DoEvents keeps the
                    // Windows Forms message loop running because the wait happens on the calling
                    // thread.
                    while (!async.AsyncWaitHandle.WaitOne(10, false))
                    {
                        DownloadProgress progress;
                        download.GetProgress(async, out progress, out num, out sizeOfJob);
                        switch (progress)
                        {
                            case DownloadProgress.Idle:
                                break;

                            case DownloadProgress.Downloading:
                                sizeCompleted = num;
                                break;

                            case DownloadProgress.Finished:
                                downloadResult = true;
                                break;
                        }
                        System.Windows.Forms.Application.DoEvents();
                    }
                    DownloadProgress finalProgress;
                    // One more poll after the handle signals, so a Finished state reported only at
                    // the end still counts.
                    download.GetProgress(async, out finalProgress, out num, out sizeOfJob);
                    if (finalProgress == DownloadProgress.Finished)
                    {
                        downloadResult = true;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are reported through the message service, prefixed with the
                    // download-failed text. The result then stays false unless a poll had already
                    // seen Finished.
                    SystemInstances.Engine.MessageService.Error(Resources.VersionUp_DownloadFailed + ex.Message);
                }
                finally
                {
                    // Cleanup runs on both success and failure: the connection is released, the
                    // file closed, and EndDownload called if a download was begun.
                    if (onlineDevice3 != null && onlineDevice3.IsConnected)
                    {
                        onlineDevice3.SharedDisconnect(connectObject);
                    }
                    if (file != null)
                    {
                        file.Close();
                    }
                    if (download != null && async != null)
                    {
                        download.EndDownload(async);
                    }
                }
            }
            return downloadResult;
        }

        #endregion ファイルダウンロード

        #region デバイスドライバー操作

        /// <summary>
        /// Adds a gateway named "Gateway-1" for each installed driver whose GUID equals
        /// TCPDriverGUID. Any exception is swallowed, so null means either no match or a failed
        /// add.
        /// </summary>
        internal static IGateway AddStandardGateway()
        {
            IGateway gateway = null;
            try
            {
                foreach (IGatewayDriver driver in SystemInstances.OnlineMgr.GetGatewayDrivers())
                {
                    if (driver.DriverGuid == TCPDriverGUID)
                    {
                        IGatewayParams parameter = driver.CreateParams();
                        gateway = SystemInstances.OnlineMgr.AddGateway("Gateway-1", driver.DriverGuid, parameter);
                    }
                }
            }
            catch
            {
            }
            return gateway;
        }

        /// <summary>
        /// Key passed to SharedConnect and SharedDisconnect by CanConnectDevice,
        /// GetSelectOnlineDevice and EndAsync, so all three use the same object.
        /// </summary>
        private static readonly object connectObject = new object();

        /// <summary>
        /// Returns the last gateway whose driver name is "TCP/IP", or otherwise adds one through
        /// AddStandardGateway; the result can still be null.
        /// </summary>
        internal static IGateway GetGateway()
        {
            IGateway result = null;
            IGateway[] gateways = SystemInstances.OnlineMgr.GetGateways();
            foreach (IGateway g in gateways)
            {
                if (g.DriverName == "TCP/IP")
                {
                    result = g;
                }
            }
            if (result == null)
            {
                result = AddStandardGateway();
            }
            return result;
        }

        /// <summary>
        /// Lets the user pick a target in the device selection dialog, filtered by the
        /// identification of the project's GM device when a project is open, then creates and
        /// connects onlineDevice3 for it. Returns false when the dialog gives nothing, no
        /// identification is selected, or no online device can be created, and throws when
        /// connecting fails.
        /// </summary>
        internal static bool GetSelectOnlineDevice()
        {
            string deviceName;
            bool showManuselectionButton = true;
            bool noDeviceMessage = false;
            ITargetDescription2 descItemDescriptor = (ITargetDescription2)null;
            IDeviceIdentification selectedDeviceIdentification = (IDeviceIdentification)null;
            IDeviceIdentification deviceIdentification = (IDeviceIdentification)null;
            IGateway gateway = GetGateway();
            // Cleared first, so the online device is always created afresh below.
            onlineDevice3 = null;
            if (SystemInstances.Engine.Projects.PrimaryProject != null)
            {
                IMetaObject metaObject = GMObjectsHelper.GetMetaObject(SpecifiedObject.Sorce_GMDevice);
                IDeviceObject deviceObject = (IDeviceObject)metaObject?.Object;
                deviceIdentification = deviceObject?.DeviceIdentification;
            }
            ISelectDeviceService3 service = ComponentManager.Singleton.CreateInstance<ISelectDeviceService3>(GMProgrammerGuidDefine.GUIDSELECTDEVICESERVICE);
            service.InvokeWithFilter((IWin32Window)SystemInstances.FrameForm, out deviceName, out descItemDescriptor, out selectedDeviceIdentification, deviceIdentification, gateway, showManuselectionButton, noDeviceMessage);
            // The dialog returning all three outputs as null gives false.
            if (deviceName == null && descItemDescriptor == null && selectedDeviceIdentification == null)
            {
                return false;
            }
            // descItemDescriptor is dereferenced here, so it must be set whenever any dialog
            // output is.
            IDeviceAddress manualTargetDeviceAddress = descItemDescriptor.Address;
            if (selectedDeviceIdentification == null)
            {
                string name = "-";
                if (manualTargetDeviceAddress != null)
                {
                    name = "[" + manualTargetDeviceAddress.ToString() + "]";
                }
                // A manually entered address is shown in square brackets; otherwise the name is
                // "-".
                SystemInstances.MessageService.Error(string.Format("The specified device '{0}' could not be found.", name), "SourceUpload_Error_NoDevice");
                return false;
            }
            if (onlineDevice3 == null)
            {
                onlineDevice3 = ((IOnlineManager11)SystemInstances.OnlineMgr).CreateOnlineDevice(deviceName,
                manualTargetDeviceAddress, selectedDeviceIdentification, true) as IOnlineDevice3;
            }
            if (onlineDevice3 == null)
            {
                return false;
            }
            try
            {
                if (!onlineDevice3.IsConnected)
                {
                    onlineDevice3.SharedConnect(connectObject);
                }
                return true;
            }
            catch (Exception ex)
            {
                // After a failed connect, any shared connection is released and a new Exception
                // carrying only the original message is thrown.
                if (onlineDevice3.IsConnected)
                {
                    onlineDevice3.SharedDisconnect(connectObject);
                }
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Releases the shared connection made with the static connectObject and does nothing when
        /// no device is set or it is not connected; onlineDevice3 itself is kept.
        /// </summary>
        internal static void EndAsync()
        {
            if (onlineDevice3 != null && onlineDevice3.IsConnected)
            {
                onlineDevice3.SharedDisconnect(connectObject);
            }
        }

        #endregion デバイスドライバー操作
    }
}
