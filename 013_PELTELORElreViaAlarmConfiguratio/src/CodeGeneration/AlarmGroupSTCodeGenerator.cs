/*
 * Generates the Structured Text declaration and methods of an alarm group function block, writing
 * each method as an XML "method" element with a raw "interface" declaration and an implementation
 * passed to Utils.AddMethodImplementation. The constructor builds an
 * AlarmGroupTemplateInstanceMappingManager, whose template instances feed the AlarmEnumGenerator,
 * and then the helper generators that share a context holding that enum. The generated arrays
 * gen_ArrAllAlarms, gen_ArrAllEvents and gen_ArrAllAlarmsAndEvents hold the group's own alarms
 * first, then one block per template instance in TemplateInstances order. Several generators
 * recompute those block offsets independently, so they must all walk the instances in the same
 * order and advance by the same counts. Methods such as GetStringID and GetTextID resolve an
 * unmatched ID through an ELSE branch. That branch asks GetAlarmGroupTemplateInfo for the owning
 * template FB and its offset, then forwards the call with the ID reduced by that offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
	/// <summary>
	/// Structured text code generator for an alarm group.
	/// </summary>
	internal class AlarmGroupSTCodeGenerator : AlarmGroupSTCodeGeneratorBase
	{
		#region Member Constants
		/// <summary>
		/// Name of the BYTE member that FbDeclaration adds to the VAR section only when
		/// CompilerVersions.GE_V35_1 holds.
		/// </summary>
		private const string EXACT_SIZE_ENSURING_MEMBER = "byExactSizeEnsuringByte";
		#endregion

		#region Member Variables
		/// <summary>
		/// Created once in the constructor and never replaced; it supplies the template instances
		/// and their alarm and event counts that every offset computation in this class relies on.
		/// </summary>
		private readonly AlarmGroupTemplateInstanceMappingManager instanceMappingManager;
		#endregion

		#region constructors
		/// <summary>
		/// Creates a new instance of AlarmGroupSTCodeGenerator.
		/// </summary>		
		/// <param name="alarmGroupObject">
		/// The alarm group object for which the AlarmGroupSTCodeGenerator is used.
		/// </param>
		internal AlarmGroupSTCodeGenerator(AbstractAlarmGroupObject alarmGroupObject) : base(alarmGroupObject)
		{
			// Filled by the mapping manager's constructor and used only to build the enum
			// generator, so the alarm ID enum also contains members for template instance alarms.
			List<AlarmGroupTemplateInstance> templateInstances;
			this.instanceMappingManager = new AlarmGroupTemplateInstanceMappingManager(AlarmConfigurationObject, this._alarmGroupObject, this.ApplicationGuid, out templateInstances);

			// This first context carries no enum generator, because the enum generator is built
			// from it; the second context below is created only after the enum exists.
			AlarmGroupHelperFBsContextSimple helperFBsContext = new AlarmGroupHelperFBsContextSimple(
				alarmGroupObject, 
				this._onlineChangeLicensing);

			this._alarmEnumGenerator = new AlarmEnumGenerator(helperFBsContext, templateInstances);

			// All helper generators get the context that includes the enum generator, so they can
			// reference the same alarm ID enum members as this class.
			AlarmGroupHelperFBsContext helperFBsContextWithEnum = new AlarmGroupHelperFBsContext(
				alarmGroupObject, 
				this._alarmEnumGenerator,
				this._onlineChangeLicensing);

			this._deactivatorGenerator = new DeactivatorGeneratorBase(helperFBsContextWithEnum);
			this._changeEvaluatorGenerator = new ChangeEvaluatorGenerator(helperFBsContextWithEnum);
			this._expressionEvaluatorGenerator = new ExpressionEvaluatorGenerator(helperFBsContextWithEnum);
			this._valueProviderGenerator = new ValueProviderGenerator(helperFBsContextWithEnum);
		}
		#endregion

		#region implementation of abstract members
		/// <summary>
		/// Gets the count of alarms and events of all template instances.
		/// </summary>
		protected override int TemplateInstancesAlarmsCount
		{
			get 
			{
				// Sum over all template instances of their alarms and events together; own alarms
				// of the group are not included.
				return this.instanceMappingManager.InstancesAllAlarmsEventCount; 				
			}
		}

		/// <summary>
		/// Gets the name of the function block of the alarm group
		/// </summary>
		protected override string AlarmGroupFbName
		{
			get
			{
				// Derived from the alarm group object's own name, so renaming the object changes
				// the generated function block name.
				return GetAlarmGroupFbName(_alarmGroupObject.MetaObject.Name);
			}
		}

		/// <summary>
		/// Gets the <see cref="IAlarmConfigurationObject3"/> which is the parent of this instance.
		/// </summary>
		protected override IAlarmConfigurationObject3 AlarmConfigurationObject
		{
			get
			{
				// The alarm configuration is the parent object of the alarm group in the project
				// tree.
				Guid parentGuid = this._alarmGroupObject.MetaObject.ParentObjectGuid;
				// Yields null when the parent cannot be read or is not an
				// IAlarmConfigurationObject3, because of the ?. and the as cast;
				// AlarmConfigurationMessageGuidPragma checks for that null.
				return APEnvironment.ObjectMgr.GetObjectToRead(this._alarmGroupObject.MetaObject.ProjectHandle, parentGuid)?.Object as IAlarmConfigurationObject3;
			}
		}

		#endregion
		#region Public methods
		/// <summary>
		/// Generates the name of the function block instance for an alarm group.
		/// </summary>
		/// <param name="stAlarmGroupName">The template name of the alarm group</param>		
		/// <returns>The name of the alarm group instance.</returns>
		internal static string GetAlarmGroupFbInstanceName(string stAlarmGroupName)
		{
			// For example "Motor" gives "gen_Inst_Motor_AlarmGroup".
			return string.Format("gen_Inst_{0}_AlarmGroup", stAlarmGroupName);
		}

		#endregion

		#region implementation of abstract members that are language model dependent
		/// <summary>
		/// Generates the additional methods of the alarm group function block.
		/// </summary>
		/// <param name="codeTables">A list of code tables for the
		/// <i>AlarmGroup</i> function block.</param>
		/// <param name="xmlwriter">The xml writer to write to.</param>
		protected override void GenerateAdditionalSpecificMethods(List<List<string>> codeTables, XmlTextWriter xmlwriter)
		{
			// Emission order of the extra method elements; FB_Exit is last and may produce no
			// element at all, depending on online change licensing.
			GenerateMethodGetAlarmGroupTemplateInfo(codeTables, xmlwriter);
			GenerateMethodInitializeAlarms(codeTables, xmlwriter);
			GenerateMethodRegisterTemplateInstances(codeTables, xmlwriter);
			GenerateMethodResetAlarms(codeTables, xmlwriter);
			GenerateMethodFbExit(codeTables, xmlwriter);
		}

		/// <summary>
		/// Gets the guid identifying the declaration and implementation method of 
		/// the alarm group type.
		/// </summary>
		protected override string FbInstanceGuid
		{
			get 
			{
				return this._alarmGroupObject.LanguageModelData.FbInstanceGuid.ToString();
			}
		}
		#endregion

		#region Methods and Properties related to code generation of .Reset, .InitializeAlarms a.o.
		private void GenerateMethodGetAlarmGroupTemplateInfo(
			List<List<string>> codeTables,
			XmlTextWriter xmlwriter)
		{
			// The method element is tied to the function block through pou-id and identified by a
			// name-based GUID that stays the same on every generation.
			xmlwriter.WriteStartElement("method");
			xmlwriter.WriteAttributeString("id", this.MethodGetAlarmGroupTemplateInfoGuid);
			xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
			xmlwriter.WriteAttributeString("name", METHOD_GET_ALARM_TEMPLATE_INFO);

			xmlwriter.WriteStartElement("interface");
			// WriteRaw inserts the declaration text unescaped into the interface element.
			xmlwriter.WriteRaw(this.MethodGetAlarmGroupTemplateInfoDeclaration);
			xmlwriter.WriteEndElement();  // end of the interface element
	
			// The implementation text and the shared codeTables list are handed to the utility
			// that writes the implementation part of the method element.
			Utils.AddMethodImplementation(
				this.MethodGetAlarmGroupTemplateInfoImplementation, xmlwriter, codeTables);

			xmlwriter.WriteEndElement();  // end of the method element
		}


		private void GenerateMethodInitializeAlarms(
			List<List<string>> codeTables,
			XmlTextWriter xmlwriter)
		{
			xmlwriter.WriteStartElement("method");
			xmlwriter.WriteAttributeString("id", this.MethodInitializeAlarmsGuid);
			xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
			xmlwriter.WriteAttributeString("name", "InitializeAlarms");

			xmlwriter.WriteStartElement("interface");
			xmlwriter.WriteRaw(this.MethodInitializeAlarmsDeclaration);
			xmlwriter.WriteEndElement();  // end of the interface element
			
			Utils.AddMethodImplementation(this.GetMethodInitializeAlarmsImplementation(), xmlwriter, codeTables);

			xmlwriter.WriteEndElement();  // end of the method element
		}

		private void GenerateMethodResetAlarms(
			List<List<string>> codeTables,
			XmlTextWriter xmlwriter)
		{
			xmlwriter.WriteStartElement("method");
			xmlwriter.WriteAttributeString("id", this.MethodResetGuid);
			xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
			xmlwriter.WriteAttributeString("name", "Reset");

			xmlwriter.WriteStartElement("interface");
			// Built inline with an empty VAR block and no precompile-check attribute, unlike the
			// other generated declarations.
			string stDeclaration = string.Format("{0}METHOD {1} : INT\r\nVAR\r\nEND_VAR\r\n", CommonPOUDeclPragmas, "Reset");
			xmlwriter.WriteRaw(stDeclaration);
			xmlwriter.WriteEndElement();  // end of the interface element
			// The body only clears the bInitialized flag declared in FbDeclaration; it assigns no
			// return value.
			string stImplementation = "bInitialized := FALSE;";
			Utils.AddMethodImplementation(stImplementation, xmlwriter, codeTables);

			xmlwriter.WriteEndElement();  // end of the method element
		}

		private void GenerateMethodRegisterTemplateInstances(
			List<List<string>> codeTables,
			XmlTextWriter xmlwriter)
		{
			xmlwriter.WriteStartElement("method");
			xmlwriter.WriteAttributeString("id", this.MethodRegisterTemplateInstancesGuid);
			xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
			xmlwriter.WriteAttributeString("name", "RegisterTemplateInstances");

			xmlwriter.WriteStartElement("interface");
			xmlwriter.WriteRaw(this.MethodRegisterTemplateInstancesDeclaration);
			xmlwriter.WriteEndElement();  // end of the interface element

			Utils.AddMethodImplementation(this.MethodRegisterTemplateInstancesImplementation(), xmlwriter, codeTables);

			xmlwriter.WriteEndElement();  // end of the method element
		}

		private void GenerateMethodFbExit(
			List<List<string>> codeTables,
			XmlTextWriter xmlwriter)
		{
			// With online change unsupported, no FB_Exit element is written; instead any language
			// model stored under the FB_Exit GUID is removed from the project.
			bool bIsOnlineChangeSupported = this._onlineChangeLicensing.OnlineChangeSupported; 
			if (!bIsOnlineChangeSupported)
			{
				APEnvironment.LanguageModelMgr.RemoveLanguageModelOfObject(
					this._alarmGroupObject.MetaObject.ProjectHandle,
					new Guid(this.MethodFbExitGuid));
			}
			else
			{
				xmlwriter.WriteStartElement("method");
				xmlwriter.WriteAttributeString("id", this.MethodFbExitGuid);
				xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
				xmlwriter.WriteAttributeString("name", "FB_Exit");

				xmlwriter.WriteStartElement("interface");
				xmlwriter.WriteRaw(this.MethodFbExitDeclaration);
				xmlwriter.WriteEndElement();  // end of the interface element

				Utils.AddMethodImplementation(this.MethodFbExitImplementation, xmlwriter, codeTables);

				xmlwriter.WriteEndElement();  // end of the method element
			}
		}

		private string MethodGetAlarmGroupTemplateInfoGuid
		{
			get
			{
				// Each GUID property recomputes its value on every access; the result is
				// deterministic, so repeated calls return the same string.
				return this.CreateNameBasedMethodGuid(METHOD_GET_ALARM_TEMPLATE_INFO);
			}
		}

		private string MethodInitializeAlarmsGuid
		{
			get
			{
				return this.CreateNameBasedMethodGuid("InitializeAlarms");
			}
		}

		private string MethodRegisterTemplateInstancesGuid
		{
			get
			{
				return this.CreateNameBasedMethodGuid("RegisterTemplateInstances");
			}
		}

		private string MethodResetGuid
		{
			get
			{
				return this.CreateNameBasedMethodGuid("Reset");
			}
		}

		private string MethodFbExitGuid
		{
			get
			{
				return this.CreateNameBasedMethodGuid("FB_Exit");
			}
		}

		/// <summary>
		/// The GUID depends on the plugin GUID, the alarm group object's GUID and the method name,
		/// so it differs per group and per method but is stable across generations.
		/// </summary>
		private string CreateNameBasedMethodGuid(
			string stMethodName)
		{
			// A version 5 (SHA-1) name-based UUID always gives the same GUID for the same
			// namespace and name inputs.
			const GuidHelper.UUIDVersion UUID_VERSION = GuidHelper.UUIDVersion.Version5SHA1;

			Guid methodGuid = GuidHelper.CreateNameBasedGuid(
				AlarmConfigurationSTCodeGenerator.PLUGIN_GUID,
				this._alarmGroupObject.MetaObject.ObjectGuid,
				stMethodName,
				UUID_VERSION);

			return methodGuid.ToString();
		}

		private string MethodGetAlarmGroupTemplateInfoDeclaration
		{
			get
			{
				// The method returns the template FB as this interface and reports, through
				// uiOffset, where that template's alarms start.
				const string DEF = "AlarmManager.IAlarmGroup2";

				string stAttributes = string.Format("{{attribute '{0}'}}", _3S.ElreVia.Core.LanguageModel.CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				string stDeclaration = string.Format("{0}{1}METHOD {2} : {3}\r\nVAR_IN_OUT\r\n\tuiID\t: AlarmManager.ALARM_ID;\r\nEND_VAR\r\nVAR_OUTPUT\r\n\tuiOffset\t: UINT;\r\nEND_VAR\r\n",
					CommonPOUDeclPragmas, 
					stAttributes,
					METHOD_GET_ALARM_TEMPLATE_INFO, 
					DEF);

				return stDeclaration;
			}
		}

		private string MethodGetAlarmGroupTemplateInfoImplementation
		{
			get
			{
				// Without template instance alarms the method body stays empty;
				// AddAlarmTemplateForwardingCall uses the same condition, so no generated code
				// then calls this method.
				if (this.instanceMappingManager.InstancesAllAlarmsEventCount <= 0)
				{
					return string.Empty;
				}

				StringBuilder sb = new StringBuilder();
				sb.AppendLine(this._alarmGroupObject.MessageGuidPragma);
				sb.AppendLine("CASE uiID OF");
				
				string stEnumName = this._alarmEnumGenerator.EnumName;
				
				AlarmEnumGenerator helperCast = this._alarmEnumGenerator as AlarmEnumGenerator;
				// AlarmsFast counts the own alarms and events together. Example: 3 own alarms,
				// template A with 2 alarms and template B with 4 gives uiOffset 3 for both of A's
				// IDs and 5 for all of B's.
				int iOffset = this._alarmGroupObject.AlarmsFast.Count();	// count of own alarms, template instance alarms are stored behind those alarms

				foreach (AlarmGroupTemplateInstance inst in this.instanceMappingManager.TemplateInstances)
				{
					foreach (IAlarm al in inst.Alarms)
					{
						string stEnumValue = helperCast.GetAlarmTemplateInstanceEnumName(inst, al);
						string stOffsetAssignment = string.Format("uiOffset := {0};", iOffset);
						// Each CASE branch maps one template alarm enum member to the template FB
						// instance and the shared offset of that instance; every alarm of one
						// instance gets the same offset.
						sb.AppendLine(string.Format("{0}.{1} : {2} := {3};\n {4}", stEnumName, stEnumValue, METHOD_GET_ALARM_TEMPLATE_INFO, inst.TemplateFBInstanceName, stOffsetAssignment));
					}

					// The offset advances only after all branches of the instance are written, by
					// its AlarmsCount.
					iOffset += inst.AlarmsCount;
				}

				sb.AppendLine("END_CASE;");

				return sb.ToString();
			}
		}
		
		private string MethodInitializeAlarmsDeclaration
		{
			get
			{
				string stAttributes = string.Format("{{attribute '{0}'}}", _3S.ElreVia.Core.LanguageModel.CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				string stDeclaration = string.Format("{0}{1}METHOD {2} : INT\r\nVAR\r\nEND_VAR\r\n",
					CommonPOUDeclPragmas,
					stAttributes,
					"InitializeAlarms");

				return stDeclaration;
			}
		}

		private string GetMethodInitializeAlarmsImplementation()
		{
			int iAlarmCount = 0;
			string stArrayMemberAssignments = string.Empty;

			// A null alarm array counts as zero own alarms and leaves the array member assignments
			// empty.
			IAlarm[] aAlarms = this._alarmGroupObject.Alarms;
			if (aAlarms != null)
			{
				iAlarmCount = aAlarms.Length;
				this.GenerateGetAlarmsAssignments(out stArrayMemberAssignments, this._alarmGroupObject.Alarms);
			}

			string stAssignmentAlarmsArrayAllAlarms = string.Empty;
			// Template alarms and events are added here, so a group without own alarms but with
			// templates still gets m_papAlarms set.
			iAlarmCount += this.TemplateInstancesAlarmsCount;
			if (iAlarmCount > 0)
			{
				// gen_ArrAllAlarmsAndEvents is declared in FbDeclaration under a condition that is
				// true whenever this count is positive.
				stAssignmentAlarmsArrayAllAlarms = "m_papAlarms := ADR(gen_ArrAllAlarmsAndEvents);";
			}

			string stAlarmInstanceInitialization = this.GenerateAlarmInstancesInitialization();
			string stAlarmGroupTemplateAssignments = this.GetAlarmTemplateInstanceAssignments();

			StringBuilder sb = new StringBuilder();
			// The placeholders are ordered {5} before {4}, so the template REF= bindings are
			// emitted before the FillAlarms calls. Then m_iCountAlarms is assigned, and the call
			// to RegisterTemplateInstances comes last.
			sb.Append(string.Format(
				"{0}\r\n\t{1}\r\n\t{2}\r\n\t{5}\r\n\t{4}\r\n\tm_iCountAlarms := {3};\r\n\t{6}();",
				this._alarmGroupObject.MessageGuidPragma,
				stArrayMemberAssignments,
				stAssignmentAlarmsArrayAllAlarms,
				iAlarmCount,
				stAlarmInstanceInitialization,
				stAlarmGroupTemplateAssignments,
				"RegisterTemplateInstances"));
			return sb.ToString();
		}

		private string MethodRegisterTemplateInstancesDeclaration
		{
			get
			{
				string stAttributes = string.Format("{{attribute '{0}'}}", _3S.ElreVia.Core.LanguageModel.CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				// Unlike the other declarations, this one has no VAR block.
				string stDeclaration = string.Format("{0}{1}METHOD {2} : INT",
					CommonPOUDeclPragmas,
					stAttributes,
					"RegisterTemplateInstances");

				return stDeclaration;
			}
		}

		private string MethodRegisterTemplateInstancesImplementation()
		{
			const string GLOBAL = "AlarmManager.";
			const string GLOBAL_STRUCTURED_INSTANCE = "g_AlarmHandler_Inst";

			StringBuilder sb = new StringBuilder();

			// own alarms count
			int iIndexAlarmArr = this._alarmGroupObject.AlarmsFast.Count(al => al.ObservationType.Type != ObservationType.Event);
			int iIndexEventArr = this._alarmGroupObject.AlarmsFast.Count(al => al.ObservationType.Type == ObservationType.Event);

			foreach (AlarmGroupTemplateInstance inst in this.instanceMappingManager.TemplateInstances)
			{
				int iOwnAlarmsCount;
				int iOwnEventsCount;
				// The mapping gives the number of alarms and of events that this template instance
				// occupies in the two arrays.
				this.instanceMappingManager.GetTemplateInstanceMapping(inst.TemplateFBInstanceName, out iOwnAlarmsCount, out iOwnEventsCount);
				string stArguments = this.BuildRegisterTemplateInstancesArguments(inst, iIndexAlarmArr, iOwnAlarmsCount, iIndexEventArr, iOwnEventsCount);
				string stMethodName = METHOD_REGISTER_TEMPLATE_INSTANCE;

				// Produces one registration call per instance on the global handler instance, all
				// appended without line breaks.
				sb.Append(string.Format(
					"{0}{1}.{2}({3});",
					GLOBAL,
					GLOBAL_STRUCTURED_INSTANCE,
					stMethodName,
					stArguments));
				
				// Advanced exactly as in GenerateAlarmInstancesInitialization, so the indices
				// registered here match the slots FillAlarms fills.
				iIndexAlarmArr += iOwnAlarmsCount;
				iIndexEventArr += iOwnEventsCount;
			}

			return sb.ToString();
		}

		private string BuildRegisterTemplateInstancesArguments(
			AlarmGroupTemplateInstance inst, 
			int iStartIndexAllAlarms, int iLengthAllAlarms, 
			int iStartIndexAllEvents, int iLengthAllEventsTemplate)
		{
			// Argument order: the address of the alarm variable instance, the group's internal ID,
			// alarm start and length, the address of the template type name literal, then event
			// start and length.
			string alarmName = inst.AlarmInstance.VariableInstance;	// instance Name of alarm CLASS
			int alarmGroupID = inst.AlarmGroupInstance.InternalID;		// [InternalID]
			string templateFBTypeName =  inst.AlarmGroupTemplateObject.MetaObject.Name;	// templateName
			
			// Example: variable "fbMotor", group ID 7, alarms from 2 with length 3, template
			// "Tpl", events from 1 with length 0 gives "ADR(fbMotor), 7, 2, 3, adr('Tpl'), 1, 0".
			return string.Format(
				"ADR({0}), {1}, {2}, {3}, adr('{4}'), {5}, {6}",
				alarmName,
				alarmGroupID,
				iStartIndexAllAlarms,
				iLengthAllAlarms,
				templateFBTypeName,
				iStartIndexAllEvents,
				iLengthAllEventsTemplate);
		}


		private string MethodGetAlarmsGuid()
		{
			// Unlike the other methods, GetAlarms takes its GUID from the stored language model
			// data rather than from a name-based GUID.
			return this._alarmGroupObject.LanguageModelData.MethodGetAlarmsGuid.ToString();
		}

		private string MethodFbExitDeclaration
		{
			get
			{
				string stAttributes = string.Format("{{attribute '{0}'}}", _3S.ElreVia.Core.LanguageModel.CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				string stVarInput = "VAR_INPUT\r\n\tbInCopyCode: BOOL;\r\nEND_VAR";
				
				string stDeclaration = string.Format("{0}{1}METHOD {2} : BOOL \r\n{3}",
					this._alarmGroupObject.MessageGuidPragma,
					stAttributes,
					"FB_Exit",
					stVarInput);
				return stDeclaration;
			}
		}

		private string MethodFbExitImplementation
		{
			get
			{
				string stAttributes = string.Format("{{attribute '{0}'}}", CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				StringBuilder sb = new StringBuilder();
				sb.Append(this._alarmGroupObject.MessageGuidPragma);
				sb.Append(stAttributes);

				// Only when bInCopyCode is TRUE does the generated code hand the FB instance to
				// StoreAlarms of g_ActiveAlarmsStorage in the online change globals library.
				sb.AppendLine("IF bInCopyCode THEN");
				sb.AppendLine(
					string.Format(
						"{0}.{1}.{2}(THIS^);", 
						this._libraryIdentifiers.AlarmOnlineChangeGlobals, 
						"g_ActiveAlarmsStorage", 
						"StoreAlarms"));
				sb.AppendLine("END_IF");
				
				return sb.ToString();
			}
		}
		#endregion

		#region Implementation of member generation
		protected override string MethodAdditionalVariablesDeclarations
		{
			get 
			{
				// These names match the variables that the forwarding code from
				// AddAlarmTemplateForwardingCall assigns: itfTemplateFB, uiInstanceOffset and
				// stTemp.
				const string STRING_ADDITIONAL_VARS_DECL =
					"stTemp: STRING;\r\n" +
					"\titfTemplateFB : AlarmManager.IAlarmGroup2;\r\n" +
					"\tuiInstanceOffset: uint;";

				return STRING_ADDITIONAL_VARS_DECL;
			}
		}

		#region Implementation of member generation that are language model dependent

		/// <summary>
		/// Gets the implementation for the GetStringID method.
		/// </summary>
		protected override string MethodGetStringIDImplementation
		{
			get 
			{
				StringBuilder sb0 = new StringBuilder();
				sb0.AppendLine(this._alarmGroupObject.MessageGuidPragma);
				sb0.AppendLine("CASE uiID OF");
				// Each own alarm becomes one CASE branch on its enum member that returns the
				// alarm's ID as a string literal.
				IAlarm[] alarms = this._alarmGroupObject.Alarms;
				string stEnumName = this._alarmEnumGenerator.EnumName;
				if (alarms != null)
				{
					for (int alarm = 0; alarm < alarms.Length; ++alarm)
					{
						sb0.AppendLine(Utils.GetErrorPositionPragma(alarms[alarm], AlarmProperty.ID));
						sb0.AppendLine(string.Format("{0}.{1} : {2} := '{3}'; ", stEnumName, this._alarmEnumGenerator.GetEnumMemberName(alarms[alarm].ID), METHOD_GET_STRING_ID, alarms[alarm].ID));
					}
				}

				// Adds the ELSE branch that forwards unmatched IDs to template instances, only
				// when template alarms exist.
				this.AddAlarmTemplateForwardingCall(sb0, METHOD_GET_STRING_ID);
				sb0.AppendLine("END_CASE;");
				return sb0.ToString();
			}
		}

		private void AddAlarmTemplateForwardingCall(StringBuilder sb, string stMethodName, string stAdditionalCallParameters = "")
		{
			// Without template instance alarms no ELSE branch is written, so an unmatched uiID
			// leaves the CASE without assigning a result.
			if (this.instanceMappingManager.InstancesAllAlarmsEventCount > 0)
			{
				string stArgs = "";
				// Extra parameters are appended after the offset-adjusted ID, for example
				// "iWhichMessage" gives a call of the form stMethodName(uiID - uiInstanceOffset,
				// iWhichMessage).
				if(!string.IsNullOrWhiteSpace(stAdditionalCallParameters))
				{
					stArgs = ", " + stAdditionalCallParameters;
				}

				sb.AppendLine("ELSE");
				// Example: uiID 12 with uiInstanceOffset 10 forwards ID 2 to the template FB; the
				// result passes through the STRING variable stTemp before being assigned to the
				// method's return value.
				string stImplementation = 
					"itfTemplateFB := " + METHOD_GET_ALARM_TEMPLATE_INFO + "(uiID, uiOffset => uiInstanceOffset);\r\n" +
					"stTemp := itfTemplateFB." + stMethodName + "(uiID - uiInstanceOffset" + stArgs + ");\r\n" +
					stMethodName + " := stTemp;";
				sb.AppendLine(stImplementation);
			}
		}

		/// <summary>
		/// Gets the implementation for the GetTextID method.
		/// </summary>
		protected override string MethodGetTextIDImplementation
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine(this._alarmGroupObject.MessageGuidPragma);
				sb.AppendLine("CASE uiID OF");
				IAlarm[] alarms = this._alarmGroupObject.Alarms;
				if (alarms != null)
				{
					// get enum name
					string stEnumName = this._alarmEnumGenerator.EnumName;
					for (int iAlarmIndex = 0; iAlarmIndex < alarms.Length; ++iAlarmIndex)
					{
						// Only IAlarm3 alarms with more than one message get a branch; message 1
						// is never handled here.
						IAlarm3 alarm3 = alarms[iAlarmIndex] as IAlarm3;
						if (alarm3 != null
							&& alarm3.CountMessages > 1)
						{
							StringBuilder sbWhichMessage = new StringBuilder();
							// Messages 2 through CountMessages are checked and empty IDs skipped.
							// For example, with CountMessages 3, message 2 "X" and an empty
							// message 3, only "2 : GetTextID := 'X';" is produced.
							for (int otherMessageIndex = 2; otherMessageIndex <= alarm3.CountMessages; otherMessageIndex++)
							{
								string stTextID = alarm3.GetMessageID(otherMessageIndex);
								if (!string.IsNullOrEmpty(stTextID))
								{
									sbWhichMessage.AppendFormat("{0} : GetTextID := '{1}';", otherMessageIndex, stTextID);
								}
							}

							string stGetTextIdImplementation = sbWhichMessage.ToString();
							// If every additional message ID is empty, no branch is written for
							// this alarm at all.
							if (!string.IsNullOrEmpty(stGetTextIdImplementation))
							{
								sb.AppendFormat(
									"{0}.{1}:\r\n" +
									"\t\t                                CASE iWhichMessage OF\r\n" +
									"\t\t\t                                {2}\r\n" +
									"\t\t                                END_CASE;",
									stEnumName,
									this._alarmEnumGenerator.GetEnumMemberName(alarms[iAlarmIndex].ID),
									stGetTextIdImplementation);
							}
						}
					}

					// This call sits inside the null check, so a group whose Alarms is null gets
					// no forwarding ELSE branch even with template alarms.
					this.AddAlarmTemplateForwardingCall(sb, METHOD_GET_TEXT_ID, "iWhichMessage");
				}

				sb.AppendLine("END_CASE;");

				return sb.ToString();
			}
		}

		/// <summary>
		/// Gets the implementation for the RaiseEvent2 method.
		/// </summary>
		protected override string MethodRaiseEvent2Implementation()
		{
			IAlarm[] aAlarms = this._alarmGroupObject.Alarms;
			// A null alarm array yields an empty RaiseEvent2 body, regardless of template
			// instances.
			if (aAlarms == null)
			{
				return string.Empty;
			}

			StringBuilder result = new StringBuilder();
			// The initialization call comes first so the alarm arrays are set up before any
			// pointer into them is taken.
			result.AppendLine(this.CreateCallToInitializeAlarms());

			// generate assignment of pointers based on event alarm id
			// i.e. assign pointer to index of corresponding alarm instance in 
			// gen_ArrAllEvents
			int iIndexArrAllEvents = -1;
			string stEnumName = this._alarmEnumGenerator.EnumName;
			// will first be set to true, if there is an event alarm in this.AlarmGroupObject
			bool bAlarmIdCaseGenerated = false;		
			int iAlarmCountThisAlarmGroup = aAlarms.Length;
			// will first be set to false, if there is an event in this alarm group
			bool bGenerateCaseAlarmId = true;
			for (int iAlarm = 0; iAlarm < iAlarmCountThisAlarmGroup; ++iAlarm)
			{
				IObservationType ot = aAlarms[iAlarm].ObservationType;
				// Alarms with no observation type or a non-Event type are skipped and do not
				// consume an index in gen_ArrAllEvents.
				if (ot == null ||
					ObservationType.Event != ot.Type)
				{
					continue;
				}

				if (bGenerateCaseAlarmId)
				{
					bAlarmIdCaseGenerated = true;
					result.AppendLine("CASE event.uiAlarmID OF");
					bGenerateCaseAlarmId = false;
				}

				++iIndexArrAllEvents;
				result.AppendLine(Utils.GetErrorPositionPragma(aAlarms[iAlarm], AlarmProperty.ID));
				result.AppendLine(string.Format("{0}.{1} : ", stEnumName, this._alarmEnumGenerator.GetEnumMemberName(aAlarms[iAlarm].ID)));
				result.AppendLine(string.Format("\tpAlarm := ADR(gen_ArrAllEvents[{0}]);", iIndexArrAllEvents));
			}

			// Template event branches continue numbering after the last own event index; the ref
			// flag lets the template step open the CASE when no own event did.
			this.GenerateTemplateEventAlarmsAssignments(result, iIndexArrAllEvents, stEnumName, ref bAlarmIdCaseGenerated);
			if (bAlarmIdCaseGenerated)
			{
				result.AppendLine("END_CASE;");
			}

			result.AppendLine("itfAlarm := pAlarm^;");

			// If the alarm supports the sixth alarm interface and belongs to a template, the
			// template's value provider is used; otherwise the group's own provider is used.
			string stAssignAlarmGroupTemplate = string.Format(
				"\r\nIF __QUERYINTERFACE(itfAlarm, itfAlarm6) THEN\r\n" +
				"\titfAlarmGroupTemplate := itfAlarm6.AlarmGroupTemplate;\r\n" +
				"END_IF\r\n" +
				"IF itfAlarmGroupTemplate <> {0}AlarmConstants.NULL THEN\r\n" +
				"\tvalueProvider := itfAlarmGroupTemplate.GetValueProvider();\r\n" +
				"ELSE\r\n" +
				"\tvalueProvider := GetValueProvider();\r\n" +
				"END_IF", "AlarmManager.");
			result.AppendLine(stAssignAlarmGroupTemplate);

			// Conditional compilation picks AlarmManager.RaiseOrUpdateEvent when that POU exists
			// and the inline fallback otherwise.
			result.AppendLine("{IF defined(pou:AlarmManager.RaiseOrUpdateEvent)}");
			// The count passed on covers own alarms and events plus all template alarms and
			// events, matching the size of genp_ArrActiveAlarms.
			int iCountAlarmsAndEvents = iAlarmCountThisAlarmGroup;
			iCountAlarmsAndEvents += this.TemplateInstancesAlarmsCount;
			result.AppendLine(
				string.Format(
					"RaiseEvent2 := AlarmManager.RaiseOrUpdateEvent(\r\n" +
					"                            pAlarm                  := pAlarm,\r\n" +
					"                            liPutIntoEventQueueAt   := event.liPutIntoEventQueueAt,\r\n" +
					"                            papActiveAlarms         := ADR(genp_ArrActiveAlarms),\r\n" +
					"                            iCountAlarmsAndEvents   := {0},\r\n" +
					"                            itfValueProvider        := valueProvider,\r\n" +
					"                            iCountActiveAlarms      := iCountActiveAlarms\r\n" +
					"                        );",
					iCountAlarmsAndEvents));
			result.AppendLine("{ELSE}");
			string stEventAssignmentsFallback = this.GetEventAssignmentsFallback();
			result.AppendLine(stEventAssignmentsFallback);
			result.AppendLine("{END_IF}");

			return result.ToString();
		}

		private string GetEventAssignmentsFallback()
		{
			const string STR_PTR_CHECK_INDENT = "\t";
			const string STR_DEACTIVE_CHECK_INDENT = "\t\t";
			// The fallback acts only for a non-null, non-deactivated alarm. It appends the alarm
			// to genp_ArrActiveAlarms, sets it active with a timestamp and latches both values
			// from the group's own value provider, replacing any template provider chosen earlier.
			string stEventAssignmentsFallback = string.Format(
				"IF NOT(pAlarm = {0}AlarmConstants.NULL) THEN\r\n" +
				STR_PTR_CHECK_INDENT + "IF NOT pAlarm^.IsDeactivated() THEN\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "genp_ArrActiveAlarms[iCountActiveAlarms] := pAlarm;\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "iCountActiveAlarms := iCountActiveAlarms + 1;\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "RaiseEvent2 := TRUE;\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "pAlarm^.SetState({0}AlarmState.Active, {0}AlarmStateTransition.Activate);\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "pAlarm^.SetTimestamp(event.liPutIntoEventQueueAt, {0}AlarmState.Active, {0}AlarmStateTransition.Activate);\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "valueProvider := GetValueProvider();\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "pAlarm^.RetrieveLatchVar1Value(valueProvider);\r\n" +
				STR_DEACTIVE_CHECK_INDENT + "pAlarm^.RetrieveLatchVar2Value(valueProvider);\r\n" +
				STR_PTR_CHECK_INDENT + "END_IF\r\n" +
				"END_IF",
				"AlarmManager.");
			return stEventAssignmentsFallback;
		}

		/// <summary>
		/// Gets the implementation for the IsDeactivated method.
		/// </summary>
		protected override string MethodIsDeactivatedImplementation
		{
			get
			{
				StringBuilder result = new StringBuilder();
				result.AppendLine(this._alarmGroupObject.MessageGuidPragma);
				string stDeactivation = this._alarmGroupObject.Deactivation;
				if (!string.IsNullOrWhiteSpace(stDeactivation))
				{
					result.AppendFormat(
						"{0} := {1}{2};", 
						METHOD_IS_DEACTIVATED, 
						Utils.GetErrorPositionPragma(EditorPosition.AlarmGroupDeactivator), 
						stDeactivation);
				}
				
				return result.ToString();
			}
		}

		/// <summary>
		/// Generates the event alarm assignments of alarm group templates for case statement 
		/// <code>
		/// CASE event.uiAlarmID OF
		/// // ...
		/// END_CASE;
		/// </code>
		/// </summary>
		/// <param name="sb">The stringbuidler for case block assignments.</param>
		/// <param name="iIndexArrAllEvents">The last used index in gen_ArrAllEvents.</param>
		/// <param name="stEnumName">Name of Alarm ID enum generated by <see cref="AlarmEnumGenerator"/></param>
		/// <param name="bAlarmIdCaseGenerated">Whether the CASE statement has already been opened.</param>
		private void GenerateTemplateEventAlarmsAssignments(
			StringBuilder sb,
			int iIndexArrAllEvents,
			string stEnumName,
			ref bool bAlarmIdCaseGenerated)
		{
			// Pairs each template instance with its event alarms and drops instances that have
			// none. The query is lazy and is enumerated twice below, keeping TemplateInstances
			// order.
			var ownTemplateAlarms = this.instanceMappingManager.TemplateInstances.
				Select(i => new { Instance = i, Alarms = i.Alarms.Where(al => al.ObservationType.Type == ObservationType.Event) }).
				Where(e => e.Alarms.Any());

			if(ownTemplateAlarms.Any())
			{
				// Opens the CASE only if the own-event loop did not already do so; reporting this
				// through the ref flag makes the caller emit END_CASE.
				if(!bAlarmIdCaseGenerated)
				{
					bAlarmIdCaseGenerated = true;
					sb.AppendLine("CASE event.uiAlarmID OF");
				}
			}

			AlarmEnumGenerator helperCast = this._alarmEnumGenerator as AlarmEnumGenerator;
			foreach (var e in ownTemplateAlarms)
			{
				foreach (IAlarm al in e.Alarms)
				{
					// iIndexArrAllEvents is a by-value copy, so the increments here do not reach
					// the caller.
					iIndexArrAllEvents++;
					sb.AppendLine(string.Format("{0}.{1} : ", stEnumName, helperCast.GetAlarmTemplateInstanceEnumName(e.Instance, al)));
					sb.AppendLine(string.Format("\tpAlarm := ADR(gen_ArrAllEvents[{0}]);", iIndexArrAllEvents));
				}
			}
		}
		#endregion

		#region Generation of code based on <see cref="AlarmGroupTemplateInstanceMappingManager"/> .
		private string GenerateCodeAlarmTemplateInstanceDeclarations()
		{
			StringBuilder sbDeclarations = new StringBuilder();
			sbDeclarations.AppendLine("{implicit on}");
			// Only valid template instances are declared, each as an implicit member that is
			// excluded from copying and relinking during online change.
			foreach(AlarmGroupTemplateInstance inst in this.instanceMappingManager.TemplateInstances.Where(i => i.IsValid))
			{
				sbDeclarations.AppendLine(string.Format("{{attribute '{0}'}}", CompileAttributes.ATTRIBUTE_NO_COPY));
				sbDeclarations.AppendLine(string.Format("{{attribute '{0}'}}", CompileAttributes.ATTRIBUTE_NO_RELINK_CODE));
				sbDeclarations.AppendLine(string.Format("{0} : {1};", inst.TemplateFBInstanceName, inst.TemplateFBNameWithNamespace));   
			}
			sbDeclarations.AppendLine("{implicit off}");

			return sbDeclarations.ToString();
		}

		/// <summary>
		/// Gets the number of alarms that are not events.
		/// This include template alarms.
		/// </summary>
		protected override int AlarmCount
		{
			get
			{
				// The base count of own alarms plus the template instances' alarms; this feeds
				// gen_ArrAllAlarms, COUNT_ALARMS and GetAlarms.
				return base.AlarmCount + this.instanceMappingManager.InstancesAlarmsCount;
			}
		}

		/// <summary>
		/// Gets the number of alarms that are events.
		/// This include template alarms.
		/// </summary>
		protected override int EventCount
		{
			get
			{
				// The base count of own events plus the template instances' events; this sizes
				// gen_ArrAllEvents and COUNT_EVENTS.
				return base.EventCount + this.instanceMappingManager.InstancesEventCount;
			}
		}

		/// <summary>
		/// Gets the number of alarms and events. This include template alarms.
		/// </summary>
		protected override int AlarmAndEventCount
		{
			get
			{
				// The total of own and template alarms and events, which sizes
				// gen_ArrAllAlarmsAndEvents and genp_ArrActiveAlarms.
				return base.AlarmAndEventCount + this.instanceMappingManager.InstancesAllAlarmsEventCount;
			}
		}

		protected override string FbDeclaration
		{
			get
			{
				// count alarms of type Alarm and Event. This includes 
				// template alarms if there are templates
				int iCountAllAlarms = AlarmAndEventCount;

				// count only Alarms including alarms of template alarm instances
				int iCountAlarms = AlarmCount;

				// count only Events including alarms of template alarm instances
				int iCountEvents = EventCount;

				string stNoCopy = string.Format("{{attribute '{0}'}}",
					CompileAttributes.ATTRIBUTE_NO_COPY);
				string stNoRelinkCode = string.Format("{{attribute '{0}'}}",
					CompileAttributes.ATTRIBUTE_NO_RELINK_CODE);
				string stAttributeDataSourceIgnore = string.Empty;
				// The DataSourceIgnore attribute is only emitted for compilers at or above
				// GE_V35_1; otherwise the evaluator and observation type code gets an empty
				// attribute.
				if (CompilerVersions.GE_V35_1)
				{
					stAttributeDataSourceIgnore = "{attribute 'DataSourceIgnore'}";
				}

				string stPredefinedVar0;
				string stPredefinedVar1;
				string stPredefinedVar2;
				string stPredefinedVar3;
				GenerateEvaluatorsCode(
					stAttributeDataSourceIgnore,
					out stPredefinedVar0,
					out stPredefinedVar1,
					out stPredefinedVar2,
					out stPredefinedVar3);

				string stObservationTypesVariable = this.GetObservationType(
					stAttributeDataSourceIgnore);
				string stTextListNameAssignment = this.TextListNameAssignment; ;
				string stLatchVariables1 = string.Empty;
				
				// Math.Max keeps the upper bound non-negative. With 0 alarms the array is
				// ARRAY[0..0], still one element; with 5 alarms it is ARRAY[0..4].
				string stArrayAllAlarms = string.Format(
					"gen_ArrAllAlarms : ARRAY[0..{0}] OF {1}Alarm;",
					Math.Max(iCountAlarms - 1, 0),
					"AlarmManager.");
				string stArrayAllEvents = string.Format(
					"gen_ArrAllEvents : ARRAY[0..{0}] OF {1}Alarm;",
					Math.Max(iCountEvents - 1, 0),
					"AlarmManager.");

				// Declaration of gen_ArrAllAlarmsAndEvents
				// contains all instances of alarms (including alarm group template instance alarms)
				if ((0 < iCountAllAlarms) || this.instanceMappingManager.HasTemplateInstances)
				{
					stLatchVariables1 = string.Format(
						"{0}{1}\r\ngen_ArrAllAlarmsAndEvents : ARRAY[0..{2}] OF POINTER TO {3}Alarm;",
						stNoCopy,  // generate parameters to prevent copying of gen_ArrAllAlarmsAndEvents in Online Change
						stNoRelinkCode,
						Math.Max(iCountAllAlarms - 1, 0),
						"AlarmManager.");
				}

				string stExactSizeEnsurance = string.Empty;

				if (CompilerVersions.GE_V35_1)
				{
					stExactSizeEnsurance += string.Format("{0} : BYTE;", EXACT_SIZE_ENSURING_MEMBER) ;
				}

				string stImplementedInterface = "IAlarmGroup";

				string stPredefinedVar0b = string.Empty;
				string stPredefinedVar1b = string.Empty;
				string stReplace = string.Empty;

				// From GE_V35_8 on, the FB implements IAlarmGroup6 and gets latch variable code
				// and an implicit online-change-inhibiting instance; below GE_V35_17 that instance
				// is additionally hidden from data sources.
				if (CompilerVersions.GE_V35_8)
				{
					stImplementedInterface = "IAlarmGroup6";
					this.GenerateLatchVariablesCode(ref stPredefinedVar0b, ref stPredefinedVar1b);

					string stAttributeHideObject = string.Empty;
					if (!CompilerVersions.GE_V35_17)
					{
						stAttributeHideObject = string.Format("{{attribute '{0}'}}", "DataSourceHiddenItem");	
					}

					stReplace = string.Format(
						"\r\n                        {{implicit on}}" +
						"\r\n                        {0}" +
						"\r\n\t                    gen_Instance_InhibitOnlineChange : {1};" +
						"\r\n\t                    {{implicit off}}" +
						"\r\n                    ",
						stAttributeHideObject,
						this._inhibitOnlineChangeGenerator.InhibitOnlineChangeFbName);
				}

				string stTemplateInstancesDeclaration = this.GenerateCodeAlarmTemplateInstanceDeclarations();
				string stConstantsSection = GenerateConstantDeclarations();
				// The placeholder order differs from the argument order. {21} and {23} put the
				// no-copy and no-relink attributes before each of the three alarm arrays, {6}
				// sizes genp_ArrActiveAlarms, {15} adds gen_ArrAllAlarmsAndEvents, {19} the
				// template instances and {20} the constants.
				string stVariableDeclarations = string.Format(
					"\r\n" +
					"{{implicit on}}\r\n" +
					"{0}\r\n" +	// language model provider attribute
					"{1}FUNCTION_BLOCK {2} EXTENDS {3}AlarmGroup IMPLEMENTS {3}{18}\r\n" +
					"{{implicit off}}\r\n" +
					"VAR\r\n" +
					"\tbInitialized : BOOL := FALSE;\r\n" +
					"\t{21}\r\n" +
					"\t{23}\r\n" +
					"\t{4}\r\n" +	// stArrayAllAlarms
					"\t{21}\r\n" +
					"\t{23}\r\n" +
					"\t{5}\r\n" +	// stArrayAllEvents
					"\t{21}\r\n" +
					"\t{23}\r\n" +
					"\tgenp_ArrActiveAlarms : ARRAY[0..{6}] OF POINTER TO {3}Alarm;\r\n" +
					"\tiCountActiveAlarms : INT;\r\n" +
					"{7}{8}{9}{10}{11}{12}{13}{14}{15}{16}{17}{19}{22}\r\n" +
					"END_VAR\r\n" +
					"VAR CONSTANT\r\n" +
					"\t{20}\r\n" +
					"END_VAR\r\n",
					this.CompatibilityAttributeDataserverLanguageModelProvider,
					this.CommonPOUDeclPragmas,
					this.AlarmGroupFbName,
					"AlarmManager.",
					stArrayAllAlarms,
					stArrayAllEvents,
					Math.Max(iCountAllAlarms - 1, 0), // for alarm group active alarms
					stPredefinedVar0b,
					stPredefinedVar1b,
					stPredefinedVar0,
					stObservationTypesVariable,
					stPredefinedVar2,
					stPredefinedVar1,
					stPredefinedVar3,
					stTextListNameAssignment,
					stLatchVariables1,
					stReplace,
					stExactSizeEnsurance,
					stImplementedInterface,
					stTemplateInstancesDeclaration,
					stConstantsSection,
					stNoCopy,
					this.DummyChecksumVariable,
					stNoRelinkCode);
				return stVariableDeclarations;
			}
		}

		/// <summary>
		/// Gets the alarm group template instance settings (variable instances)
		/// </summary>
		/// <returns>The generated assignments.</returns>
		private string GetAlarmTemplateInstanceAssignments()
		{
			StringBuilder sb = new StringBuilder();
			foreach (AlarmGroupTemplateInstance inst in this.instanceMappingManager.TemplateInstances)
			{
				sb.AppendLine(string.Format("{{IF defined(variable:{0})}}", inst.AlarmInstance.VariableInstance));
				// Uses the parent alarm configuration's message GUID rather than the group's; it
				// is empty when the configuration cannot be read.
				sb.Append(string.Format("{0}", this.AlarmConfigurationMessageGuidPragma()));
				// Binds the template FB's alarm-definition member by reference to the variable.
				// For example, member "Def" and variable "fbMotor" give "inst.Def REF= fbMotor;"
				// and "inst.DefPath := 'fbMotor';".
				sb.AppendLine(string.Format("{0}.{1} REF= {2};", inst.TemplateFBInstanceName, inst.AlarmGroupTemplateObject.InstanceForAlarmDefinition, inst.AlarmInstance.VariableInstance));
				sb.AppendLine(string.Format("{0}.{1} := '{2}';", inst.TemplateFBInstanceName, inst.AlarmGroupTemplateObject.InstanceForAlarmDefinition + "Path", inst.AlarmInstance.VariableInstance));
				sb.AppendLine("{ELSE}");
				string sReplace = string.Format(Strings.AlarmTemplateInstance_VariableNotDefined, inst.AlarmInstance.VariableInstance);
				sb.AppendLine(string.Format("{{error '{0}' show_compile}}", sReplace));
				sb.AppendLine("{END_IF}");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Generates the VAR_CONSTANT block.
		/// </summary>
		/// <returns>Generated code as string</returns>
		private string GenerateConstantDeclarations()
		{
			StringBuilder sb = new StringBuilder();
			// Both constants come from the overridden counts, so they include template instance
			// alarms and events.
			sb.AppendLine(string.Format("{0} : DINT := {1};", "COUNT_ALARMS", this.AlarmCount));
			sb.AppendLine(string.Format("{0} : DINT := {1};", "COUNT_EVENTS", this.EventCount));
			return sb.ToString();
		}
		#endregion

		#region implementation for generation of error reporting methods
		protected override void GenerateMethodGetAlarms(List<List<string>> codeTables, XmlTextWriter xmlwriter)
		{
			xmlwriter.WriteStartElement("method");
			xmlwriter.WriteAttributeString("id", this.MethodGetAlarmsGuid());
			xmlwriter.WriteAttributeString("pou-id", this.FbInstanceGuid);
			xmlwriter.WriteAttributeString("name", METHOD_GET_ALARMS);

			xmlwriter.WriteStartElement("interface");
			xmlwriter.WriteRaw(this.MethodGetAlarmsDeclaration);
			xmlwriter.WriteEndElement();  // end of the interface element
	
			Utils.AddMethodImplementation(this.MethodGetAlarmsImplementation(), xmlwriter, codeTables);

			xmlwriter.WriteEndElement();  // end of the method element
		}

		private string MethodGetAlarmsDeclaration
		{
			get
			{
				string stAttributes = string.Empty;
				// The precompile-check attribute is added only from GE_V35_9 on.
				if (CompilerVersions.GE_V35_9)
				{
					stAttributes = string.Format("{{attribute '{0}'}}", CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS);
				}

				string stDeclaration = string.Format("{0}{1}METHOD GetAlarms : POINTER TO ARRAY [0..0] OF {2}Alarm\r\nVAR_OUTPUT\r\n\tiAlarmCount\t: INT;\r\nEND_VAR\r\n",
					CommonPOUDeclPragmas,
					stAttributes,
					"AlarmManager.");
				return stDeclaration;
			}
		}

		private string MethodGetAlarmsImplementation()
		{
			StringBuilder result = new StringBuilder();
			result.AppendLine(this.CreateCallToInitializeAlarms());
			// With no alarms the body contains only the initialization call, so neither the return
			// value nor iAlarmCount is assigned.
			if (AlarmCount > 0)
			{
				// The declared return type is a pointer to a one-element array; iAlarmCount tells
				// callers how many entries of gen_ArrAllAlarms are valid.
				result.Append(string.Format("{0}GetAlarms := ADR(gen_ArrAllAlarms);\r\niAlarmCount := {1};", this._alarmGroupObject.MessageGuidPragma, AlarmCount));
			}

			return result.ToString();
		}

		/// <summary>
		/// Generates the code line to assign alarm instances of templates to the gen_ArrAllAlarmsAndEvents
		/// </summary>
		/// <returns>the code line to generate</returns>
		private string GenerateAlarmInstancesInitialization()
		{
			StringBuilder sb = new StringBuilder();
			// Own alarms and events each occupy the leading slots of their arrays, so template
			// instance blocks start right after them.
			int iAlarmsCount = this._alarmGroupObject.AlarmsFast.Count(al => al.ObservationType.Type != ObservationType.Event);
			int iEventsCount = this._alarmGroupObject.AlarmsFast.Count(al => al.ObservationType.Type == ObservationType.Event);

			// index of first alarms and first event after all own alarms of current alarm group		
			int iIndexArrayAllAlarms = iAlarmsCount;
			int iIndexArrAllEvents = iEventsCount;

			foreach(AlarmGroupTemplateInstance inst in this.instanceMappingManager.TemplateInstances)
			{
				// Each template FB fills its own slots starting at the current alarm and event
				// indices and receives the instance's UniqueId.
				string stArguments = this.BuildFillAlarmsArguments(iIndexArrayAllAlarms, iIndexArrAllEvents, inst.UniqueId);
				sb.Append(string.Format("{0}.{1}({2});", inst.TemplateFBInstanceName, METHOD_FILL_ALARMS, stArguments));

				// add count alarms of template instance inst
				int iInstCountAlarms; 
				int iInstCountEvents;
				this.instanceMappingManager.GetTemplateInstanceMapping(
					inst.TemplateFBInstanceName, 
					out iInstCountAlarms, 
					out iInstCountEvents);
				// Advanced by the same mapping counts as RegisterTemplateInstances, keeping both
				// generated methods in agreement on slot positions.
				iIndexArrayAllAlarms += iInstCountAlarms;
				iIndexArrAllEvents += iInstCountEvents;
			}

			return sb.ToString();
		}

		#endregion

		private string AlarmConfigurationMessageGuidPragma()
		{
			string stPragma = string.Empty;
			IAlarmConfigurationObject3 alarmConfiguration = this.AlarmConfigurationObject;
			if(alarmConfiguration != null)
			{
				Guid guid = alarmConfiguration.MetaObject.ObjectGuid;
				// Produces "{nobp}{messageguid '<guid>'}" followed by a newline, using the
				// configuration's object GUID.
				stPragma = string.Format("{{nobp}}{{messageguid '{0}'}}\n", guid);
			}

			return stPragma;
		}

		private string BuildFillAlarmsArguments(int iStartIndexAllAlarms, int iStartIndexAllEvents, int id)
		{
			// Argument order: the all-alarms, all-alarms-and-events and all-events array names,
			// then THIS^, the alarm start, the event start and the instance id, for example "...,
			// THIS^, 3, 1, 42".
			return string.Format("{0}, {1}, {2}, THIS^, {3}, {4}, {5}", AlarmGroupSTCodeGeneratorBase.ARRAY_ALL_ALARMS, AlarmGroupSTCodeGeneratorBase.ARRAY_ALL_ALARMS_AND_EVENTS, AlarmGroupSTCodeGeneratorBase.ARRAY_ALL_EVENTS, iStartIndexAllAlarms, iStartIndexAllEvents, id);
		}
		#endregion
	}
}
