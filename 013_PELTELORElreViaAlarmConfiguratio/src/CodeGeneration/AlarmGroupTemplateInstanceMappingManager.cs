/*
 * Collects, for one alarm group, the template instances that code generation has to emit, and
 * records how many alarms and events each of them carries. The constructor reads the alarm
 * instances of the configuration object that have CreateAlarm set. For each one it builds an
 * instance for the template itself and one more for every base template definition. It keeps only
 * those whose group is the given group and whose alarm list exists, and numbers the kept ones 0,
 * 1, 2 and so on through a shared index. Their enum names are then made unique in list order. The
 * count properties are computed on first use and cached, and GetTemplateInstanceMapping looks
 * counts up by FB instance name.
 */
namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;
  using System.Text;
  using System;

  /// <summary>
  /// class to handle the alarm template instances
  /// </summary>
  class AlarmGroupTemplateInstanceMappingManager
  {
    /// <summary>
    /// Instances exposed through TemplateInstances and used by the count properties; either the
    /// built list or an empty one, decided once in the constructor.
    /// </summary>
    private readonly List<AlarmGroupTemplateInstance> _alarmGroupTemplateInstances;
    /// <summary>
    /// Maps each kept instance's TemplateFBInstanceName to its alarm and event counts, in insertion
    /// order.
    /// </summary>
    private readonly OrderedDictionary _variableInstanceAlarmsMapping;
    /// <summary>
    /// Must be assigned before InitializeTemplateInstances runs, because every new
    /// AlarmGroupTemplateInstance receives it.
    /// </summary>
    private readonly Guid _applicationGuid;

    /// <summary>
    /// Returns all the alarm instances with template knowledge
    /// </summary>
    internal IEnumerable<AlarmGroupTemplateInstance> TemplateInstances
    {
      get
      {
        return _alarmGroupTemplateInstances;
      }
    }

    /// <summary>
    /// true if template instances are found
    /// </summary>
    internal bool HasTemplateInstances
    {
      get
      {
        return TemplateInstances.Any();
      }
    }

    /// <summary>
    /// -1 marks a count as not yet computed; after the first read each count stays fixed for the
    /// lifetime of the manager.
    /// </summary>
    private int _iAllAlarmsAndEvents = -1;
    private int _iEvents = -1;
    private int _iAlarms = -1;

    /// <summary>
    /// initializes the alarm template instance manager
    /// </summary>
    /// <param name="alarmConfigurationObject"></param>
    /// <param name="alarmGroupObject">the alarm group object defining the alarm</param>
    /// <param name="appGuid"></param>
    /// <param name="alarmGroupTemplateInstances"></param>
    internal AlarmGroupTemplateInstanceMappingManager( IAlarmConfigurationObject3 alarmConfigurationObject, IAlarmGroupObject alarmGroupObject, Guid appGuid,
      out List<AlarmGroupTemplateInstance> alarmGroupTemplateInstances )
    {
      _applicationGuid = appGuid;

      InitializeTemplateInstances( alarmConfigurationObject, alarmGroupObject, out alarmGroupTemplateInstances, out _variableInstanceAlarmsMapping );

      // no alarm instances in the CO => reset list
      if ( !(alarmConfigurationObject?.AlarmInstanceManager?.UpdatingAlarmInstances ?? true) )
      {
        // Reached only when the manager exists and UpdatingAlarmInstances is false; a null
        // configuration object or manager makes the ?? fall back to true and selects the empty
        // list.
        _alarmGroupTemplateInstances = alarmGroupTemplateInstances;
      }
      else
      {
        // The out list and the name-to-count mapping are still filled here, so
        // GetTemplateInstanceMapping can return counts even though TemplateInstances is empty.
        _alarmGroupTemplateInstances = new List<AlarmGroupTemplateInstance>();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private IEnumerable<IAlarmInstance> GetAlarmTemplateInstances( IAlarmConfigurationObject3 alarmConfigurationObject )
    {
      // A null configuration object or manager yields an empty sequence; otherwise only instances
      // with CreateAlarm set are returned.
      return alarmConfigurationObject?.AlarmInstanceManager?.AlarmInstances
                                     .Where( al => al.CreateAlarm ) ?? Enumerable.Empty<IAlarmInstance>();
    }

    /// <summary>
    /// 
    /// </summary>
    internal int InstancesAllAlarmsEventCount
    {
      get
      {
        if ( _iAllAlarmsAndEvents == -1 )
        {
          // Alarms and events together, e.g. two instances with 3 and 2 entries give 5; every
          // stored instance has a non-null Alarms because AddNewInstance rejects null lists.
          _iAllAlarmsAndEvents = _alarmGroupTemplateInstances.SelectMany( inst => inst.Alarms ).Count();
        }
        return _iAllAlarmsAndEvents;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal int InstancesEventCount
    {
      get
      {
        if ( _iEvents == -1 )
        {
          // Events are entries whose observation type is EventChange; the alarm count below takes
          // every other entry, so the two counts add up to the total.
          _iEvents = _alarmGroupTemplateInstances.SelectMany( inst => inst.Alarms ).Count( al => al.ObservationType.Type == ObservationType.EventChange );
        }
        return _iEvents;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal int InstancesAlarmsCount
    {
      get
      {
        if ( _iAlarms == -1 )
        {
          _iAlarms = _alarmGroupTemplateInstances.SelectMany( inst => inst.Alarms ).Count( al => al.ObservationType.Type != ObservationType.EventChange );
        }
        return _iAlarms;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private void InitializeTemplateInstances( IAlarmConfigurationObject3 alarmConfigurationObject, IAlarmGroupObject alarmGroupObject,
      out List<AlarmGroupTemplateInstance> alarmGroupTemplateInstances, out OrderedDictionary variableInstanceAlarmsMapping )
    {
      alarmGroupTemplateInstances = new List<AlarmGroupTemplateInstance>();
      variableInstanceAlarmsMapping = new OrderedDictionary();
      // Shared running number passed by ref to AddNewInstance; it grows only when an instance is
      // kept, so kept instances get consecutive InstNumber values.
      int idx = 0;

      foreach ( IAlarmInstance alarmInstance in GetAlarmTemplateInstances( alarmConfigurationObject ) )
      {
        // The instance built from the alarm instance's own template is handled before any of its
        // base templates.
        AlarmGroupTemplateInstance newInstance = new AlarmGroupTemplateInstance(alarmInstance, alarmConfigurationObject, idx, _applicationGuid);
        AddNewInstance(newInstance, alarmGroupObject, ref idx, alarmGroupTemplateInstances, variableInstanceAlarmsMapping);

        // A null or empty result simply means this alarm instance adds no base instances.
        List<IAlarmGroupTemplateObject> templateBaseDefinitions = alarmInstance.GetAlarmGroupTemplateBaseDefinition( alarmConfigurationObject.MetaObject.ProjectHandle, alarmConfigurationObject.MetaObject.ObjectGuid );

        if ( templateBaseDefinitions != null && templateBaseDefinitions.Count > 0 )
        {
          foreach ( IAlarmGroupTemplateObject templateBase in templateBaseDefinitions )
          {
            // Receives the current idx, which equals the number of instances kept so far; a
            // rejected candidate does not use up a number.
            newInstance = new AlarmGroupTemplateInstance(alarmInstance, alarmConfigurationObject, idx, _applicationGuid, templateBase);
            AddNewInstance(newInstance, alarmGroupObject, ref idx, alarmGroupTemplateInstances, variableInstanceAlarmsMapping);
          }
        }
      }

      // Renaming runs only after all candidates are collected, so a clash between an own instance
      // and a base instance is resolved in list order.
      UpdateTemplateInstanceNamesIfNecessary( alarmGroupTemplateInstances );
    }

    /// <summary>
    /// Makes the enum names of the template instances unique.
    /// </summary>
    private void UpdateTemplateInstanceNamesIfNecessary( List<AlarmGroupTemplateInstance> alarmGroupTemplateInstances )
    {
      HashSet<string> hashTemplateInstanceEnumNames = new HashSet<string>();
      foreach ( AlarmGroupTemplateInstance instance in alarmGroupTemplateInstances )
      {
        // The first holder of a name keeps it unchanged.
        if ( !hashTemplateInstanceEnumNames.Contains( instance.TemplateInstanceEnumName ) )
        {
          hashTemplateInstanceEnumNames.Add( instance.TemplateInstanceEnumName );
          continue;
        }

        int counter = 0;
        StringBuilder stbTemplateInstanceEnumName = new StringBuilder();
        stbTemplateInstanceEnumName.Append( instance.TemplateInstanceEnumName );
        // Suffixes are appended to the growing string, not to the original: if "Motor" and
        // "Motor_0" are both taken, the result is "Motor_0_1", not "Motor_1".
        while ( hashTemplateInstanceEnumNames.Contains( stbTemplateInstanceEnumName.ToString() ) )
        {
          stbTemplateInstanceEnumName.Append( "_" );
          stbTemplateInstanceEnumName.Append( counter );
          ++counter;
        }
        instance.TemplateInstanceEnumName = stbTemplateInstanceEnumName.ToString();
        // Registering the new name as well keeps later duplicates from taking it.
        hashTemplateInstanceEnumNames.Add( instance.TemplateInstanceEnumName );
      }
    }

    /// <summary>
    /// Enqueues the alarm instance to the list if the alarm instance group template object is in the same alarm group as the 
    /// alarm definition.
    /// </summary>
    private void AddNewInstance( AlarmGroupTemplateInstance newInstance, IAlarmGroupObject alarmGroupObject, ref int idx,
      List<AlarmGroupTemplateInstance> alarmGroupTemplateInstances, OrderedDictionary variableInstanceAlarmsMapping)
    {
      // Interfaces cannot overload ==, so this is a reference comparison: the instance must point
      // at exactly this group object.
      if (newInstance.AlarmGroupInstance == alarmGroupObject)
      {
        // This instance has to be generated!
        if ( newInstance.Alarms != null )
        {
          // Alarms is null when no template object was found (IsValid false), so such instances
          // are dropped here.
          alarmGroupTemplateInstances.Add(newInstance);

          int iAlarmCount = newInstance.Alarms.Count(al => al.ObservationType.Type != ObservationType.EventChange);
          int iEventCount = newInstance.Alarms.Count(al => al.ObservationType.Type == ObservationType.EventChange);

          // OrderedDictionary.Add throws ArgumentException if two kept instances share the same FB
          // instance name.
          variableInstanceAlarmsMapping.Add(newInstance.TemplateFBInstanceName, new DictionaryValue(iAlarmCount, iEventCount));
          idx = idx + 1;
        }
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal void GetTemplateInstanceMapping( string stVariableInstanceName, out int iLengthAllAlarms, out int iLengthAllEvents )
    {
      // An unknown name gives 0 alarms and 0 events instead of failing.
      if ( _variableInstanceAlarmsMapping.Contains( stVariableInstanceName ) )
      {
        DictionaryValue dictVal = (DictionaryValue)_variableInstanceAlarmsMapping[stVariableInstanceName];
        iLengthAllAlarms = dictVal.ILengthAllAlarms;
        iLengthAllEvents = dictVal.ILengthAllEvents;
      }
      else
      {
        iLengthAllAlarms = 0;
        iLengthAllEvents = 0;
      }
    }

    #region Nested class DictionaryValue
    /// <summary>
    /// 
    /// </summary>
    private class DictionaryValue
    {
      /// <summary>
      /// 
      /// </summary>
      internal DictionaryValue( int iLengthAllAlarms, int iLengthAllEvents )
      {
        // Pair of counts for one FB instance: entries that are not EventChange, and EventChange
        // entries.
        ILengthAllAlarms = iLengthAllAlarms;
        ILengthAllEvents = iLengthAllEvents;
      }

      /// <summary>
      /// 
      /// </summary>
      public int ILengthAllAlarms
      {
        get;
        private set;
      }

      /// <summary>
      /// 
      /// </summary>
      public int ILengthAllEvents
      {
        get;
        private set;
      }
    }
    #endregion
  }

  /// <summary>
  /// this class provides information for one alarm instance used in a template.
  /// </summary>
  class AlarmGroupTemplateInstance
  {
    /// <summary>
    /// Null when no template could be resolved; the instance then stays invalid and keeps no names
    /// or alarms.
    /// </summary>
    private readonly IAlarmGroupTemplateObject _alarmGroupTemplateObject;
    private readonly IAlarmInstance _alarmInstance;

    /// <summary>
    /// 
    /// </summary>
    internal string TemplateFBName
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal string TemplateFBInstanceName
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal string TemplateFBNameWithNamespace
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal string TemplateInstanceEnumName
    {
      // Has a setter because the manager may rename duplicates after construction.
      get;
      set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal bool IsValid
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal int InstNumber
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal int AlarmsCount
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal IEnumerable<IAlarm> Alarms
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal IAlarmInstance AlarmInstance
    {
      get
      {
        return _alarmInstance;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal IAlarmGroupTemplateObject AlarmGroupTemplateObject
    {
      get
      {
        return _alarmGroupTemplateObject;
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal IAlarmGroupObject AlarmGroupInstance
    {
      get;
      private set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal string AlarmGroupTemplateNameSpace
    {
      get;
      private set;
    }

    /// <summary>
    /// if true the instance is a base instance of another template instance
    /// </summary>
    internal bool IsBase
    {
      get;
      private set;
    }

    /// <summary>
    /// needed to identify base instances within the alarm group generated code
    /// </summary>
    internal int UniqueId
    {
      // Holds the alarm instance's UniqueId for an own instance, or the base template's InternalID
      // for a base instance.
      get;
      set;
    }

    /// <summary>
    /// 
    /// </summary>
    internal AlarmGroupTemplateInstance( IAlarmInstance alarmInstance, IAlarmConfigurationObject3 alarmConfigurationObject, int idx, Guid appGuid, IAlarmGroupTemplateObject alarmInstanceBase = null )
    {
      _alarmInstance = alarmInstance;
      UniqueId = alarmInstance.UniqueId;
      if ( alarmInstanceBase == null )
      {
        _alarmGroupTemplateObject = _alarmInstance.GetAlarmGroupTemplate( alarmConfigurationObject.MetaObject.ProjectHandle, alarmConfigurationObject.MetaObject.ObjectGuid );
      }
      else
      {
        IsBase = true;
        _alarmGroupTemplateObject = alarmInstanceBase;
        // The base template object is cast to IAlarmGroupObject to read InternalID, which is
        // narrowed to int.
        UniqueId = (int)((IAlarmGroupObject)alarmInstanceBase).InternalID;
      }
      // Must be computed before InitAlarmGroupTemplateFbInstanceNames, because the namespaced FB
      // name and the enum name of base instances both use it.
      AlarmGroupTemplateNameSpace = GetAlarmTemplateNamespace( alarmConfigurationObject.MetaObject.ProjectHandle, appGuid );
      AlarmGroupInstance = _alarmInstance.GetAlarmGroupInstance( alarmConfigurationObject.MetaObject.ProjectHandle, alarmConfigurationObject.MetaObject.ObjectGuid );
      InstNumber = idx;
      if ( _alarmGroupTemplateObject != null )
      {
        // Only with a template object are the names, Alarms and AlarmsCount filled; otherwise they
        // keep their defaults.
        IsValid = true;
        InitAlarmGroupTemplateFbInstanceNames();
      }
    }

    /// <summary>
    /// 
    /// </summary>
    private void InitAlarmGroupTemplateFbInstanceNames()
    {
      // A null template name is treated as empty, so the helper name functions still receive a
      // string.
      string stTemplateName = _alarmGroupTemplateObject.MetaObject.Name ?? string.Empty;
      TemplateFBName = AlarmGroupUtilities.GetAlarmGroupTemplateFbName( stTemplateName );
      TemplateFBInstanceName = AlarmGroupUtilities.GetAlarmGroupTemplateFbInstanceNames( stTemplateName, InstNumber );
      TemplateFBNameWithNamespace = GetAlarmTemplateFBNameWithNamespace();
      // Runs after TemplateFBName is set, because the enum name of a base instance includes it.
      TemplateInstanceEnumName = GetAlarmInstanceEnumName();

      IAlarmGroupObject4 templateAlarmGroup = _alarmGroupTemplateObject as IAlarmGroupObject4;
      // The alarm list comes from the template group; AlarmsCount is taken from it once.
      Alarms = templateAlarmGroup.AlarmsFast;
      AlarmsCount = Alarms.Count();
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="projHandle"></param>
    /// <param name="appGuid"></param>
    /// <returns></returns>
    private string GetAlarmTemplateNamespace( int projHandle, Guid appGuid )
    {
      if ( this.AlarmGroupTemplateObject != null )
      {
        return this.AlarmGroupTemplateObject.GetLibraryNameSpace( projHandle, appGuid );
      }

      return string.Empty;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    private string GetAlarmTemplateFBNameWithNamespace()
    {
      // With namespace "Lib" and FB name "T" the result is "Lib.T"; an empty or whitespace
      // namespace gives just "T".
      if ( !string.IsNullOrWhiteSpace( AlarmGroupTemplateNameSpace ) )
      {
        return AlarmGroupTemplateNameSpace + "." + TemplateFBName;
      }

      return TemplateFBName;
    }

    /// <summary>
    /// 
    /// </summary>
    private string GetAlarmInstanceEnumName()
    {
      // Starts from the identifier form of the instance's variable path.
      string stName = VisuUtilities.LanguageModelUtils.MakeIdentifierString( _alarmInstance.VariableInstance );

      if ( IsBase )
      {
        // For example, variable "Inst", namespace "Lib" and FB name "Tpl__FB" give "Inst_Lib_Tpl".
        // With an empty namespace they give "Inst__Tpl", which the final replace turns into
        // "Inst_Tpl".
        stName = string.Format( "{0}_{1}_{2}", stName, AlarmGroupTemplateNameSpace, TemplateFBName.Replace( "__FB", "" ).Replace( "__", "_" ) );
        // Removes trailing underscores, e.g. when the FB name part becomes empty after stripping
        // "__FB".
        while ( stName.EndsWith( "_" ) )
        {
          stName = stName.Substring( 0, stName.Length - 1 );
        }
      }

      // A single Replace pass, applied to own and base names alike.
      stName = stName.Replace( "__", "_" );

      return stName;
    }
  }
}
