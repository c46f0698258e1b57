/*
 * Produces ST code, wrapped in a language-model XML document, for an alarm group that serves as a
 * template. The constructor derives a stable id for the FillAlarms method and builds the enum,
 * deactivator, change evaluator, expression evaluator and value provider generators; all except
 * the enum generator share one FB context. GetLanguageModel writes the root element with
 * application, object, PLC logic and library ids and inserts the output of GenerateLanguageModel.
 * The overrides make the GetAlarms, SetActiveAlarm, event and FB_Init/FB_Reinit parts empty and
 * add a FillAlarms method instead. That method receives the alarm arrays and start indices from
 * outside, so each alarm's slot is written as an offset from a start index. AlarmInfoHelper
 * carries one alarm's array name and index expression.
 */
namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
  using System;
  using System.Text;
  using System.Xml;
  using System.Collections.Generic;
  using System.IO;
  using _3S.ElreVia.Utilities;
  using _3S.ElreVia.Core;
  using _3S.ElreVia.Core.LanguageModel;
  using System.Linq;

  /// <summary>
  /// ST Code generation for AlarmGroup template methods
  /// </summary>
  class AlarmGroupTemplateSTCodeGenerator : AlarmGroupSTCodeGeneratorBase
  {
    /// <summary>
    /// 
    /// </summary>
    private const string FILL_ALARMS_PARENT_ALARM_GROUP = "pParentAlarmGroup";
    /// <summary>
    /// 
    /// </summary>
    internal const string FILL_ALARMS_COUNT_ALARMS = "uiCountAlarms";

    /// <summary>
    /// 
    /// </summary>
    private readonly string _methodFillAlarmsGuid;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="alarmGroupObject"></param>
    internal AlarmGroupTemplateSTCodeGenerator( AbstractAlarmGroupObject alarmGroupObject ) : base( alarmGroupObject )
    {
      // A name-based SHA-1 GUID from the plugin id, the group's object id and the method name, so
      // the same group gets the same method id every time.
      _methodFillAlarmsGuid = GuidHelper.CreateNameBasedGuid( AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _alarmGroupObject.MetaObject.ObjectGuid, METHOD_FILL_ALARMS, GuidHelper.UUIDVersion.Sha1 ).ToString();

      AlarmGroupHelperFBsContextSimple fbContextSimple = new AlarmGroupHelperFBsContextSimple( alarmGroupObject, _onlineChangeLicensing );

      // The enum generator must exist before the full FB context, which takes it as an argument.
      _alarmEnumGenerator = new AlarmEnumGeneratorTemplate( fbContextSimple );

      AlarmGroupHelperFBsContext fbContext = new AlarmGroupHelperFBsContext( alarmGroupObject, _alarmEnumGenerator, _onlineChangeLicensing );

      _deactivatorGenerator = new DeactivatorGeneratorTemplate( fbContext );
      _changeEvaluatorGenerator = new ChangeEvaluatorGeneratorAlarmTemplate( fbContext );
      _expressionEvaluatorGenerator = new ExpressionEvaluatorGeneratorAlarmTemplate( fbContext );
      _valueProviderGenerator = new ValueProviderAlarmTemplateGenerator( fbContext );
    }

    /// <summary>
    /// Generates the language models of an alarm group.
    /// </summary>
    /// <returns></returns>
    internal override string GetLanguageModel( List<List<String>> codeTables )
    {
      StringWriter stringwriter = null;
      // Both writers are declared outside the try so that the finally block can close them.
      XmlTextWriter xmlwriter = null;
      try
      {
        stringwriter = new StringWriter();
        xmlwriter = new XmlTextWriter( stringwriter );

        Guid appGuid;
        Guid plcLogicGuid;
        AlarmCommon.GetDeviceAndAppGuid( _alarmGroupObject.MetaObject.ProjectHandle, _alarmGroupObject.MetaObject.ObjectGuid, out appGuid, out plcLogicGuid );

        // write xml header
        xmlwriter.WriteStartElement( "language-model" );

        // application-id and plclogic-id are written only when a non-empty id was found.
        if ( appGuid != Guid.Empty )
        {
          xmlwriter.WriteAttributeString( "application-id", appGuid.ToString() );
        }

        //Object-Id needed for Generate-Operation; Sortings are based on object ids
        xmlwriter.WriteAttributeString( "object-id", _alarmGroupObject.MetaObject.ObjectGuid.ToString() );

        if ( plcLogicGuid != Guid.Empty )
        {
          xmlwriter.WriteAttributeString( "plclogic-id", plcLogicGuid.ToString() );
        }

        IProject project = APEnvironment.Engine.Projects.GetProjectByHandle( _alarmGroupObject.MetaObject.ProjectHandle );
        // library-id is added only when the group belongs to a library project.
        if ( project.Library )
        {
          xmlwriter.WriteAttributeString( "library-id", project.Id );
        }

        // Inserted unescaped, so the generated model must already be well-formed XML.
        xmlwriter.WriteRaw( GenerateLanguageModel( codeTables ) );

        // write end tag for language-model
        xmlwriter.WriteEndElement();
      }
      finally
      {
        if ( xmlwriter != null )
        {
          // StringWriter keeps its text after Close, so the ToString call after the finally block
          // still returns the document.
          xmlwriter.Close();
        }
        if ( stringwriter != null )
        {
          stringwriter.Close();
        }
      }

      // return generated xml string
      return stringwriter.ToString();
    }

    #region protected properties
    /// <summary>
    /// 
    /// </summary>
    protected override IAlarmConfigurationObject3 AlarmConfigurationObject
    {
      get
      {
        // The search runs in the primary project, not necessarily the project that holds the
        // group.
        int handlePrimProject = APEnvironment.Engine.Projects.PrimaryProject.Handle;
        Guid guidAppGuid = AlarmCommon.GetApplicationGuid( _alarmGroupObject.MetaObject.ProjectHandle, _alarmGroupObject.MetaObject.ObjectGuid );

        List<_3S.ElreVia.Core.Objects.IObject> alarmObjList = APEnvironment.ObjectMgr.GetAllObjectsOfApplication( handlePrimProject, typeof( IAlarmConfigurationObject ), guidAppGuid, false );
        // Zero or several configuration objects in the application both lead to null.
        if ( alarmObjList.Count == 1 )
        {
          return alarmObjList[0] as IAlarmConfigurationObject3;
        }

        return null;
      }
    }
    #endregion

    /// <summary>
    /// 
    /// </summary>
    /// <param name="codeTables"></param>
    /// <param name="xmlwriter"></param>
    protected override void GenerateAdditionalSpecificMethods( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      // FillAlarms is the only method this template generator adds.
      GenerateMethodFillAlarms( codeTables, xmlwriter );
    }

    /// <summary>
    /// 
    /// </summary>
    protected override string FbInstanceGuid
    {
      get
      {
        // With an application the FB id is the group's own object id; without one a name-based
        // GUID derived from "AlarmGroupFB" is used instead.
        if ( AlarmCommon.GetApplicationGuid( _alarmGroupObject.MetaObject.ProjectHandle, _alarmGroupObject.MetaObject.ObjectGuid ) != Guid.Empty )
        {
          return _alarmGroupObject.MetaObject.ObjectGuid.ToString();
        }

        return GuidHelper.CreateNameBasedGuid( AlarmConfigurationSTCodeGenerator.PLUGIN_GUID, _alarmGroupObject.MetaObject.ObjectGuid, "AlarmGroupFB", GuidHelper.UUIDVersion.Sha1 ).ToString();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="codeTables"></param>
    /// <param name="xmlwriter"></param>
    private void GenerateMethodFillAlarms( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      xmlwriter.WriteStartElement( "method" );
      xmlwriter.WriteAttributeString( "id", _methodFillAlarmsGuid );
      // pou-id ties the method to the FB, using the same id as FbInstanceGuid.
      xmlwriter.WriteAttributeString( "pou-id", FbInstanceGuid );
      xmlwriter.WriteAttributeString( "name", METHOD_FILL_ALARMS );

      // interface
      xmlwriter.WriteStartElement( "interface" );
      // The declaration text is written raw inside the interface element.
      xmlwriter.WriteRaw( MethodFillAlarmsDeclaration );
      xmlwriter.WriteEndElement();  // interface

      Utils.AddMethodImplementation( MethodFillAlarmsImplementation, xmlwriter, codeTables );
      xmlwriter.WriteEndElement();
    }

    /// <summary>
    /// 
    /// </summary>
    private string MethodFillAlarmsDeclaration
    {
      get
      {
        string stAttributeNoPreCompilerChecks = string.Format( "{{attribute '{0}'}}", CompileAttributes.ATTRIBUTE_NO_PRECOMPILE_CHECKS );

        // The three arrays are open ARRAY [*] parameters passed VAR_IN_OUT, so the caller supplies
        // storage of any length; the combined array holds pointers. {3} is the "AlarmManager."
        // type prefix, {5} and {6} are the two start-index inputs, and {7} is the local count
        // variable.
        return string.Format( "{0}{1}METHOD {2} : INT\r\n" +
"VAR_IN_OUT\r\n" +
"\tgen_ArrAllAlarms\t: ARRAY [*] OF {3}Alarm;\r\n" +
"\tgen_ArrAllAlarmsAndEvents\t: ARRAY [*] OF POINTER TO {3}Alarm;\r\n" +
"\tgen_ArrAllEvents\t: ARRAY [*] OF {3}Alarm;\r\n" +
"\t{4} : {3}AlarmGroup;\r\n" +
"END_VAR\r\n" +
"VAR_INPUT\t\r\n" +
"\t{5}\t\t: UINT;\r\n" +
"\t{6}\t\t: UINT;\r\n" +
"\tudiInstanceId : UDINT;\r\n" +
"END_VAR\r\n" +
"VAR\r\n" +
"\t{7}\t\t: UINT;\r\n" +
"END_VAR\r\n",
        CommonPOUDeclPragmas, stAttributeNoPreCompilerChecks, METHOD_FILL_ALARMS, "AlarmManager.", FILL_ALARMS_PARENT_ALARM_GROUP, START_IDX_ALL_ALARMS, START_IDX_ALL_EVENTS, FILL_ALARMS_COUNT_ALARMS );
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private string MethodFillAlarmsImplementation
    {
      get
      {
        // A group without alarms gets an empty FillAlarms body. The check uses AlarmsFast, while
        // generation below uses Alarms.
        if ( !_alarmGroupObject.AlarmsFast.Any() )
        {
          return string.Empty;
        }
        
        string stInstanceAssignments = GenerateInstanceAssignments();
        string stGetAlarmsAssignments;
        GenerateGetAlarmsAssignments( out stGetAlarmsAssignments, _alarmGroupObject.Alarms );

        // The instance-reference block is placed in front of the per-alarm statements in the
        // generated body.
        return stInstanceAssignments + stGetAlarmsAssignments;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private string GenerateInstanceAssignments()
    {
      StringBuilder stbImplementation = new StringBuilder();

      IAlarmGroupTemplateObject alarmGroupTemplateObject = _alarmGroupObject as IAlarmGroupTemplateObject;
      // For a group that is not a template object the block stays empty.
      if ( alarmGroupTemplateObject != null )
      {
        // Prefixes the text list name with the namespace when one is set, e.g. 'Lib' and 'TL' give
        // 'Lib.TL'.
        stbImplementation.AppendLine(string.Format("IF {0} <> '' THEN", "_stNamespace"));
        stbImplementation.AppendLine(string.Format("\tstTextList := {0}CONCAT({0}CONCAT({1}, '.'), stTextList);", "AlarmManager.", "_stNamespace"));
        stbImplementation.AppendLine("END_IF");
        // calculate count of alarms
        stbImplementation.AppendLine(string.Format("{0} := {1} + {2};", FILL_ALARMS_COUNT_ALARMS, START_IDX_ALL_ALARMS, START_IDX_ALL_EVENTS));
        // REF= binds each helper FB's reference of the same name to the FB's own reference
        // variable, which GetTemplateInstanceAssignment declares.
        stbImplementation.AppendLine(string.Format("{0}.{1} REF= {1};", GEN_INST_EXPRESSION_EVAL, alarmGroupTemplateObject.InstanceForAlarmDefinition));
        stbImplementation.AppendLine(string.Format("{0}.{1} := {1};", GEN_INST_EXPRESSION_EVAL, FILL_ALARMS_COUNT_ALARMS));
        stbImplementation.AppendLine(string.Format("{0}.{1} REF= {1};", GEN_INST_VALUE_PROVIDER, alarmGroupTemplateObject.InstanceForAlarmDefinition));
        stbImplementation.AppendLine(string.Format("{0}.{1}Path REF= {1}Path;", GEN_INST_VALUE_PROVIDER, alarmGroupTemplateObject.InstanceForAlarmDefinition));
        stbImplementation.AppendLine(string.Format("{0}.{1} := {1};", GEN_INST_VALUE_PROVIDER, FILL_ALARMS_COUNT_ALARMS));
        stbImplementation.AppendLine(string.Format("{0}.{1} := {1};", GEN_INST_CHANGE_EVALUATOR, FILL_ALARMS_COUNT_ALARMS));
        stbImplementation.AppendLine(string.Format("{0}.{1} REF= {1};", GEN_INST_CHANGE_EVALUATOR, alarmGroupTemplateObject.InstanceForAlarmDefinition));
        // Deactivator lines are emitted only when the deactivator generator reports that it has
        // code.
        if ( _deactivatorGenerator.ContainsCode )
        {
          stbImplementation.AppendLine( string.Format( "{0}.{1} REF= {1};", GEN_INST_DEACTIVATOR, alarmGroupTemplateObject.InstanceForAlarmDefinition ) );
          stbImplementation.AppendLine( string.Format( "{0}.{1} := {1};", GEN_INST_DEACTIVATOR, FILL_ALARMS_COUNT_ALARMS ) );
        }
      }

      return stbImplementation.ToString();
    }

    protected override string AlarmGroupFbName
    {
      get
      {
        // Uses the same helper as AlarmGroupTemplateInstance.TemplateFBName, so the declared FB
        // type matches the name used for instances.
        return AlarmGroupUtilities.GetAlarmGroupTemplateFbName(_alarmGroupObject.MetaObject.Name);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    protected override string FbDeclaration
    {
      get
      {
        string stLatchVariablesCode = string.Empty;
        string stTemp = string.Empty;
        // Both strings are filled through ref parameters.
        GenerateLatchVariablesCode( ref stLatchVariablesCode, ref stTemp );
        
        string stExpressionEvaluatorCode, stChangeEvaluatorCode, stValueProviderCode, stDeactivatorCode;
        GenerateEvaluatorsCode( string.Empty, out stExpressionEvaluatorCode, out stChangeEvaluatorCode, out stValueProviderCode, out stDeactivatorCode );

        string stObservationType = GetObservationType( string.Empty );
        string stTextListNameAssignment = TextListNameAssignment;
        string stTemplateInstance = GetTemplateInstanceAssignment();
        string stShowAttr = string.Empty;
        if ( _alarmGroupObject is IAlarmGroupTemplateObject )
        {
          // Only template groups get the 'show' attribute.
          stShowAttr = "{attribute 'show'}";
        }
        // _stNamespace is the variable that FillAlarms checks and prepends to the text list name.
        string stNameSpaceVariable = string.Format( "{{attribute 'init_namespace'}} \n {0} : STRING(255);", "_stNamespace" );
        string stInstInhibitOnlineChange = string.Empty;
        // The hidden-item attribute is added only when CompilerVersions.GE_V35_17 is false.
        if ( !CompilerVersions.GE_V35_17 )
        {
          stInstInhibitOnlineChange = string.Format( "{{attribute '{0}'}}", "DataSourceHiddenItem" );
        }
        // Declares the inhibit-online-change instance inside an implicit on/off pair.
        stInstInhibitOnlineChange = string.Format( "\r\n" +
"                        {{implicit on}}\r\n" +
"                        {0}\r\n" +
"\t                    gen_Instance_InhibitOnlineChange : {1};\r\n" +
"\t                    {{implicit off}}\r\n" +
"                    ", stInstInhibitOnlineChange, _inhibitOnlineChangeGenerator.InhibitOnlineChangeFbName );

        // Placeholder map: {13} (show attribute) appears twice, before the FB and in VAR_INPUT.
        // {3} to {10}, {14} and {15} fill VAR. {11} is the template reference in VAR_INPUT, and
        // {12} the namespace variable in VAR_STAT.
        string stFbDeclaration = string.Format( "{13}{{attribute 'force_precompile_checks'}}{{attribute 'generated_intellisense_item'}}{{implicit on}}\r\n" +
"{0}FUNCTION_BLOCK {1} EXTENDS {2}AlarmGroup{{implicit off}}\r\n" +
"VAR\r\n" +
"{3}{4}{5}{6}{7}{8}{9}{10}{14}{15}\r\n" +
"END_VAR\r\n" +
"VAR_INPUT\r\n" +
"\t{13}\r\n" +
"\t{11}\r\n" +
"END_VAR\r\n" +
"VAR_STAT\r\n" +
"\t{12}\r\n" +
"END_VAR\r\n" +
"{{implicit off}}", CommonPOUDeclPragmas, AlarmGroupFbName, "AlarmManager.", stLatchVariablesCode, stTemp,
          stExpressionEvaluatorCode, stObservationType, stValueProviderCode, stChangeEvaluatorCode, stDeactivatorCode, stTextListNameAssignment, stTemplateInstance, stNameSpaceVariable, stShowAttr, stInstInhibitOnlineChange, DummyChecksumVariable );

        return stFbDeclaration;
      }
    }

    private string GetTemplateInstanceAssignment()
    {
      string stResult = string.Empty;

      IAlarmGroupTemplateObject alarmGroupTemplateObject = _alarmGroupObject as IAlarmGroupTemplateObject;
      if ( alarmGroupTemplateObject != null )
      {
        stResult = string.Format( "{0} : REFERENCE TO {2}{1};\r\n {0}Path : STRING;", alarmGroupTemplateObject.InstanceForAlarmDefinition, alarmGroupTemplateObject.TypeForAlarmDefinition, Utils.GetErrorPositionPragma( (EditorPosition)180L ) );
      }

      return stResult;
    }

    /// <summary>
    /// 
    /// </summary>
    protected override Dictionary<string, AlarmInfoHelper> InitializeGetAlarmsAssignments( IAlarm[] alarms )
    {
      Dictionary<string, AlarmInfoHelper> alarmsDic = new Dictionary<string, AlarmInfoHelper>();

      string stArrayName;
      // Alarms and events are counted separately, each index starting at 0 against its own
      // start-index variable.
      int iAlarmIndex = -1;
      int iEventIndex = -1;
      for (int i = 0, len = alarms.Length; i < len; ++i )
      {
        IObservationType observationType = alarms[i].ObservationType;
        // Entries without an observation type get no dictionary entry and advance neither counter.
        if (observationType == null) continue;

        if ( ObservationType.EventChange == observationType.Type )
        {
          ++iEventIndex;

          stArrayName = ARRAY_ALL_EVENTS;
          // For types [Alarm, Event, Alarm] the event gets START_IDX_ALL_EVENTS + 0, and the two
          // alarms get START_IDX_ALL_ALARMS + 0 and + 1.
          string stIndex = string.Format("{0} + {1}", START_IDX_ALL_EVENTS, iEventIndex);

          // Dictionary.Add throws ArgumentException if two alarms share the same ID.
          alarmsDic.Add( alarms[i].ID, new AlarmInfoHelper(stArrayName, stIndex) );
        }
        else
        {
          ++iAlarmIndex;

          stArrayName = ARRAY_ALL_ALARMS;
          string stIndex = string.Format("{0} + {1}", START_IDX_ALL_ALARMS, iAlarmIndex);

          alarmsDic.Add( alarms[i].ID, new AlarmInfoHelper(stArrayName, stIndex) );
        }
      }

      return alarmsDic;
    }

    /// <summary>
    /// 
    /// </summary>
    protected override string MethodGetTextListName2Implementation
    {
      get
      {
        // GetTextListName2 simply returns the result of GetTextListName.
        return string.Format( "{0} := {1}();", METHOD_GET_TEXTLIST_NAME2, METHOD_GET_TEXTLIST_NAME );
      }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    protected override string GetSetAlarmGroupParameter()
    {
      // FillAlarms passes its parent-group parameter wherever the group is set.
      return FILL_ALARMS_PARENT_ALARM_GROUP;
    }

    /// <summary>
    /// 
    /// </summary>
    protected override string GetAllAlarmsAndEventsIndex( int iIndex )
    {
      // Formated value will be written in generated code.
      // This allows better overview.
      return string.Format( "{0} + {1} + {2}", START_IDX_ALL_ALARMS, START_IDX_ALL_EVENTS, iIndex );
    }

    /// <summary>
    /// 
    /// </summary>
    protected override string MethodIsDeactivatedImplementation
    {
      get
      {
        StringBuilder stbImplementation = new StringBuilder();
        stbImplementation.AppendLine( _alarmGroupObject.MessageGuidPragma );
        stbImplementation.AppendFormat( "{0}{1} := False;", Utils.GetErrorPositionPragma( (EditorPosition)101L ), METHOD_IS_DEACTIVATED );
        return stbImplementation.ToString();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    protected override void GetDeactivationStatement( IAlarm alarm, StringBuilder sb, AlarmInfoHelper alarmInfo )
    {
      // A non-blank deactivation on either the alarm or the whole group is enough. The output
      // looks like "<array>[<index>].SetDeactivator(<deactivator instance>);".
      if ( !string.IsNullOrWhiteSpace( alarm.Deactivation ) || !string.IsNullOrWhiteSpace( _alarmGroupObject.Deactivation ) ) 
      {
        sb.AppendFormat( "\r\n{0}[{1}].SetDeactivator({2});", alarmInfo.ArrayName, alarmInfo.Index, GEN_INST_DEACTIVATOR );
      }
    }

    #region override methods -> No GetAlarms in templates
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodGetAlarms( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodSetActiveAlarm( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodSetActiveAlarmCount( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodRaiseEvent( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodRaiseEvent2( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    /// <summary>
    /// 
    /// </summary>
    protected override void GenerateMethodGetEvents( List<List<string>> codeTables, XmlTextWriter xmlwriter )
    {
      //Empty because of templates
    }
    #endregion

    /// <summary>
    /// 
    /// </summary>
    protected override string MethodFbInitImplementation
    {
      get
      {
        //Empty because of templates
        return string.Empty;
      }
    }
    
    /// <summary>
    /// 
    /// </summary>
    protected override string MethodFbReinitImplementation
    {
      get
      {
        //Empty because of templates
        return string.Empty;
      }
    }
  }

  /// <summary>
  /// 
  /// </summary>
  class AlarmInfoHelper
  {
    /// <summary>
    /// The array that holds one alarm in the generated code.
    /// </summary>
    private readonly string _stArrayName;
    /// <summary>
    /// Stored as text so it can be a plain number or an ST expression such as "&lt;start index&gt;
    /// + 3".
    /// </summary>
    private readonly string _stIndex;

    /// <summary>
    /// 
    /// </summary>
    internal AlarmInfoHelper( string stArrayName, int iIndex )
    {
      _stArrayName = stArrayName;
      // Converts a numeric index to text with int.ToString.
      _stIndex = iIndex.ToString();
    }

    /// <summary>
    /// 
    /// </summary>
    internal AlarmInfoHelper( string stArrayName, string stIndex )
    {
      _stArrayName = stArrayName;
      _stIndex = stIndex;
    }

    /// <summary>
    /// 
    /// </summary>
    internal string ArrayName
    {
      get
      {
        return _stArrayName;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal string Index
    {
      get
      {
        return _stIndex;
      }
    }
  }
}
