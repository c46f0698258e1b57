using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using _3S.ElreVia.LanguageModelUtilities.Checksums;
using _3S.ElreVia.LanguageModelUtilities.DataSources;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    /// <summary>
    /// Generates the function block of an alarm group or template, which extends the alarm
    /// manager's AlarmGroup: its alarm arrays, the methods the alarm manager calls on it, the enum of
    /// its alarm ids, its helper blocks and the block that inhibits online change. The two subclasses
    /// fill in what differs.
    /// </summary>
    internal abstract class AlarmGroupSTCodeGeneratorBase : AbstractDataSourceLanguageModelProvider
    {
        #region Constants
        internal const string METHOD_GET_ALARM_TEMPLATE_INFO = "GetAlarmGroupTemplateInfo";
        internal const string METHOD_GET_STRING_ID = "GetStringID";
        internal const string METHOD_GET_TEXT_ID = "GetTextID";
        internal const string METHOD_GET_TEXTLIST_NAME = "GetTextListName";
        internal const string METHOD_GET_TEXTLIST_NAME2 = "GetTextListName2";
        internal const string METHOD_IS_DEACTIVATED = "IsDeactivated";
        internal const string METHOD_GET_ALARMS = "GetAlarms";
        internal const string METHOD_FILL_ALARMS = "FillAlarms";
        internal const string METHOD_REGISTER_TEMPLATE_INSTANCE = "RegisterTemplateInstance";

        internal const string START_IDX_ALL_ALARMS = "uiStartIdxAllAlarms";
        internal const string START_IDX_ALL_EVENTS = "uiStartIdxAllEvents";
        internal const string ARRAY_ALL_ALARMS = "gen_ArrAllAlarms";
        internal const string ARRAY_ALL_EVENTS = "gen_ArrAllEvents";
        internal const string ARRAY_ALL_ALARMS_AND_EVENTS = "gen_ArrAllAlarmsAndEvents";

        internal const string GEN_INST_EXPRESSION_EVAL = "gen_Inst_ExpressionEval";
        internal const string GEN_INST_CHANGE_EVALUATOR = "gen_Inst_ChangeEvaluator";
        internal const string GEN_INST_VALUE_PROVIDER = "gen_Inst_ValueProvider";
        internal const string GEN_INST_DEACTIVATOR = "gen_Inst_Deactivator";
        #endregion

        protected readonly AbstractAlarmGroupObject _alarmGroupObject;
        protected readonly OnlineChangeLicensing _onlineChangeLicensing;
        protected readonly InhibitOnlineChangeGenerator _inhibitOnlineChangeGenerator;
        protected readonly LibraryIdentifiers.NamespacePrefixedLibraryIdentifiers _libraryIdentifiers = new LibraryIdentifiers.NamespacePrefixedLibraryIdentifiers();
        protected AlarmEnumGeneratorBase _alarmEnumGenerator;
        protected DeactivatorGeneratorBase _deactivatorGenerator;
        protected ChangeEvaluatorGenerator _changeEvaluatorGenerator;
        protected ExpressionEvaluatorGenerator _expressionEvaluatorGenerator;
        protected ValueProviderGenerator _valueProviderGenerator;

        protected AlarmGroupSTCodeGeneratorBase(AbstractAlarmGroupObject alarmGroupObject)
            : base(alarmGroupObject)
        {
            _alarmGroupObject = alarmGroupObject;
            _onlineChangeLicensing = new OnlineChangeLicensing((IAlarmGroupObject)alarmGroupObject);
            // The inhibit generator's context shares the licensing object, so both use the same
            // attributes.
            _inhibitOnlineChangeGenerator = new InhibitOnlineChangeGenerator(new AlarmGroupHelperFBsContextSimple(alarmGroupObject, _onlineChangeLicensing));
        }

        internal static string GetAlarmGroupFbName(string stAlarmGroupName)
        {
            // Example: "Motor" gives "__Alm_Motor_AlarmGroupFB". Unlike the helper block names,
            // spaces are not replaced here.
            return string.Format("__Alm_{0}_AlarmGroupFB", stAlarmGroupName);
        }

        #region What the subclasses give
        protected abstract string AlarmGroupFbName { get; }

        protected abstract IAlarmConfigurationObject3 AlarmConfigurationObject { get; }

        protected abstract string FbInstanceGuid { get; }

        protected abstract string FbDeclaration { get; }

        protected abstract string MethodIsDeactivatedImplementation { get; }

        protected abstract void GenerateAdditionalSpecificMethods(List<List<string>> codeTables, XmlTextWriter xmlwriter);

        protected virtual int TemplateInstancesAlarmsCount
        {
            get { return 0; }
        }

        protected virtual int AlarmCount
        {
            // An alarm whose observation type is null counts here as an alarm, not as an event.
            get { return _alarmGroupObject.AlarmsFast.Count(a => a.ObservationType == null || a.ObservationType.Type != ObservationType.Event); }
        }

        protected virtual int EventCount
        {
            get { return _alarmGroupObject.AlarmsFast.Count(a => a.ObservationType != null && a.ObservationType.Type == ObservationType.Event); }
        }

        protected virtual int AlarmAndEventCount
        {
            get { return _alarmGroupObject.AlarmsFast.Count(); }
        }

        protected virtual string MethodAdditionalVariablesDeclarations
        {
            get { return string.Empty; }
        }

        protected virtual string MethodGetStringIDImplementation
        {
            get { return CaseOverAlarms(METHOD_GET_STRING_ID, a => string.Format("'{0}'", a.ID)); }
        }

        protected virtual string MethodGetTextIDImplementation
        {
            // This falls back to the alarm ID when the alarm is not an IAlarm3 or has no message
            // ID.
            get { return CaseOverAlarms(METHOD_GET_TEXT_ID, a => string.Format("'{0}'", (a as IAlarm3)?.GetMessageID(1) ?? a.ID)); }
        }

        protected virtual string MethodGetTextListName2Implementation
        {
            get { return string.Format("{0} := stTextList;", METHOD_GET_TEXTLIST_NAME2); }
        }

        protected virtual string MethodFbInitImplementation
        {
            get { return _alarmGroupObject.MessageGuidPragma + "bInitialized := FALSE;"; }
        }

        protected virtual string MethodFbReinitImplementation
        {
            get { return _alarmGroupObject.MessageGuidPragma + "bInitialized := FALSE;"; }
        }

        protected virtual string MethodRaiseEvent2Implementation()
        {
            return string.Empty;
        }

        /// <summary>Each alarm's array and index: in the group's own arrays, alarms and events counted apart.</summary>
        protected virtual Dictionary<string, AlarmInfoHelper> InitializeGetAlarmsAssignments(IAlarm[] alarms)
        {
            var alarmsDic = new Dictionary<string, AlarmInfoHelper>();
            int iAlarmIndex = 0;
            int iEventIndex = 0;
            // Alarms without an observation type get no entry, so they get no array slot, and
            // GenerateGetAlarmsAssignments skips them. Events and alarms are numbered apart, e.g.
            // Event, Limit, Event, Change gives events 0 and 1 and alarms 0 and 1.
            foreach (IAlarm alarm in alarms.Where(a => a.ObservationType != null))
            {
                if (alarm.ObservationType.Type == ObservationType.Event)
                    alarmsDic.Add(alarm.ID, new AlarmInfoHelper(ARRAY_ALL_EVENTS, iEventIndex++));
                else
                    alarmsDic.Add(alarm.ID, new AlarmInfoHelper(ARRAY_ALL_ALARMS, iAlarmIndex++));
            }
            return alarmsDic;
        }

        /// <summary>The alarm group an alarm is given as its parent.</summary>
        protected virtual string GetSetAlarmGroupParameter()
        {
            // THIS^ dereferences the block's own pointer, so each alarm gets this block instance
            // as its group.
            return "THIS^";
        }

        protected virtual string GetAllAlarmsAndEventsIndex(int iIndex)
        {
            return iIndex.ToString();
        }

        protected virtual void GetDeactivationStatement(IAlarm alarm, StringBuilder sb, AlarmInfoHelper alarmInfo)
        {
            // This is the same condition that makes an alarm relevant to the deactivator block.
            // The call is emitted only for alarms that have a branch there, and only when that
            // block and its instance exist.
            if (_deactivatorGenerator.ContainsCode && (!string.IsNullOrWhiteSpace(alarm.Deactivation) || !string.IsNullOrWhiteSpace(_alarmGroupObject.Deactivation)))
                sb.AppendFormat("\r\n{0}[{1}].SetDeactivator({2});", alarmInfo.ArrayName, alarmInfo.Index, GEN_INST_DEACTIVATOR);
        }
        #endregion

        #region Pieces the subclasses use
        protected string CommonPOUDeclPragmas
        {
            get { return _alarmGroupObject.MessageGuidPragma + _onlineChangeLicensing.DefaultAttributes; }
        }

        protected string TextListNameAssignment
        {
            get { return string.Format("\tstTextList : STRING := '{0}';\r\n", _alarmGroupObject.TextListName); }
        }

        /// <summary>
        /// A member whose name carries the checksum of the group, so that every change of the group
        /// changes the block's signature.
        /// </summary>
        protected string DummyChecksumVariable
        {
            get
            {
                // The checksum covers the group's whole content. A changed group therefore gives a
                // new member name and a new block signature, and an unchanged group keeps the same
                // name.
                long lChecksum = ChecksumTools.ObjectContentChecksum.CalculateObjectChecksum(_alarmGroupObject, APEnvironment.CreateBinaryArchiveWriter(), null);
                // X16 writes the long as exactly 16 hex digits, e.g. 255 gives
                // gen_dummyChecksum_00000000000000FF; a negative value appears in two's
                // complement, so the name never holds a minus sign.
                return string.Format("\r\n\tgen_dummyChecksum_{0:X16} : BYTE;", lChecksum);
            }
        }

        protected string CreateCallToInitializeAlarms()
        {
            // The alarms are set up lazily, on the first GetAlarms or GetEvents call. FB_Init and
            // FB_Reinit clear bInitialized, so this runs again after either.
            return "IF NOT bInitialized THEN\r\n\tInitializeAlarms();\r\n\tbInitialized := TRUE;\r\nEND_IF";
        }

        protected string GetObservationType(string stAttributes)
        {
            IAlarm[] alarms = _alarmGroupObject.Alarms;
            // An empty group gets no declaration, so no array with upper bound -1 is written.
            if (alarms.Length == 0)
                return string.Empty;
            return string.Format("\t{0}\r\n\tgen_ArrObservationTypes : ARRAY[0..{1}] OF INT := [{2}];\r\n", stAttributes, alarms.Length - 1,
                string.Join(", ", alarms.Select(a => a.ObservationType == null ? -1 : (int)a.ObservationType.Type)));
        }

        /// <summary>The instances of the helper blocks; the deactivator only where it has code.</summary>
        protected void GenerateEvaluatorsCode(string stAttributes, out string stExpressionEvaluator, out string stChangeEvaluator, out string stValueProvider, out string stDeactivator)
        {
            stExpressionEvaluator = HelperInstance(stAttributes, GEN_INST_EXPRESSION_EVAL, _expressionEvaluatorGenerator.FbName);
            stChangeEvaluator = HelperInstance(stAttributes, GEN_INST_CHANGE_EVALUATOR, _changeEvaluatorGenerator.FbName);
            stValueProvider = HelperInstance(stAttributes, GEN_INST_VALUE_PROVIDER, _valueProviderGenerator.FbName);
            stDeactivator = _deactivatorGenerator.ContainsCode ? HelperInstance(stAttributes, GEN_INST_DEACTIVATOR, _deactivatorGenerator.FbName) : string.Empty;
        }

        /// <summary>The latch variables of all alarms and events: the count per alarm and the array.</summary>
        protected void GenerateLatchVariablesCode(ref string stCountDeclaration, ref string stArrayDeclaration)
        {
            int iCountAlarms;
            int iCountLatch = AlarmCommon.CountLatchVariablesForAlarmGroup(_alarmGroupObject, out iCountAlarms);
            stCountDeclaration = string.Format("\tgen_uiCountLatchVariables : USINT := {0};\r\n", iCountLatch);
            // Math.Max keeps the upper bound at 0 for an empty group. Example: 5 alarms and events
            // with 3 latch variables give ARRAY[0..4] OF ARRAY[1..3].
            stArrayDeclaration = string.Format("\tgen_ArrLatchVariables : ARRAY[0..{0}] OF ARRAY[1..{1}] OF {2};\r\n", Math.Max(AlarmAndEventCount - 1, 0), iCountLatch, _libraryIdentifiers.LatchVariable);
        }

        /// <summary>
        /// The code that puts each alarm into its array and wires it: its id, its group, its class,
        /// its helper blocks and its place among all alarms and events.
        /// </summary>
        protected void GenerateGetAlarmsAssignments(out string stAssignments, IAlarm[] alarms)
        {
            Dictionary<string, AlarmInfoHelper> alarmInfos = InitializeGetAlarmsAssignments(alarms);
            var sb = new StringBuilder();
            // iIndex grows only for alarms that got an array slot, so gen_ArrAllAlarmsAndEvents is
            // filled without gaps in the order of the alarms.
            int iIndex = 0;
            foreach (IAlarm alarm in alarms)
            {
                AlarmInfoHelper info;
                if (!alarmInfos.TryGetValue(alarm.ID, out info))
                    continue;
                string stAlarm = string.Format("{0}[{1}]", info.ArrayName, info.Index);
                sb.AppendFormat("\r\n{0}{1}.Init({2}.{3}, {4});", Utils.GetErrorPositionPragma(alarm, AlarmProperty.ID), stAlarm, _alarmEnumGenerator.EnumName, _alarmEnumGenerator.GetEnumMemberName(alarm.ID), GetSetAlarmGroupParameter());
                var alarm4 = alarm as IAlarm4;
                if (alarm4 != null && !string.IsNullOrEmpty(alarm4.FullAlarmClassName))
                {
                    // The class name is split at the last dot, e.g. "A.B.Cls" gives namespace
                    // "A.B" and class "Cls"; with no dot the namespace is empty.
                    int iDot = alarm4.FullAlarmClassName.LastIndexOf('.');
                    string stClass = iDot < 0 ? alarm4.FullAlarmClassName : alarm4.FullAlarmClassName.Substring(iDot + 1);
                    string stNamespace = iDot < 0 ? string.Empty : alarm4.FullAlarmClassName.Substring(0, iDot);
                    sb.AppendFormat("\r\n{0}.SetAlarmClass({1}.{2});", stAlarm, AlarmClassSTCodeGenerator.AlarmClassGvlInstantiationName(stClass, stNamespace), AlarmClassSTCodeGenerator.AlarmClassInstance);
                }
                sb.AppendFormat("\r\n{0}.SetExpressionEvaluator({1});", stAlarm, GEN_INST_EXPRESSION_EVAL);
                sb.AppendFormat("\r\n{0}.SetChangeEvaluator({1});", stAlarm, GEN_INST_CHANGE_EVALUATOR);
                sb.AppendFormat("\r\n{0}.SetValueProvider({1});", stAlarm, GEN_INST_VALUE_PROVIDER);
                GetDeactivationStatement(alarm, sb, info);
                // This stays the last step for each alarm, so the address is stored only after the
                // alarm has been initialised and wired.
                sb.AppendFormat("\r\n{0}[{1}] := ADR({2});", ARRAY_ALL_ALARMS_AND_EVENTS, GetAllAlarmsAndEventsIndex(iIndex++), stAlarm);
            }
            stAssignments = sb.ToString();
        }
        #endregion

        /// <summary>The language model of the group in its own language-model element.</summary>
        internal virtual string GetLanguageModel(List<List<string>> codeTables)
        {
            var writer = new StringWriter();
            using (var xml = new XmlTextWriter(writer))
            {
                xml.WriteStartElement("language-model");
                // The attribute is left out when there is no application.
                if (ApplicationGuid != Guid.Empty)
                    xml.WriteAttributeString("application-id", ApplicationGuid.ToString());
                xml.WriteAttributeString("object-id", _alarmGroupObject.MetaObject.ObjectGuid.ToString());
                // WriteRaw is used because the text is already XML; WriteString would escape its
                // markup.
                xml.WriteRaw(GenerateLanguageModel(codeTables));
                xml.WriteEndElement();
            }
            return writer.ToString();
        }

        protected override string GenerateLanguageModel(List<List<string>> codeTables)
        {
            var writer = new StringWriter();
            using (var xml = new XmlTextWriter(writer))
            {
                xml.WriteStartElement("pou");
                xml.WriteAttributeString("id", FbInstanceGuid);
                xml.WriteAttributeString("name", AlarmGroupFbName);
                xml.WriteStartElement("interface");
                // WriteString escapes characters such as < and & in the declaration text, which
                // the XML needs.
                xml.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
                xml.WriteString(FbDeclaration);
                xml.WriteEndElement();
                xml.WriteStartElement("body");
                xml.WriteString(_alarmGroupObject.MessageGuidPragma + ";");
                xml.WriteEndElement();
                xml.WriteEndElement();

                WriteMethod(xml, codeTables, "FB_Init", "BOOL", "VAR_INPUT\r\n\tbInitRetains : BOOL;\r\n\tbInCopyCode : BOOL;\r\nEND_VAR\r\n", MethodFbInitImplementation);
                WriteMethod(xml, codeTables, "FB_Reinit", "BOOL", string.Empty, MethodFbReinitImplementation);
                WriteMethod(xml, codeTables, METHOD_GET_STRING_ID, "STRING", "VAR_INPUT\r\n\tuiID : AlarmManager.ALARM_ID;\r\nEND_VAR\r\n" + AdditionalVariables, MethodGetStringIDImplementation);
                WriteMethod(xml, codeTables, METHOD_GET_TEXT_ID, "STRING", "VAR_INPUT\r\n\tuiID : AlarmManager.ALARM_ID;\r\n\tiWhichMessage : INT;\r\nEND_VAR\r\n" + AdditionalVariables, MethodGetTextIDImplementation);
                WriteMethod(xml, codeTables, METHOD_GET_TEXTLIST_NAME, "STRING", string.Empty, string.Format("{0} := stTextList;", METHOD_GET_TEXTLIST_NAME));
                WriteMethod(xml, codeTables, METHOD_GET_TEXTLIST_NAME2, "STRING", string.Empty, MethodGetTextListName2Implementation);
                WriteMethod(xml, codeTables, METHOD_IS_DEACTIVATED, "BOOL", string.Empty, MethodIsDeactivatedImplementation);
                GenerateMethodGetAlarms(codeTables, xml);
                GenerateMethodSetActiveAlarm(codeTables, xml);
                GenerateMethodSetActiveAlarmCount(codeTables, xml);
                GenerateMethodRaiseEvent(codeTables, xml);
                GenerateMethodRaiseEvent2(codeTables, xml);
                GenerateMethodGetEvents(codeTables, xml);
                GenerateAdditionalSpecificMethods(codeTables, xml);

                // The enum is written after the methods. Its members name the CASE labels of
                // GetStringID, GetTextID and the helper blocks, and its name is the first argument
                // of each alarm's Init.
                xml.WriteRaw(_alarmEnumGenerator.GenerateCode(codeTables));
                foreach (AlarmHelperFBGenerator helper in new AlarmHelperFBGenerator[] { _expressionEvaluatorGenerator, _changeEvaluatorGenerator, _valueProviderGenerator, _deactivatorGenerator })
                {
                    // The deactivator block is written only when it has code. This matches
                    // GenerateEvaluatorsCode and GetDeactivationStatement, which declare and call
                    // its instance only in that case.
                    if (helper != _deactivatorGenerator || helper.ContainsCode)
                        xml.WriteRaw(helper.GenerateCode(codeTables));
                }
                int iCountAlarms;
                // The name-based GUID gives the inhibit block the same id on every generation.
                xml.WriteRaw(_inhibitOnlineChangeGenerator.GenerateCode(codeTables,
                    GuidHelper.CreateNameBasedGuid(AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _alarmGroupObject.MetaObject.ObjectGuid, "_InhibitOnlineChangeFB", GuidHelper.UUIDVersion.Version5).ToString(),
                    AlarmCommon.CountLatchVariablesForAlarmGroup(_alarmGroupObject, out iCountAlarms), _alarmGroupObject.MessageGuidPragma));
            }
            return writer.ToString();
        }

        #region The methods the alarm manager calls on the group
        protected virtual void GenerateMethodGetAlarms(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            // The bound 0..0 only fixes the element type; the caller learns the real length from
            // iAlarmCount.
            WriteMethod(xmlwriter, codeTables, METHOD_GET_ALARMS, "POINTER TO ARRAY [0..0] OF AlarmManager.Alarm", "VAR_OUTPUT\r\n\tiAlarmCount : INT;\r\nEND_VAR\r\n",
                CreateCallToInitializeAlarms() + string.Format("\r\nGetAlarms := ADR({0});\r\niAlarmCount := {1};", ARRAY_ALL_ALARMS, AlarmCount));
        }

        protected virtual void GenerateMethodSetActiveAlarm(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            WriteMethod(xmlwriter, codeTables, "SetActiveAlarm", "BOOL", "VAR_INPUT\r\n\tiIndex : INT;\r\n\tpAlarm : POINTER TO AlarmManager.Alarm;\r\nEND_VAR\r\n",
                "genp_ArrActiveAlarms[iIndex] := pAlarm;\r\nSetActiveAlarm := TRUE;");
        }

        protected virtual void GenerateMethodSetActiveAlarmCount(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            WriteMethod(xmlwriter, codeTables, "SetActiveAlarmCount", "BOOL", "VAR_INPUT\r\n\tiCount : INT;\r\nEND_VAR\r\n", "iCountActiveAlarms := iCount;\r\nSetActiveAlarmCount := TRUE;");
        }

        protected virtual void GenerateMethodRaiseEvent(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            WriteMethod(xmlwriter, codeTables, "RaiseEvent", "BOOL", "VAR_INPUT\r\n\tuiAlarmID : AlarmManager.ALARM_ID;\r\nEND_VAR\r\nVAR\r\n\tevent : AlarmManager.EVENT;\r\nEND_VAR\r\n",
                "event.uiAlarmID := uiAlarmID;\r\nRaiseEvent := RaiseEvent2(event);");
        }

        protected virtual void GenerateMethodRaiseEvent2(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            WriteMethod(xmlwriter, codeTables, "RaiseEvent2", "BOOL",
                "VAR_INPUT\r\n\tevent : AlarmManager.EVENT;\r\nEND_VAR\r\nVAR\r\n\tpAlarm : POINTER TO AlarmManager.Alarm;\r\n\titfAlarm : AlarmManager.IAlarm;\r\n\titfAlarm6 : AlarmManager.IAlarm6;\r\n\titfAlarmGroupTemplate : AlarmManager.IAlarmGroup2;\r\n\tvalueProvider : AlarmManager.IValueProvider;\r\nEND_VAR\r\n",
                MethodRaiseEvent2Implementation());
        }

        protected virtual void GenerateMethodGetEvents(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            WriteMethod(xmlwriter, codeTables, "GetEvents", "POINTER TO ARRAY [0..0] OF AlarmManager.Alarm", "VAR_OUTPUT\r\n\tiEventCount : INT;\r\nEND_VAR\r\n",
                CreateCallToInitializeAlarms() + string.Format("\r\nGetEvents := ADR({0});\r\niEventCount := {1};", ARRAY_ALL_EVENTS, EventCount));
        }
        #endregion

        private string AdditionalVariables
        {
            get
            {
                string stVariables = MethodAdditionalVariablesDeclarations;
                // Without extra variables no VAR block is written at all.
                return string.IsNullOrEmpty(stVariables) ? string.Empty : string.Format("VAR\r\n\t{0}\r\nEND_VAR\r\n", stVariables);
            }
        }

        /// <summary>A method of the block, with a name-based id so that every generation gives the same.</summary>
        private void WriteMethod(XmlTextWriter xmlwriter, List<List<string>> codeTables, string stName, string stReturnType, string stVariables, string stImplementation)
        {
            xmlwriter.WriteStartElement("method");
            // The id is derived from the plugin, the object and the method name, so regeneration
            // gives the same id, and renaming a method changes it. Two methods with the same name
            // would get the same id.
            xmlwriter.WriteAttributeString("id", GuidHelper.CreateNameBasedGuid(AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _alarmGroupObject.MetaObject.ObjectGuid, stName, GuidHelper.UUIDVersion.Version5).ToString());
            xmlwriter.WriteAttributeString("pou-id", FbInstanceGuid);
            xmlwriter.WriteAttributeString("name", stName);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(string.Format("{0}METHOD {1} : {2}\r\n{3}", CommonPOUDeclPragmas, stName, stReturnType, stVariables));
            xmlwriter.WriteEndElement();
            Utils.AddMethodImplementation(stImplementation, xmlwriter, codeTables);
            xmlwriter.WriteEndElement();
        }

        private string CaseOverAlarms(string stMethodName, Func<IAlarm, string> value)
        {
            var sb = new StringBuilder();
            // An id outside the group matches no branch, so the method result is never assigned.
            sb.AppendLine(_alarmGroupObject.MessageGuidPragma);
            sb.AppendLine("CASE uiID OF");
            foreach (IAlarm alarm in _alarmGroupObject.AlarmsFast)
                sb.AppendLine(string.Format("{0}.{1} : {2} := {3};", _alarmEnumGenerator.EnumName, _alarmEnumGenerator.GetEnumMemberName(alarm.ID), stMethodName, value(alarm)));
            sb.AppendLine("END_CASE;");
            return sb.ToString();
        }

        private static string HelperInstance(string stAttributes, string stInstance, string stFbName)
        {
            return string.Format("\t{0}\r\n\t{1} : {2};\r\n", stAttributes, stInstance, stFbName);
        }
    }
}
