/*
 * Collects the I/O channels of SoftMotion field devices (EtherCAT, CANopen and SERCOS III) and
 * turns each one into an IoChannel. Each IoChannel holds an object identifier string, the mapped
 * variable or IEC address, and its type. The parameter-based readers walk numbered host-parameter
 * ranges of a connector. They parse IEC expressions into integers through the language model
 * converter and format identifiers with the GenerateStandard... helpers, which the IoChannelSoE
 * and IoChannelCoE constructors also use. Tree helpers walk connectors up or down to find EtherCAT
 * slaves, modules and process data providers, and GetCANRemoteDevice locates a remote device child
 * connector or reports why it could not. PDOMapping builds input and output channel lists straight
 * from EtherCAT PDO items and keeps only channels whose IsActive returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.DeviceEditorEthercat;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// Holds only static methods with no shared state, so each channel reader builds a new list on
    /// every call.
    /// </summary>
    static class DevHelpers
    {
		#region ETC

        /// <summary>
        /// Works in two passes. The first walks PDO parameters from uipnPDOEntries in steps of
        /// ETX_RXPDO_INCREMENT while the set contains them. For each PDO whose sync manager value
        /// is not -1, it adds one IoChannel per entry and records that entry's bit offset and size.
        /// The second pass walks the mapping parameters after uipnETCMapping and attaches a mapping
        /// to a channel when the running bit offset matches that channel's offset. At most
        /// nChannels channels are created.
        /// </summary>
        public static IList<IoChannel> ETC_GetChannels(IConnector conETCDevice, uint uipnNoInOutputs, uint uipnPDOEntries,
            uint uipnETCMapping, bool bSoE)
        {
            // When the count parameter is missing, nChannels stays 0, the offset arrays are empty
            // and no entry passes the count check in the first pass.
            int nChannels = 0;
            IParameter param = conETCDevice.HostParameterSet.GetParameter(uipnNoInOutputs);
            if (param != null)
            {
                // The channel count is parsed as a plain decimal integer, unlike entry indexes,
                // which go through the IEC converter.
                nChannels = Int32.Parse(param.Value);
            }

            // Both arrays are indexed by channel position, so their nChannels length caps how many
            // entries the first pass may accept.
            int[] aiOffset= new int[nChannels];
            int[] aiSize = new int[nChannels];
            List<IoChannel> list = new List<IoChannel>(nChannels);
            
            // count is the number of channels created so far, i is the distance from
            // uipnPDOEntries to the current PDO, and accumOffset is the running bit offset over
            // all accepted entries.
            int count = 0, i = 0, diff = 0, accumOffset = 0;
            for (; conETCDevice.HostParameterSet.Contains(uipnPDOEntries + i); i += (int)SMConstants.ETX_RXPDO_INCREMENT)
            {
                param = conETCDevice.HostParameterSet.GetParameter(uipnPDOEntries + i);
                if (param == null)
                    break; // bad programmed module .. 
                ushort channel = 0;
                if (bSoE) 
                {
                    // The SoE channel number is bits 12..14 of the PDO's entry index; for example,
                    // 0x3005 gives (0x3005 >> 12) & 7 = 3. It is shared by every entry of this
                    // PDO.
                    channel = (ushort)((CvtUSINT(param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_INDEX].Value) >> 12) & 0x07);   // determine channel for SoE
                }

                // SM != -1 = output direction
                if (Int32.Parse(param.SubElements[SMConstants.ETC_PARAMETER_PDO_SM].Value) != -1)
                {
                    // Entry j of this PDO is read from parameter uipnPDOEntries + i + j + 2, so
                    // with i = 0 the first two entries sit at +2 and +3. The inner loop stops at
                    // the first missing entry, at a missing index or subindex, or once nChannels
                    // channels exist.
                    UInt32 objects = UInt32.Parse(param.SubElements[SMConstants.ETC_PARAMETER_PDO_NUMBEROFENTRIES].Value);

                    for (int j = 0; j < objects; j++)
                    {
                        // get each defintion of PDO but overjump + 2 therefore             
                        param = conETCDevice.HostParameterSet.GetParameter(uipnPDOEntries + i + j + 2);     // 0 == default, 1 == number of entries
                        // take care there are not more than expected given by ETC_NO_IN resp _OUT number input and outputs
                        if (param == null || count >= nChannels || param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_INDEX] == null || param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_SUBINDEX] == null)
                            break;
                        // The index stays an IEC expression here and is only evaluated to a number
                        // inside the identifier helpers.
                        string definition = param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_INDEX].Value;     // etc object id could be any IEC expression like 0x3+3
                        IoChannel ioChannel = new IoChannel();

                        // determine CoE or SoE
                        if (bSoE)
                        {
                            // SoE
                            ioChannel.sObject = GenerateStandardIndexSubIndexStringSoE(channel, definition);
                        }
                        else
                        {
                            // CoE
                            string subIndex = param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_SUBINDEX].Value;    // sub category of etc object (char)
                            //pad to 2 chars
                            subIndex = subIndex.PadLeft(2, '0');
                            // For example, index "24640" with subindex "1" (padded to "01")
                            // evaluates to 0x6040 and 1 and yields "0x6040:01".
                            ioChannel.sObject = GenerateStandardIndexSubIndexStringCANopen(definition, subIndex, 0 /*no more logical device(s) supported*/);
                        }

                        // The list order matches count, so list[k] belongs to aiOffset[k] and
                        // aiSize[k], which the second pass relies on.
                        list.Add(ioChannel);
                        // handle Size
                        aiOffset[count] = accumOffset;
                        // Offsets accumulate over all accepted entries of all PDOs; sizes 16, 32
                        // and 8 give offsets 0, 16 and 48.
                        aiSize[count] = Int32.Parse(param.SubElements[SMConstants.ETC_PARAMETER_ENTRY_SIZE].Value);
                        accumOffset += aiSize[count];   // offset is in bits!
                        count++;
                    }
                }
            }

            // overread all output infos
            accumOffset = 0;
            // For the second pass, curchannel points at the next channel still waiting for its
            // mapping, and accumOffset restarts at 0 to recount bits over the mapping parameters.
            int curchannel = 0;
            for (i = 0; i < nChannels; i++)
            {
                // Mapping parameter i is numbered uipnETCMapping + i + 1, and one is read for each
                // of the nChannels slots.
                param = conETCDevice.HostParameterSet.GetParameter(uipnETCMapping + i + 1);   // defaultname + 1
                // A mapping parameter goes to the waiting channel only when the bits of all
                // earlier mapping parameters add up to that channel's recorded offset. With
                // offsets 0, 16 and 48 and mapping sizes 16, 32 and 8, each parameter lines up
                // with one channel in turn.
                if ((accumOffset == aiOffset[curchannel]) && (curchannel < list.Count)) 
                { 
                    // store mapping, meaningful only for outputs
                    list[curchannel].sMappedVar = GetMappingAddress(param.IoMapping);
                    list[curchannel].sMapVarType = param.GetTypeString();
                    curchannel++;
                }
                // Every mapping parameter advances the offset by its bit size, whether or not it
                // matched a channel.
                accumOffset += (int)param.GetBitSize();  
            }
 
            return list;
        }
        
		#endregion
		
		#region CANOpen

		/// <summary>		
		/// Determine inputs/outputs in remote IO of SoftMotion CANOpen module to handle in inputoutput dialog.
		/// </summary>
		/// <param name="conCANDevice">	
		/// IConnector the parameters are read from.
		/// </param>
		/// <param name="uipnPDOEntries">	
		/// Start number of params to handle.
		/// </param>
		/// <returns>
        /// list of IoChannel
		/// </returns>
        /// <remarks>
		/// remote IO, list of inputs or outputs handled in sm Calls in IECDevice_Product and IECDevice_Template!
		/// </remarks>
        public static IList<IoChannel> CAN_GetChannels(IConnector conCANDevice, uint uipnPDOEntries)
        {
            // Makes two passes over the same layout. The first only counts entries to size the
            // list; the second builds the channels. Up to 32 PDOs are visited, at uipnPDOEntries
            // plus pdo times CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PDO.
            int totalChannels = 0;
            uint currentPdo;

            for (uint pdo = 0; pdo < 32u; pdo++)
            {
                currentPdo = uipnPDOEntries + pdo * SMConstants.CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PDO;

                // Within a PDO, entries are read while both the entry parameter and the mapping
                // parameter right after it exist. The first gap ends that PDO, but the outer loop
                // still visits all 32 PDOs.
                while (conCANDevice.HostParameterSet.Contains(currentPdo) && 
                       conCANDevice.HostParameterSet.Contains(currentPdo + 1))
                {
                    totalChannels++;
                    currentPdo += SMConstants.CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PARAM;
                }
            }

            // This second loop must walk exactly like the counting loop above so that
            // totalChannels matches the number of channels added.
            List<IoChannel> firstList = new List<IoChannel>(totalChannels);
            int count = 0;

            for (uint pdo = 0; pdo < 32u; pdo++)
            {
                currentPdo = uipnPDOEntries + pdo * SMConstants.CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PDO;

                while (conCANDevice.HostParameterSet.Contains(currentPdo) &&
                       conCANDevice.HostParameterSet.Contains(currentPdo + 1))
                {
                    IoChannel io = new IoChannel();

                    // The entry parameter supplies the object index and subindex. If it or either
                    // sub-element is missing, sObject is left unset but the channel is still
                    // added.
                    IParameter param = conCANDevice.HostParameterSet.GetParameter(currentPdo);   // entry
                    if (param != null)
                    {
                        // handle an IEC expression to search for in inputoutputs (reverse engineering fun)
                        if (param.SubElements[SMConstants.CAN_PARAMETER_ENTRY_INDEX] != null  // index
                            && param.SubElements[SMConstants.CAN_PARAMETER_ENTRY_SUBINDEX] != null // subindex
                            )
                            io.sObject = GenerateStandardIndexSubIndexStringCANopen(param.SubElements[SMConstants.CAN_PARAMETER_ENTRY_INDEX].Value, param.SubElements[SMConstants.CAN_PARAMETER_ENTRY_SUBINDEX].Value.PadLeft(2, '0'), 0 /*no more logical device(s) supported*/);
                    }

                    // The mapping parameter at currentPdo + 1 supplies the mapped variable or IEC
                    // address and the type string.
                    param = conCANDevice.HostParameterSet.GetParameter(currentPdo + 1);   // mapping
                    IIoMapping iom = param.IoMapping;

                    // store mapping, meaningful only for outputs
                    io.sMappedVar = GetMappingAddress(param.IoMapping);
                    io.sMapVarType = param.GetTypeString();

                    firstList.Add(io);  // store channel information on our own in strukture
                    count++;
                    // The step per entry is CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PARAM, so entry
                    // and mapping pairs repeat at that distance.
                    currentPdo += SMConstants.CAN_PDORECEIVE_MAPPING_INCREMENT_PER_PARAM;
                }
            }

            return firstList;
        }
        
		#endregion

		#region SERCOS III

		/// <summary>		
		/// Determine inputs/outputs in remote IO of SoftMotion SERCOS III module to handle in inputoutput dialog.
		/// </summary>
		/// <param name="conSercosIIIModule">	
		/// IConnector the parameters are read from.
		/// </param>
		/// <param name="xIn">	
		/// true for inputs, false for outputs.
		/// </param>
		/// <returns>
        /// list of IoChannel
		/// </returns>
        /// <remarks>
		/// remote IO, list of inputs or outputs handled in sm Calls in IECDevice_Product and SoftmotionDrive.
		/// </remarks>
        public static IList<IoChannel> sIII_GetChannels(IConnector conSercosIIIModule, bool xIn)
        {
            // Reads the channel count for the chosen direction, then walks the function group
            // parameters from sIII_FIRSTFUNCTIONGROUP. A group becomes a channel only if it has an
            // IDN sub-element, has a non-zero channel width for that direction, and has the
            // direction's CONFIGFG bit clear. Mappings are taken from sIII_INP or sIII_OUT plus
            // the number of accepted groups so far, so they pair with accepted groups in order,
            // not with group numbers.
            int nChannels = 0;
            IParameter paramNumberOfList = conSercosIIIModule.HostParameterSet.GetParameter(xIn ? SMConstants.sIII_MAPNUMBEROFINPUTS : SMConstants.sIII_MAPNUMBEROFOUTPUTS);
            if (paramNumberOfList != null)
            {
                nChannels = Int32.Parse(paramNumberOfList.Value);
            }

            List<IoChannel> list = new List<IoChannel>(nChannels);
            
            int count = 0;
            IParameter param = conSercosIIIModule.HostParameterSet.GetParameter(SMConstants.sIII_NUMBEROFFUNCTIONGROUP);
            int ngroups = 0;
            if (param != null)
            {
                // The group count is parsed as a decimal integer; when it is missing or 0, the
                // loop does nothing and the list is empty.
                ngroups = Int32.Parse(param.Value);
            }
            for (int grpcnt = 0; grpcnt < ngroups; ++grpcnt )
            {
                param = conSercosIIIModule.HostParameterSet.GetParameter(SMConstants.sIII_FIRSTFUNCTIONGROUP + grpcnt);
                // A missing group parameter is skipped without using up a mapping slot.
                if (param == null) continue;
                
                IDataElement elt = null;
                // A sub-element lookup that throws is treated the same as an absent sub-element.
                try
                {
                    elt = param.SubElements[SMConstants.sIII_IDN];
                }
                catch
                {
                }
                if (elt == null) continue;
                IoChannel io = new IoChannel();
                // Unlike the CAN and EtherCAT readers, the raw IDN value is used as the identifier
                // without formatting.
                io.sObject = elt.Value;
                
                try
                {
                    elt = null;
                    elt = param.SubElements[xIn ? SMConstants.sIII_INCHANNELWIDTH : SMConstants.sIII_OUTCHANNELWIDTH];
                }
                catch
                {
                }
                // After an exception in the lookup, elt is null and the group is skipped.
                if (elt == null || UInt32.Parse(elt.Value) == 0) continue;
                
                try
                {
                    elt =  param.SubElements["CONFIGFG"];
                }
                catch
                {
                }
                UInt64 CFG = UInt32.Parse(elt.Value);
                // Bit value 2 of CONFIGFG excludes the group from inputs and bit value 1 excludes
                // it from outputs; for example, CFG = 2 keeps the group only for outputs.
                if (((long)CFG & (xIn ? 2 : 1)) > 0) continue;
                
                // count counts accepted groups, so the n-th accepted group uses the n-th input or
                // output parameter.
                IParameter paramPo = conSercosIIIModule.HostParameterSet.GetParameter((xIn ? SMConstants.sIII_INP : SMConstants.sIII_OUT) + count);
                if (paramPo == null) continue;
                
                // store mapping, meaningful only for outputs
                io.sMappedVar = GetMappingAddress(paramPo.IoMapping);
                io.sMapVarType = paramPo.GetTypeString();

                list.Add(io);  // store channel information on our own in strukture
                ++count;
                // The limit is checked after adding, so for a positive nChannels at most nChannels
                // channels are returned.
                if(count >= nChannels) break;
            }
            return list;
        }
        
		#endregion
		
		#region ETC DEVICE AND SLAVE CONNECTORS

        /// <summary>
        /// enumerator of IConnector all modules and slaves recursively from given connector to lowest in tree
        /// </summary>
        /// <returns>IConnector</returns>
        public static IEnumerable<IConnector> ETC_SlaveAndModuleConnectors(IConnector conEtcSlave)
        {
            // Does a depth-first walk with an explicit stack, starting with the given connector
            // itself. Children are pushed in order and so are popped in reverse. Results are
            // yielded lazily, so the tree is walked only as far as the caller enumerates.
            Stack<IoPronnector> stack = new Stack<IoPronnector>();
            stack.Push(new IoPronnector(conEtcSlave));
            while (stack.Count > 0)
            {
                IoPronnector cur = stack.Pop();
                if (cur.Connector.ModuleType == SMConstants.ETC_SLAVE_TYPE ||
                    cur.Connector.ModuleType == SMConstants.ETC_SLAVE_MODULE_TYPE)
                {
                    // A connector of another type is not yielded, but its children are still
                    // visited, so slaves and modules below it are found.
                    yield return cur.Connector;
                }
                foreach (IoPronnector childConnector in cur.Children)
                {
                    stack.Push(childConnector);
                }
            }
        }

        /// <summary>
        /// search for parent connector with SMConstants.ETC_SLAVE_TYPE
        /// </summary>
        /// <returns>the connector or null if there is none</returns>
        public static IConnector FindParentETC_Slave(IConnector connector)
        {
            // Starts at the connector itself, so a connector that is already of slave type is
            // returned unchanged; otherwise Parent is followed until a slave is found or the top
            // is passed.
            IoPronnector cur = new IoPronnector(connector); // avoid checks know from conEtcModule in sMotion, programmer has to know correctness here
            while (cur != null && cur.Connector.ModuleType != SMConstants.ETC_SLAVE_TYPE)
            {
                cur = cur.Parent;
            }
            if (cur == null) return null;   // connector but not of expected type
            return cur.Connector;
        }

        /// <summary>
        /// find parent device as slave device
        /// </summary>
        public static Pair<IDeviceObject, IEtherCATProcessDataProvider> FindParentEtcProcessDataProvider(IConnector connector)
        {
            // If the walk passes the top without a match, this pair of nulls is returned; the out
            // parameter also resets it on every failed check.
            Pair<IDeviceObject, IEtherCATProcessDataProvider> retVal = Fun.Pair((IDeviceObject)null, (IEtherCATProcessDataProvider)null);

            IoPronnector cur = new IoPronnector(connector);
            // The connector itself is checked first, then each ancestor in turn, and the first
            // device claimed by a provider wins.
            while (cur != null && !IsThirdPartyETCSlave(cur, out retVal))
            {
                cur = cur.Parent;
            }

            return retVal;
        }

        /// <summary>
        /// Tests the connector's device object against every registered process data provider and
        /// returns the first provider that claims it. A connector without a device object never
        /// matches.
        /// </summary>
        static bool IsThirdPartyETCSlave(IoPronnector cur, out Pair<IDeviceObject, IEtherCATProcessDataProvider> pdoProviderOut)
        {
            /********  try IEtherCATProcessDataProvider  */
            IDeviceObject etcSlave = cur.Connector?.GetDeviceObject();
            
            // Provider order decides which provider is returned when several claim the same
            // device.
            foreach (IEtherCATProcessDataProvider provider in APEnvironment.EtherCATProcessDataProvider)
            {
                if ((etcSlave != null) && provider.IsEtherCATSlave(etcSlave))
                {
                    pdoProviderOut = Fun.Pair(etcSlave, provider);
                    return true;
                }
            }

            pdoProviderOut = Fun.Pair((IDeviceObject)null, (IEtherCATProcessDataProvider)null);
            return false;
        }
        
		#endregion

        /// <summary>
        /// helper to convert from USINT or integer as string to 16 bit integer
        /// </summary>
        /// <returns>contained value or zero</returns>
        static ushort CvtUSINT(string s)
        {
            // Evaluates s as an IEC integer expression and keeps the result only if its text
            // parses as an unsigned 16-bit value; for example, 70000 or a negative result gives 0.
            object oConv;
            TypeClass tCls;
            IConverterFromIEC cvt = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
            cvt.GetInteger(s, out oConv, out tCls);
            ushort value;

            if (!UInt16.TryParse(oConv.ToString(), out value))
            {
                value = 0;
            }
            
            return value;
        }
        /// <summary>
        /// determine AT string from mapped variables IEC address
        /// </summary>
        private static string GetMappingAddress(IIoMapping iom)
        {
            // For process-image mappings the IEC address is returned. Otherwise the variable of
            // the first mapping that does not create a variable is used, with its text up to the
            // first dot removed.
            if (IsMappedToProcessIoImage(iom))
                return iom.IecAddress;

            return FormatMappedVar(Fun.Find<IVariableMapping>(vm => !vm.CreateVariable, Fun.Cast<IVariableMapping>(iom.VariableMappings)).Variable);
        }

        public static string FormatMappedVar(string mappedVar)
        {
            // Text up to and including the first dot is dropped: "Lib.Axis1" gives "Axis1" and
            // "A.B.C" gives "B.C". Without a dot, IndexOf returns -1 and the whole string is kept.
            return mappedVar.Substring(mappedVar.IndexOf('.') + 1); //omit library name
        }

        private static bool IsMappedToProcessIoImage(IIoMapping iom)
        {
            // An empty mapping list counts as mapped to the process image, as does any mapping
            // that creates its own variable.
            return iom.VariableMappings.Count == 0 ||
                Fun.Exists<IVariableMapping>(Fun.Cast<IVariableMapping>(iom.VariableMappings), vm => vm.CreateVariable);
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        public static string GenerateStandardIndexSubIndexStringCANopen(string sIndex, string sSubindex, int iLogicalDevice)
        {
            // If evaluation fails, whatever has not been parsed stays 0. For example, a valid
            // index with an invalid subindex keeps the index and uses subindex 0.
            IConverterFromIEC cvt = APEnvironment.LanguageModelMgr.GetConverterFromIEC();

            object oConv;
            TypeClass tCls;
            int iIndex = 0;
            int iSubIndex = 0;
            try
            {
                cvt.GetInteger(sIndex, out oConv, out tCls);
                iIndex = int.Parse(oConv.ToString());
                cvt.GetInteger(sSubindex, out oConv, out tCls);
                iSubIndex = int.Parse(oConv.ToString());
            }
            catch
            {
            }
            // Each logical device shifts the index by 2048; for example, 0x6040 (24640) for device
            // 1 becomes 26688, which is 0x6840.
            iIndex += 2048 * iLogicalDevice;    // not more than 2048 chars allowed in sub pdo per device -> index starts with given offset
            return GenerateStandardIndexSubIndexStringCANopen((UInt32)iIndex, (byte)iSubIndex);
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        /// <param name="index">CANOpen index</param>
        /// <param name="subIndex">CANOpen sub-index</param>
        /// <returns>textual representation of the index/sub-index combination</returns>
        public static string GenerateStandardIndexSubIndexStringCANopen(UInt32 index, byte subIndex)
        {
            // Produces "0x", the index in uppercase hex without padding, a colon, and the subindex
            // with at least two decimal digits. For example, (0x1A00, 5) gives "0x1A00:05" and
            // (0x10, 123) gives "0x10:123".
            return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo,
                "0x{0:X}:{1:D2}", index, subIndex);
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        private static string GenerateStandardIndexSubIndexStringSoE(ushort usChannel, string sIndex)
        {
            IConverterFromIEC cvt = APEnvironment.LanguageModelMgr.GetConverterFromIEC();

            object oConv;
            TypeClass tCls;
            int iIndex = 0;
            try
            {
                cvt.GetInteger(sIndex, out oConv, out tCls);
                iIndex = int.Parse(oConv.ToString());
            }
            catch
            {
            }

            // If the index cannot be evaluated, it stays 0 and the result ends as "channel:0:0".
            return GenerateStandardChannelIndexStringSoE(usChannel, (UInt32)iIndex);
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        public static string GenerateStandardChannelIndexStringSoE(UInt16 channel, UInt32 index)
        {
            // All three parts are decimal, so channel 3 with index 32 gives "3:32:0".
            return channel.ToString() + ":" + index.ToString() + ":" + 0.ToString();
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        public static string GenerateStandardIndexSubIndexStringSercos(ushort usChannel, string sStandard, string sModul, string sParameter)
        {
            object oConv;
            TypeClass tCls;
            ushort usModul = 0;
            ushort usParameter = 0;
            try
            {
                // If parsing fails, the part not yet parsed stays 0, so a valid module with an
                // invalid parameter keeps the module.
                IConverterFromIEC cvt = APEnvironment.LanguageModelMgr.GetConverterFromIEC();
                cvt.GetInteger(sModul, out oConv, out tCls);
                usModul = ushort.Parse(oConv.ToString());
                cvt.GetInteger(sParameter, out oConv, out tCls);
                usParameter = ushort.Parse(oConv.ToString());
            }
            catch
            {
            }
            // The module goes into bits 12..14, the parameter into bits 0..11, and "P" adds
            // 0x8000. For example, "S", module 1, parameter 40 gives (1 << 12) | 40 = 4136, which
            // on channel 0 yields "0:4136:0".
            ushort usIndexSubIndex = (ushort)((sStandard == "P"? 0x8000 : 0x0000) + ((usModul & 0x07) << 12 | (usParameter & 0x0fff))); // building channelindex from iStandard(P/S), iModul and iParam
            return usChannel.ToString() + ":" + usIndexSubIndex.ToString() + ":0";
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        /// <param name="sObjName">Sercos name of the item</param>
        /// <param name="iLogicalDevice">Index of the device</param>
        /// <returns></returns>
        internal static string ParseObjNameSercos(string sObjName, int iLogicalDevice)
        {
            // Splits the name at its first two dashes into standard, module and parameter. For
            // example, "S-0-40" with device 2 gives "2:40:0". An empty string is returned when the
            // first dash is missing or leading, or when the module part between the dashes is
            // empty.
            int ix1 = sObjName.IndexOf('-');
            if (ix1 > 0)
            {
                int ix2 = sObjName.IndexOf('-', ix1 + 1);
                if (ix2 > ix1 + 1)
                {
                    return GenerateStandardIndexSubIndexStringSercos((ushort)iLogicalDevice, sObjName.Substring(0, ix1), sObjName.Substring(ix1 + 1, ix2 - ix1 - 1), sObjName.Substring(ix2 + 1));
                }
            }
            return "";
        }

        /// <summary>
        /// convert standard to row constant : GetStandardIndexSubIndexString
        /// </summary>
        /// <param name="sObjName">CANOpen name of the item</param>
        /// <param name="iLogicalDevice">Index of the device</param>
        /// <returns></returns>
        internal static string ParseObjNameCANopen(string sObjName, int iLogicalDevice)
        {
            // Splits at the first colon into index and subindex, so "24640:1" for device 0 gives
            // "0x6040:01"; an empty string is returned when there is no colon or it comes first.
            int ix1 = sObjName.IndexOf(":");
            if (ix1 > 0)
            {
                return GenerateStandardIndexSubIndexStringCANopen(sObjName.Substring(0, ix1), sObjName.Substring(ix1 + 1), iLogicalDevice);
            }
            return "";
        }

        /// <summary>
        /// Checks that the editor's connector is an IConnector3 whose device type is
        /// CAN_REMOTE_DEVICE, then returns that device's child connector of module type
        /// CAN_REMOTE_DEVICE. Each failed step returns null with a formatted message in errorText;
        /// on success errorText is empty.
        /// </summary>
        internal static IConnector GetCANRemoteDevice(IIoModuleEditorHelper editorFather, out string errorText)
        {
            IConnector3 conDevice;
            try
            {
                conDevice = editorFather.GetConnector(false) as IConnector3;
            }
            catch (Exception ex)
            {
                errorText = String.Format(Strings.Mapping_CAN_DeviceConnectorNotFound_1, ex.ToString());
                return null;
            }
            if (conDevice == null)
            {
                errorText = Strings.Mapping_CAN_DeviceConnectorNot3_0;
                return null;
            }
            if (conDevice.GetDeviceObject().DeviceIdentification.Type != SMConstants.CAN_REMOTE_DEVICE)
            {
                errorText = String.Format(Strings.Mapping_CAN_UnexpectedDeviceType_2, conDevice.GetDeviceObject().DeviceIdentification.Type, SMConstants.CAN_REMOTE_DEVICE);
                return null;
            }
            // Because the search starts from conDevice, the final check also accepts the editor's
            // own connector if it is itself such a child connector.
            IConnector conRemoteDevice = conDevice;
            foreach (IConnector con in (conDevice as IConnector).GetDeviceObject().Connectors)
            {
                if (con.ModuleType == SMConstants.CAN_REMOTE_DEVICE && con.ConnectorRole == ConnectorRole.childConnector)
                {
                    conRemoteDevice = con;
                    break;
                }
            }

            if (conRemoteDevice.ModuleType != SMConstants.CAN_REMOTE_DEVICE || conRemoteDevice.ConnectorRole != ConnectorRole.childConnector)
            {
                errorText = String.Format(Strings.Mapping_CAN_RemoteDeviceNotFound_1, SMConstants.CAN_REMOTE_DEVICE);
                return null;
            }

            errorText = "";
            return conRemoteDevice;
        }
        
        /// <summary>
        /// Checks the type through the meta object stub before loading the object for reading. It
        /// returns null when the type does not match or no object is loaded.
        /// </summary>
        internal static T ResolveIfType<T>(int nProj, Guid gdObj) where T:class
        {
            IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProj, gdObj);
            if (typeof(T).IsAssignableFrom(stub.ObjectType))
            {
                IMetaObject obj = APEnvironment.ObjectMgr.GetObjectToRead(nProj, gdObj);
                return obj == null ? default(T) : (T)(object)obj.Object;
            }
            return default(T);
        }
    }

    /// <summary>
    /// Builds a SoE channel from EtherCAT PDO data instead of host parameters, with the identifier
    /// formatted as "channel:index:0". sMappedVar comes from the inherited GetMappedVar, given the
    /// IEC address and the mapped variable names.
    /// </summary>
    class IoChannelSoE : IoChannel
    {
        public IoChannelSoE(ushort channel, uint pdoIndex, string iecDataType, string iecAddress, IEnumerable<string> mappedVars)
        {
            sObject = DevHelpers.GenerateStandardChannelIndexStringSoE(channel, pdoIndex);
            sMappedVar = GetMappedVar(iecAddress, mappedVars);
            sMapVarType = iecDataType;
        }
    }

    /// <summary>
    /// Builds a CoE channel from EtherCAT PDO data, with the identifier formatted as "0x" index in
    /// hex, colon, two-digit subindex. The mapping is taken like the SoE variant.
    /// </summary>
    class IoChannelCoE : IoChannel
    {
        public IoChannelCoE(uint pdoIndex, byte pdoSubIndex, string iecDataType, string iecAddress, IEnumerable<string> mappedVars)
        {
            sObject = DevHelpers.GenerateStandardIndexSubIndexStringCANopen(pdoIndex, pdoSubIndex);
            sMappedVar = GetMappedVar(iecAddress, mappedVars);
            sMapVarType = iecDataType;
        }
    }

    static class PDOMapping
    {
        /// <summary>
        /// Both out parameters are always assigned, outputs first and then inputs, using the same
        /// conversion for both directions.
        /// </summary>
        internal static void FillChannels(IEnumerable<IECATPdoItem> pdos, bool bSoE, out IEnumerable<IoChannel> ins, out IEnumerable<IoChannel> outs)
        {
            if (bSoE)
            {
                outs = CvtChannelsSoE(pdos, ECATPdoType.Output);
                ins = CvtChannelsSoE(pdos, ECATPdoType.Input);
            }
            else
            {
                outs = CvtChannelsCoE(pdos, ECATPdoType.Output);
                ins = CvtChannelsCoE(pdos, ECATPdoType.Input);
            }
        }

        internal static IEnumerable<IoChannel> CvtChannelsCoE(IEnumerable<IECATPdoItem> pdos, ECATPdoType pdoType)
        {
            List<IoChannel> coeIoChannels = new List<IoChannel>();

            // A null pdos gives an empty result. Otherwise the entries of all PDOs of the
            // requested type are flattened in their original order.
            IEnumerable<IECATPdoItemEntry> mappedItems = pdos?.Where(dataItem => dataItem.PdoType == pdoType)
                                                              .SelectMany(dataItem => dataItem.MappedItems) ??
                                                         Enumerable.Empty<IECATPdoItemEntry>();

            foreach (var itemEntry in mappedItems)
            {
                var channel = CreateChannelCoE(itemEntry);

                // Only channels whose IsActive returns true are kept; the others are dropped.
                if (channel.IsActive())
                {
					coeIoChannels.Add(channel);
				}
            }

            return coeIoChannels; 
        }

        internal static IEnumerable<IoChannel> CvtChannelsSoE(IEnumerable<IECATPdoItem> pdos, ECATPdoType pdoType)
        {
            IEnumerable<IECATPdoItem> mappedItems = pdos?.Where(dataItem => dataItem.PdoType == pdoType) ??
                                                    Enumerable.Empty<IECATPdoItem>();


            List<IoChannel> soeIoChannels = new List<IoChannel>();

            foreach (var pdoItem in mappedItems)
            {
                // The SoE channel number is bits 12..14 of the PDO index, shared by all its
                // entries; for example, 0x1A00 gives 1.
                ushort channel = (ushort) ((pdoItem.Index >> 12) & 0x07);

                foreach (var itemEntry in pdoItem.MappedItems)
                {
                    var channelSoE = CreateChannelSoE(channel, itemEntry);

                    if (channelSoE.IsActive())
                    {
						soeIoChannels.Add(channelSoE);
					}
                }
            }

            return soeIoChannels;
        }

        private static IoChannel CreateChannelSoE(ushort channel, IECATPdoItemEntry entry) => 
            new IoChannelSoE(channel, entry.Index, entry.DataType, entry.IECAddress, GetMappedVariables(entry));

        private static IoChannel CreateChannelCoE(IECATPdoItemEntry entry) => 
            new IoChannelCoE(entry.Index, entry.SubIndex, entry.DataType, entry.IECAddress, GetMappedVariables(entry));

        private static IEnumerable<string> GetMappedVariables(IECATPdoItemEntry entry)
        {
            // Only mapped values whose key is null or empty are passed on. The sequence is lazy
            // and is evaluated when the channel constructor reads it.
            return entry.MappedVariable.Where(x => string.IsNullOrEmpty(x.Key)).Select(mapping => mapping.Value);
        }
    }
}
