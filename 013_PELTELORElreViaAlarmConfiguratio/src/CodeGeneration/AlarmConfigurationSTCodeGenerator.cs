namespace _3S.ElreVia.AlarmConfigurationObjects.CodeGeneration
{
    using _3S.ElreVia.Compression.Checksums;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.LanguageModel;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.LanguageModelUtilities;
    using _3S.ElreVia.LanguageModelUtilities.Checksums;
    using _3S.ElreVia.LanguageModelUtilities.DataSources;
    using _3S.ElreVia.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Overrides GenerateLanguageModel of AbstractDataSourceLanguageModelProvider. One instance
    /// serves one alarm configuration and keeps everything derived from it in fields the
    /// constructor fills.
    /// </summary>
    internal sealed class AlarmConfigurationSTCodeGenerator : AbstractDataSourceLanguageModelProvider
    {                
        /// <summary>
        /// Plug-in GUID read from this assembly's PlugInGuidAttribute. It is the namespace for
        /// every name-based Version 5 GUID below, so a given configuration GUID and name produce
        /// the same POU or GVL id on every generation.
        /// </summary>
        internal static readonly Guid PLUGIN_GUID = PlugInGuidAttribute.FromAssembly(Assembly.GetExecutingAssembly()).Guid;

        #region Constants
        /// <summary>
        /// Name of the storage function block instance. FbDeclaration declares it, FB_Init wires
        /// groups to it and GetStorage returns it, so all three must use this one constant.
        /// </summary>
        private const string GENERATED_ALARM_STORAGE_INSTANCE = "gen_Storage";
        /// <summary>
        /// Prefix of the per-group pointer arrays: a group named Temp gives gen_ArrTemp, while the
        /// bare gen_Arr is the array of group interfaces. It is internal so that other generators
        /// can build the same names.
        /// </summary>
        internal const string GENERATED_ALARMGROUP_ARRAY_PREFIX = "gen_Arr";

        /// <summary>
        /// Each method name is used twice, as the XML name attribute and inside the METHOD
        /// declaration text, so taking both from one constant keeps them in step.
        /// </summary>
        private const string METHOD_FB_INIT = "FB_Init";
        private const string METHOD_FB_REINIT = "FB_Reinit";
        private const string METHOD_FB_EXIT = "FB_Exit";
        private const string METHOD_GET_STORAGE = "GetStorage";
        private const string METHOD_HAS_STORAGE = "HasStorage";
        private const string METHOD_REGISTER_VARIABLES = "RegisterVariables";
        #endregion
        /// <summary>
        /// Poucode generator for the InhibitOnlineChange-FB.
        /// </summary>
        private readonly InhibitOnlineChangeGenerator _inhibitOnlineChangeGenerator;
        /// <summary>
        /// The AlarmConfigurationObject, for which the ST Code is to be generated.
        /// </summary>
        private readonly AlarmConfigurationObject _alarmConfigurationObject;

        /// <summary>
        /// the alarm groups in the according to that of the last time saved alarmConfigurationObject,
        /// i.e. this array will not be up to date if no save, before compiling, was made.
        /// </summary>
        /// <value>The old alarm groups.</value>
        private AlarmGroupObject[] _alarmGroups;

        /// <summary>
        /// the alarm group templates in the according to that of the last time saved alarmConfigurationObject,
        /// i.e. this array will not be up to date if no save, before compiling, was made.
        /// </summary>
        /// <value>The old alarm group templates.</value>
        private AlarmGroupTemplateObject[] _alarmGroupTemplates;
        /// <summary>
        /// All used AlarmClasses.
        /// </summary>
        private AlarmClassObject[] _usedAlarmClasses;

        /// <summary>
        /// Stores a list of namespaces for all used alarm classes
        /// </summary>
        private string[] _usedAlarmClassesNamespaces;

        /// <summary>
        /// The old alarm storage object. 
        /// i.e. this alarm storage object will not be up to date if no save, before compiling, was made.
        /// </summary>
        /// <value>The old alarm storage object.</value>
        private readonly DatabaseFileAlarmStorageObject _storageObject;

        /// <summary>
        /// The number of alarms with archiving configured over all alarm groups and templates.
        /// </summary>
        private int _iCountAlarmsWithStorage;

        /// <summary>
        /// The maximum number of latch variables configured over all alarm groups and templates.
        /// </summary>
        private int _iMaxCountLatchVariables;

        /// <summary>
        /// The number of alarms over all alarm groups and alarm instances.
        /// </summary>
        private readonly int _iCountAlarms;

        /// <summary>
        /// The instance of the alarm group enum generator.
        /// </summary>
        private readonly AlarmGroupEnumGenerator _alarmGroupEnumGenerator;

        /// <summary>
        /// Generators for the internal group and class enums. Like the public group enum generator,
        /// they are created only outside licensing-only mode and stay null there.
        /// </summary>
        private readonly AlarmGroupInternalEnumGenerator _alarmGroupInternalEnumGenerator;
        private readonly AlarmClassInternalEnumGenerator _alarmClassInternalEnumGenerator;
        
        /// <summary>
        /// Supplies the namespace-prefixed library identifiers (AlarmGlobals, AlarmSyncGlobals,
        /// AlarmStorageRow, LatchVariable) that are spliced into the ST text of FB_Reinit, FB_Exit,
        /// the storage queue and the first-cycle flag.
        /// </summary>
        private readonly LibraryIdentifiers.NamespacePrefixedLibraryIdentifiers _libraryIdentifiers;

        /// <summary>
        /// <c>true</c> if the to generated code shall not be complete, but rather just the alarm group/alarm class enums.
        /// (This code could be generated before-compile and hence needs to be independant of the alarm storage object.
        /// </summary>
        private readonly bool _bGenerateOnlyEnumsInPrecompileContext;

        /// <summary>
        /// Decides whether online change is supported and supplies the generated attributes and the
        /// list of licensing-relevant objects. The helper FB context uses the same instance.
        /// </summary>
        private readonly OnlineChangeLicensingAppBased _onlineChangeLicensing;
        /// <summary>
        /// When true, only the licensing GVL is produced. The constructor asserts that this implies
        /// the enums-only precompile mode, and it skips loading groups, storage and generators.
        /// </summary>
        private readonly bool _licensingOnly;

        /// <summary>
        /// Order matters here: FillAlarmGroupObjects must run before DetermineUsedAlarmClasses and
        /// the count loops. DetermineUsedAlarmClasses also fills _usedAlarmClassesNamespaces, which
        /// is handed to the class enum generator at the end.
        /// </summary>
        internal AlarmConfigurationSTCodeGenerator(AlarmConfigurationObject alarmConfigurationObject, bool bGenerateOnlyEnumsInPrecompileContext, bool licensingOnly)
            : base(alarmConfigurationObject)
        {
            this._alarmConfigurationObject = alarmConfigurationObject;
            // Created before the licensing-only check because GenerateLicensingLanguageModel and
            // the super-global constants need it in every mode.
            this._onlineChangeLicensing = new OnlineChangeLicensingAppBased(_alarmConfigurationObject);            

            _libraryIdentifiers = new LibraryIdentifiers.NamespacePrefixedLibraryIdentifiers();
            this._bGenerateOnlyEnumsInPrecompileContext = bGenerateOnlyEnumsInPrecompileContext;

            this._licensingOnly = licensingOnly;
            if (_licensingOnly)
                Debug.Assert(_bGenerateOnlyEnumsInPrecompileContext, "_licensingOnly implies _bGenerateOnlyEnumsInPrecompileContext");

            // The project handle is taken from the configuration's meta object and used for all
            // object lookups below.
            int iProjectHandle = _alarmConfigurationObject.MetaObject.ProjectHandle;
            // In licensing-only mode nothing below runs. The group arrays, _storageObject, the
            // counts and all four helper generators keep their defaults, and GenerateLanguageModel
            // touches none of them in that mode.
            if (!_licensingOnly)
            {
                Guid gdAlarmConfigurationObject = alarmConfigurationObject.MetaObject.ObjectGuid;
                FillAlarmGroupObjects(iProjectHandle, gdAlarmConfigurationObject);

                // Looks up storage objects of type IDatabaseFileAlarmStorageObject below this
                // configuration's GUID.
                var storageObjects = APEnvironment.ObjectMgrUtilities.GetAllObjects(iProjectHandle, typeof(IDatabaseFileAlarmStorageObject), gdAlarmConfigurationObject);

                // A storage object is adopted only when exactly one is found. With none or
                // several, _storageObject stays null: no gen_Storage is declared, GetStorage gets
                // an empty body, and a group that references a storage gets a not-found error in
                // FB_Init.
                if (1 == storageObjects.Count)
                    _storageObject = storageObjects[0] as DatabaseFileAlarmStorageObject;


                // Called here for its side effects as well: it caches _usedAlarmClasses and fills
                // _usedAlarmClassesNamespaces. Both are reused later by the FB declaration,
                // FB_Init and the class enum generator.
                AlarmClassObject[] usedAlarmClasses = DetermineUsedAlarmClasses(_alarmConfigurationObject.MetaObject.ProjectHandle);

                // The counts are computed only when CompilerVersions.GE_V35_8 holds. Otherwise the
                // three counters keep their default zero, which suppresses the storage queue and
                // latch arrays and writes ALL_ALARM_COUNT as 0.
                if (CompilerVersions.GE_V35_8)
                {
                    // determine max number of required latch variables
                    _iCountAlarmsWithStorage = 0;
                    _iMaxCountLatchVariables = 0;
                    _iCountAlarms = 0;
                    // Groups add to the latch and storage totals and, through AlarmsFast, to
                    // _iCountAlarms. Templates below only affect the latch and storage totals, and
                    // instance alarms are counted through the instance manager instead.
                    for (int i = 0; i < _alarmGroups.Length; i++)
                    {
                        DetermineMaxLatchAndStorageForAlarmGroups(_alarmGroups[i]);
                        _iCountAlarms += _alarmGroups[i].AlarmsFast.Count();
                    }
                    for (int i = 0; i < _alarmGroupTemplates.Length; i++)
                        DetermineMaxLatchAndStorageForAlarmGroups(_alarmGroupTemplates[i]);

                    // Alarms created from templates via the instance manager are added through
                    // AllAlarmsCount; without a manager nothing is added.
                    if (_alarmConfigurationObject.AlarmInstanceManager != null)
                        _iCountAlarms += _alarmConfigurationObject.AlarmInstanceManager.AllAlarmsCount;
                }

                // All four helper generators share one context built from the configuration and
                // the licensing helper. Both group enum generators receive the same _alarmGroups
                // array.
                AlarmConfigurationHelperFBsContext alarmConfigurationHelperFBsContext = new AlarmConfigurationHelperFBsContext(alarmConfigurationObject, _onlineChangeLicensing);
                _alarmGroupEnumGenerator = new AlarmGroupEnumGenerator(alarmConfigurationHelperFBsContext, _alarmGroups);
                _alarmGroupInternalEnumGenerator = new AlarmGroupInternalEnumGenerator(alarmConfigurationHelperFBsContext, _alarmGroups);
                // Receives the cached class array and the parallel namespace array, both filled by
                // the DetermineUsedAlarmClasses call above.
                _alarmClassInternalEnumGenerator = new AlarmClassInternalEnumGenerator(alarmConfigurationHelperFBsContext, usedAlarmClasses, _usedAlarmClassesNamespaces);
                _inhibitOnlineChangeGenerator = new InhibitOnlineChangeGenerator(alarmConfigurationHelperFBsContext);
            }            
        }

        /// <summary>
        /// Determines the maximum number of latch variables and the alarm storage status over all alarm groups.
        /// </summary>
        /// <param name="alarmGroup">An alarm group.</param>
        private void DetermineMaxLatchAndStorageForAlarmGroups(AbstractAlarmGroupObject alarmGroup)
        {
            // A null group, or a group whose Alarms array is null, contributes nothing to either
            // total.
            IAlarm[] alarms = alarmGroup?.Alarms;
            if (alarms == null)
                return;

            // The application GUID is resolved once per group and passed to
            // IAlarm4.GetAlarmClass2. Alarms without IAlarm4 resolve their class by project handle
            // only.
            var appGuid = AlarmCommon.GetApplicationGuid(alarmGroup.MetaObject.ProjectHandle, alarmGroup.MetaObject.ObjectGuid);
            for (int i = 0; i < alarms.Length; i++)
            {
                // When the class lookup throws AlarmClassNotFoundException, the catch skips the
                // rest of that alarm, so it adds to neither the storage count nor the latch
                // maximum.
                try
                {
                    IAlarmClassObject alarmClass;
                    var alarmC4 = alarms[i] as IAlarm4;
                    if (alarmC4 != null)
                    {
                        alarmClass = alarmC4.GetAlarmClass2(alarmGroup.MetaObject.ProjectHandle, appGuid);
                    }
                    else
                    {
                        alarmClass = alarms[i].GetAlarmClass(alarmGroup.MetaObject.ProjectHandle);
                    }

                    // Each alarm whose class has Archiving enabled adds one queue slot. For
                    // example, two archiving alarms in a group and one in a template make
                    // _iCountAlarmsWithStorage 3.
                    if (alarmClass != null && alarmClass.Archiving)
                        _iCountAlarmsWithStorage++;

                    // An alarm that does not implement IAlarm3 counts as needing 2 latch
                    // variables; IAlarm3 alarms report their own count.
                    int alarmCountLatchVariables = 2; // default for _ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_8_0_ && !_ALARMMANAGER_VERSION_EQUAL_3_5_8_10_
                    if (alarms[i] is IAlarm3 alarmC3)
                    {
                        alarmCountLatchVariables = alarmC3.CountLatchVariables;
                    }

                    // Only the maximum is kept, because every storage queue row gets a latch array
                    // of that same size. For example, alarms needing 2, 5 and 3 latch variables
                    // give 5.
                    _iMaxCountLatchVariables = Math.Max(_iMaxCountLatchVariables, alarmCountLatchVariables);
                }
                catch(AlarmClassNotFoundException)
                {
                    // if alarm class is not found we ignore it for now
                }
            }
        }

        /// <summary>
        /// Fills the <see cref="_alarmGroups"/> and <see cref="_alarmGroupTemplates"/> according to that of the last time
        /// alarmConfigurationObject was saved (which was probably not the last compile).
        /// (The Alarm Groups could be left empty.)
        /// </summary>
        /// <param name="iProjectHandle">current projectHandle</param>
        /// <param name="gdAlarmConfigurationObject">the <see cref="AlarmConfigurationObject.MetaObject">AlarmConfigurationObject.MetaObject.ObjectGuid</see></param>
        private void FillAlarmGroupObjects(int iProjectHandle, Guid gdAlarmConfigurationObject)
        {
            // Delegates to AlarmObjectUtilities, which sets both arrays through out parameters.
            // Later code reads their Length directly, so this must run before anything else that
            // touches the groups.
            AlarmObjectUtilities.FillAlarmGroupObjects(iProjectHandle, gdAlarmConfigurationObject, out _alarmGroups, out _alarmGroupTemplates);
        }

        /// <summary>
        /// Determines all variables that are referenced by alarms.
        /// </summary>
        /// <returns></returns>
        private ICollection<string> DetermineReferencedVariables()
        {
            // Collects embedded expressions from the used alarm classes and from the alarm groups,
            // but not from templates, then reduces them to distinct variable accesses for
            // RegisterVariables.
            List<string> allVariables = new List<string>();
            List<string> allEmbeddedExpressions = new List<string>();
            
            // Determine all expressions from all used alarm classes and all alarm groups.
            AlarmClassObject[] usedAlarmClasses = DetermineUsedAlarmClasses(_alarmConfigurationObject.MetaObject.ProjectHandle);
            // Reuses the cached class array when the constructor has already filled it.
            if (usedAlarmClasses != null && 0 < usedAlarmClasses.Length)
                for (int i = 0; i < usedAlarmClasses.Length; i++)
                    allEmbeddedExpressions.AddRange(usedAlarmClasses[i].DetermineExpressions());
            if (_alarmGroups != null && _alarmGroups.Length > 0)
                for (int i = 0; i < _alarmGroups.Length; i++)
                    allEmbeddedExpressions.AddRange(_alarmGroups[i].DetermineExpressions());

            // For all expressions determine the used variables (a single embedded expression could reference multiple variables).
            if (0 < allEmbeddedExpressions.Count)
            {
                // Keys compare case-insensitively, so accesses written 'GVL.x' and 'gvl.X'
                // collapse into one entry, spelled the way it was first met. The stored values are
                // only placeholders.
                Dictionary<string, object> uniqueVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string expression in allEmbeddedExpressions)
                    foreach (_3S.ElreVia.Core.LanguageModel.IExpression varExpr in APEnvironment.CreateExpressionFinder().FindVariableAccesses(expression, true))
                    {
                        // Each access found by the expression finder is keyed by its ToString
                        // text, and the finder is created anew for each expression.
                        string exprString = varExpr.ToString();
                        if (!uniqueVariables.ContainsKey(exprString))
                            uniqueVariables.Add(exprString, null); // store hash for uniqueness
                    }

                // Add all expressions to allVariables.
                allVariables.AddRange(uniqueVariables.Keys);

                // Sort the collection of used variables by name to have an easy to read poucode.
                allVariables.Sort();
            }
            // Returns an empty list when no expressions exist. Otherwise the list is sorted with
            // the default string comparer, so the UseData lines come out in a fixed order.
            return allVariables;
        }


        #region used alarm classes
        /// <summary>
        /// Determines which <see cref="AlarmClassObject">AlarmClassObjects</see> are used by an
        /// configured <see cref="AlarmGroupObject">AlarmGroupObject</see>.
        /// </summary>
        /// <param name="iProjectHandle">The projecthandle</param>        
        /// <returns>All used AlarmClasses</returns>
        internal AlarmClassObject[] DetermineUsedAlarmClasses(int iProjectHandle)
        {
            // The result is memoised: the first call computes and caches both the classes and
            // their namespaces, and later calls return the cached array.
            if (_usedAlarmClasses != null)
                return _usedAlarmClasses;

            // The helper computes classes and namespaces together from the groups and the
            // configuration.
            AlarmObjectUtilities.DetermineUsedAlarmClasses(_alarmGroups, _alarmConfigurationObject, out IEnumerable<AlarmClassObject> usedAlarmClasses, out IEnumerable<string> usedAlarmClassesNamespaces);                        

            // The two arrays are parallel: _usedAlarmClassesNamespaces[i] is the namespace of
            // _usedAlarmClasses[i] and may be empty. FB_Init and GenerateUniqueIdErrorMessages
            // index both with the same i.
            _usedAlarmClasses = usedAlarmClasses.ToArray();
            _usedAlarmClassesNamespaces = usedAlarmClassesNamespaces.ToArray();
            
            return _usedAlarmClasses;
        }
        #endregion
        #region "AlarmConfigurationCode"
        internal string AlarmConfigurationFbName
        {
            get
            {
                // The format inserts '__Alm_' before '_AlarmConfiguration', which yields
                // '__Alm__AlarmConfiguration'. It is the FB's pou name and the type of the global
                // instance in GvlDeclaration.
                return string.Format("{0}_AlarmConfiguration", "__Alm_");
            }
        }
        private string FbDeclaration
        {
            get
            {
                StringBuilder sbFBDeclaration = new StringBuilder();
                sbFBDeclaration.AppendLine("{implicit on}");
                for (int i = 0; i < _alarmGroups.Length; i++)
                {                    
                    if (0 < i)
                        sbFBDeclaration.AppendLine();

                    // The FB type and instance names both derive from the group's object name, so
                    // renaming a group renames both.
                    string alarmGroupFb = AlarmGroupSTCodeGeneratorBase.GetAlarmGroupFbName(_alarmGroups[i].MetaObject.Name);
                    string fbInstance = AlarmGroupSTCodeGenerator.GetAlarmGroupFbInstanceName(_alarmGroups[i].MetaObject.Name);

                    sbFBDeclaration.AppendFormat("\t{0} : {1};", fbInstance, alarmGroupFb);
                    sbFBDeclaration.AppendLine();
                    // A group whose Alarms array is null still gets ARRAY [0..0]. Otherwise the
                    // upper bound is Length - 1, so 4 alarms give ARRAY [0..3], matching the index
                    // j used by FB_Init's ADR assignments.
                    int upperBound = 0;
                    if (_alarmGroups[i].Alarms != null)
                        upperBound = _alarmGroups[i].Alarms.Length - 1;
                    
                    sbFBDeclaration.AppendFormat("\t{0}{1} : ARRAY [0..{2}] OF POINTER TO AlarmManager.Alarm;"
                                                                        , GENERATED_ALARMGROUP_ARRAY_PREFIX
                                                                        , _alarmGroups[i].MetaObject.Name
                                                                        , upperBound);
                }

                sbFBDeclaration.AppendLine("{implicit off}");
                // CompatibilityAttributeDataserverIgnore is appended after the implicit-off line
                // and is empty outside the compiler range its getter checks.
                sbFBDeclaration.AppendLine(CompatibilityAttributeDataserverIgnore);

                string alarmGroupDeclarations = sbFBDeclaration.ToString();

                string alarmClassDeclaration = string.Empty;
                string arrayOfAlarmClasses = string.Empty;
                AlarmClassObject[] usedAlarmClasses = DetermineUsedAlarmClasses(_alarmConfigurationObject.MetaObject.ProjectHandle);
                // Without used classes no class array is declared. FB_Init then writes no class
                // assignments either, because both check the same cached array.
                if (usedAlarmClasses != null && usedAlarmClasses.Length > 0)
                {
                    string stDeclAlarmClass = "\t{0} : ARRAY [0..{1}] OF POINTER TO {2}AlarmClass;";
                    // When GE_V35_10 holds, the class array holds IAlarmClass references instead
                    // of pointers. FB_Init switches from ADR(...) to direct assignment under the
                    // same condition, so the two must change together. For example, 3 classes give
                    // ARRAY [0..2].
                    if (CompilerVersions.GE_V35_10)
                        stDeclAlarmClass = "\t{0} : ARRAY [0..{1}] OF {2}IAlarmClass;";

                    arrayOfAlarmClasses = string.Format(stDeclAlarmClass
                                                        , "__genArrAlarmClasses"
                                                        , usedAlarmClasses.Length - 1
                                                        , "AlarmManager.");
                }

                string storageDefinition = string.Empty;
                // The storage FB instance is declared only when a single storage object was
                // adopted. m_bExistsAlarmStorage below is initialised from the same null check.
                if (_storageObject != null)
                {
                    storageDefinition = string.Format("{0} : {1};", GENERATED_ALARM_STORAGE_INSTANCE,
                        DatabaseFileAlarmStorageSTCodeGenerator.GetDatabaseFileAlarmStorageFbName(_storageObject.MetaObject.Name));

                    storageDefinition = string.Format("{0}{1}", CompatibilityAttributeDataserverIgnore, storageDefinition);
                }

                string storageAlarmArray = string.Empty;
                string latchVariableArray = string.Empty;
                string attrDSIgnore = string.Format("{{attribute '{0}'}}", "DataSourceIgnore");
                // Both arrays exist only when GE_V35_8 holds and at least one alarm archives. For
                // example, 3 archiving alarms with at most 4 latch variables give
                // m_AlarmStorageQueue : ARRAY[0..2] and m_aLatchVariables : ARRAY [0..2] OF ARRAY
                // [1..4]. FB_Init uses the same two numbers.
                if (CompilerVersions.GE_V35_8 && 0 < _iCountAlarmsWithStorage)
                {
                    storageAlarmArray = string.Format(@"
	                        {0}
	                        m_AlarmStorageQueue	: ARRAY[0..{1}] OF {2};
                        ", attrDSIgnore, _iCountAlarmsWithStorage - 1, _libraryIdentifiers.AlarmStorageRow);

                    // The latch array is declared only when the maximum latch count is positive,
                    // matching the FOR loop condition in FB_Init.
                    if (0 < _iMaxCountLatchVariables)
                    {
                        latchVariableArray = string.Format(@"
	                            {0}
	                            m_aLatchVariables : ARRAY [0..{1}] OF ARRAY [1..{2}] OF {3};
                            ", attrDSIgnore, _iCountAlarmsWithStorage - 1, _iMaxCountLatchVariables, _libraryIdentifiers.LatchVariable);
                    }
                }                

                // Every full generation declares the InhibitOnlineChange instance with the
                // DataSourceIgnore attribute, using the FB name chosen by the inhibit generator.
                string notSavedVariables = string.Format(@"
                        {{implicit on}}
                        {0}
	                    gen_Instance_InhibitOnlineChange : {1};
	                    {{implicit off}}
                    ", attrDSIgnore, _inhibitOnlineChangeGenerator.InhibitOnlineChangeFbName);

                // Placeholder {9} receives a bool, which string.Format renders as True or False.
                // Placeholder {6} is the group count minus one, the bound of gen_Arr, which
                // FB_Init fills by enum member and hands to m_paitfAlarmGroups.
                return string.Format(
@"{{implicit on}}
{0}
{1}FUNCTION_BLOCK {2} EXTENDS {3}StandardAlarmConfiguration IMPLEMENTS {3}IAlarmConfiguration
{{implicit off}}
VAR_INPUT
{4}
	m_bExistsAlarmStorage : BOOL := {9};
END_VAR
VAR
{5}
gen_Arr : ARRAY[0..{6}] OF {3}IAlarmGroup;
{7}
{8}
{10}
{11}
{12}
END_VAR
", CompatibilityAttributeDataserverLanguageModelProvider, _alarmConfigurationObject.MessageGuidPragma, AlarmConfigurationFbName, "AlarmManager.", 
    alarmClassDeclaration, alarmGroupDeclarations, _alarmGroups.Length - 1,
    arrayOfAlarmClasses, storageDefinition ?? string.Empty, _storageObject != null,
    storageAlarmArray, latchVariableArray, notSavedVariables
);
            }
        }
        private string FbImplementation
        {
            get
            {
                return string.Format("{0};\n", _alarmConfigurationObject.MessageGuidPragma);
            }
        }
        private string MethodFbInitDeclaration
        {
            get
            {
                string varSection = string.Empty;
                // The loop variable i is declared only when GE_V35_8 holds, the same condition
                // under which FB_Init may emit its FOR loop over m_AlarmStorageQueue.
                if (CompilerVersions.GE_V35_8)
                {
                    varSection = "VAR i : INT; END_VAR";
                }
                // bInCopyCode is declared here because the storage task snippet tests it.
                // FB_Reinit calls FB_Init(FALSE, FALSE), passing both inputs as false.
                return string.Format("{0}METHOD {1} : BOOL\r\nVAR_INPUT\r\n\tbInitRetains : BOOL;\r\n\tbInCopyCode : BOOL;\r\nEND_VAR\r\n{2}", _alarmConfigurationObject.MessageGuidPragma, METHOD_FB_INIT, varSection);
            }
        }
        private string MethodFbInitImplementation
        {
            get
            {
                StringBuilder sbMethodFBInit = new StringBuilder();

                string alarmGroupInstance = null;
                // Fetched once because every group assignment below uses the same enum type name.
                string alarmGroupEnumName = _alarmGroupEnumGenerator.EnumName;

                // An id generator overflow is reported as a compile error at an invalid editor
                // position, ahead of all group code.
                if (_alarmConfigurationObject.IdGenOverflow)
                {
                    sbMethodFBInit.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColInvalid));
                    sbMethodFBInit.AppendLine(Utils.GetCompileErrorPragma(Strings.AlarmConfigurationIdGenOverflow_Error));
                }

                for (int i = 0; i < _alarmGroups.Length; i++)
                {                    
                    if (0 < i)
                        sbMethodFBInit.AppendLine();

                    alarmGroupInstance = AlarmGroupSTCodeGenerator.GetAlarmGroupFbInstanceName(_alarmGroups[i].MetaObject.Name);
                    // gen_Arr is indexed by the group's enum member rather than by loop position,
                    // so the member names must come from the same group enum generator that emits
                    // the enum.
                    sbMethodFBInit.AppendFormat("\tgen_Arr[{0}.{1}] := {2};"
                                                , alarmGroupEnumName
                                                , _alarmGroupEnumGenerator.GetEnumMemberName(_alarmGroups[i])
                                                , alarmGroupInstance);

                    if (CompilerVersions.GE_V35_9_50) // _ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_9_50_
                    {
                        sbMethodFBInit.AppendFormat(@"  {{IF defined(variable:_ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_9_50_)}}
	                                            {0}.SetID({1}.{2});
                                            {{END_IF}}
                                        ", alarmGroupInstance, alarmGroupEnumName, _alarmGroupEnumGenerator.GetEnumMemberName(_alarmGroups[i]));
                    }

                    bool alarmStorageNotConfigured=false;

                    IAlarmStorageObject mayBeAlarmStorage = null;
                    // There are four outcomes for a group's storage. The lookup may throw
                    // (not-found error), return null (archiving check), or return a storage while
                    // _storageObject is null (not-found error). Otherwise the group is wired to
                    // gen_Storage.
                    try
                    {
                        mayBeAlarmStorage = _alarmGroups[i].GetAlarmStorage(_alarmGroups[i].MetaObject.ProjectHandle);
                    }
                    catch (AlarmStorageNotFoundException)
                    {
                        alarmStorageNotConfigured = true;
                        sbMethodFBInit.Append(_alarmGroups[i].MessageGuidPragma);
                        sbMethodFBInit.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColAlmStorage));
                        sbMethodFBInit.AppendLine(Utils.GetCompileErrorPragma(Strings.AlarmStorageObjectNotFound_Error));
                    }

                    // The archiving check runs only when the lookup returned null without
                    // throwing, so a group whose lookup failed gets just one storage error.
                    if (mayBeAlarmStorage == null)
                    {
                        //only if there is no alarm storage, check whether this alarm group contains alarms that need archiving
                        if (!alarmStorageNotConfigured)
                        {
                            int iCurrentProjectHandle = _alarmGroups[i].MetaObject.ProjectHandle;
                            IAlarm[] alarms = _alarmGroups[i].Alarms;

                            //check whether there is an alarm that needs archiving
                            bool bAlarmNeedsArchiving = false;
                            string strAlarmWithTransition = null;

                            if (alarms != null)
                            {
                                // The loop stops at the first alarm whose class archives, and
                                // strAlarmWithTransition then holds that alarm's ID. Alarms whose
                                // class cannot be found are skipped without setting the flag.
                                for (int j = 0; j < alarms.Length && !bAlarmNeedsArchiving; j++)
                                {
                                    try
                                    {                                        
                                        IAlarmClassObject alarmClass;
                                        var alarm4 = alarms[j] as IAlarm4;
                                        if (alarm4 != null)
                                        {
                                            // ApplicationGuid is passed for IAlarm4 alarms; older
                                            // alarm interfaces resolve their class by project
                                            // handle alone.
                                            alarmClass = alarm4.GetAlarmClass2(iCurrentProjectHandle, ApplicationGuid);
                                        }
                                        else
                                        {
                                            alarmClass = alarms[j].GetAlarmClass(iCurrentProjectHandle);
                                        }

                                        bAlarmNeedsArchiving = alarmClass != null && alarmClass.Archiving;
                                        strAlarmWithTransition = alarms[j].ID;
                                    }
                                    catch(AlarmClassNotFoundException)
                                    {
                                        // if alarm class is not found we ignore it for now
                                    }
                                }
                            }
                            //if one needs archiving add error
                            if (bAlarmNeedsArchiving)
                            {
                                // An archiving alarm in a group without storage is reported under
                                // the group's message GUID at the storage position. The message
                                // names the group and the first archiving alarm found.
                                sbMethodFBInit.Append(_alarmGroups[i].MessageGuidPragma);
                                sbMethodFBInit.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColAlmStorage));
                                sbMethodFBInit.AppendLine(
                                    Utils.GetCompileErrorPragma(string.Format(Strings.NoAlarmStorageConfigured_Error,
                                                                _alarmGroups[i].MetaObject.Name, strAlarmWithTransition)));
                            }
                        }
                    }
                    else
                    {
                        // A group references a storage, but the constructor adopted none because
                        // zero or several storage objects exist under the configuration.
                        if (_storageObject == null)
                        {
                            //This should only happen when generating before compile code during buildup of to-be-generated-fb pou's.
                            //in this case, there might be objects not taken into account ...
                            //So this is not straight a user error.
                            sbMethodFBInit.Append(_alarmGroups[i].MessageGuidPragma);
                            sbMethodFBInit.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColAlmStorage));
                            sbMethodFBInit.AppendLine(Utils.GetCompileErrorPragma(Strings.AlarmStorageObjectNotFound_Error));
                        }
                        else
                        {
                            // The two flags on gen_Storage are assigned again for each group that
                            // has storage; the values come from the configuration, so the repeats
                            // are identical. The group's m_itfAlarmStorage is then pointed at
                            // gen_Storage.
                            sbMethodFBInit.AppendFormat("\t{0}.ChangeStateToNormal := {1};", GENERATED_ALARM_STORAGE_INSTANCE, _alarmConfigurationObject.ChangeStateToNormal ? "TRUE" : "FALSE");
                            sbMethodFBInit.AppendFormat("\t{0}.AssignInactiveTimestamps := {1};", GENERATED_ALARM_STORAGE_INSTANCE, _alarmConfigurationObject.AssignInactiveTimestamps ? "TRUE" : "FALSE");
                            sbMethodFBInit.AppendFormat("\t{0}.m_itfAlarmStorage := {1};", alarmGroupInstance, GENERATED_ALARM_STORAGE_INSTANCE);
                        }
                    }                    
                }

                string alarmGroupAssignmentCode = sbMethodFBInit.ToString();

                // A second pass over the groups builds the per-alarm pointer assignments, kept
                // separate from the group code so that they follow the group array setup.
                StringBuilder sbSetArrayPointer = new StringBuilder();
                for (int i = 0; i < _alarmGroups.Length; i++)
                {                    
                    if (_alarmGroups[i].Alarms != null)
                    {
                        // Events and other alarms are numbered separately within a group, and both
                        // counters start at -1. For observation types [Event, Alarm, Event], slot
                        // 0 points to gen_ArrAllEvents[0], slot 1 to gen_ArrAllAlarms[0] and slot
                        // 2 to gen_ArrAllEvents[1].
                        int iCountAlarmOnlyPlaceHolder = -1;
                        int iCountEventsPlaceHolder = -1;

                        IAlarm[] alarms = _alarmGroups[i].Alarms;

                        alarmGroupInstance = AlarmGroupSTCodeGenerator.GetAlarmGroupFbInstanceName(_alarmGroups[i].MetaObject.Name);

                        for (int j = 0; j < alarms.Length; j++)
                        {
                            IObservationType observationType = alarms[j].ObservationType;

                            int iCurrentIndex = 0;
                            string strCurrentArrayName = string.Empty;

                            // An alarm without an observation type gets no pointer assignment and
                            // advances neither counter.
                            if (observationType != null)
                            {
                                if (ObservationType.Event == observationType.Type)
                                {
                                    iCountEventsPlaceHolder++;
                                    iCurrentIndex = iCountEventsPlaceHolder;
                                    strCurrentArrayName = "gen_ArrAllEvents";
                                }
                                else
                                {
                                    iCountAlarmOnlyPlaceHolder++;
                                    iCurrentIndex = iCountAlarmOnlyPlaceHolder;
                                    strCurrentArrayName = "gen_ArrAllAlarms";
                                }
                                // The left index is the alarm's position j in the group and the
                                // right index is its position within its event or alarm list. For
                                // example: gen_ArrTemp[2] := ADR(inst.gen_ArrAllEvents[1]).
                                sbSetArrayPointer.AppendFormat("\t{0}{1}[{2}] := ADR({3}.{4}[{5}]);"
                                                                    , GENERATED_ALARMGROUP_ARRAY_PREFIX
                                                                    , _alarmGroups[i].MetaObject.Name
                                                                    , j
                                                                    , alarmGroupInstance
                                                                    , strCurrentArrayName
                                                                    , iCurrentIndex);
                                sbSetArrayPointer.AppendLine();
                            }
                        }
                    }
                }

                // The mapping from full class names to internal ids, held by the instance manager;
                // it is null when there is no manager.
                var alarmClassIdMapping = _alarmConfigurationObject.AlarmInstanceManager?.AlarmClassIdMapping;

                AlarmClassObject[] alarmClasses = DetermineUsedAlarmClasses(_alarmConfigurationObject.MetaObject.ProjectHandle);
                if (alarmClasses != null && alarmClasses.Length > 0)
                {
                    sbSetArrayPointer.AppendLine("{implicit on}");
                    for (int i = 0; i < alarmClasses.Length; i++)
                    {
                        if (0 < i)
                            sbSetArrayPointer.AppendLine();
                        string toUse = "\t__genArrAlarmClasses[{0}] := ADR({1});";
                        if (CompilerVersions.GE_V35_10)
                            toUse = "\t__genArrAlarmClasses[{0}] :={1};";

                        // Both names are built with index i into the parallel namespace array. The
                        // full name is the key for AlarmClassIdMapping, and the instance name
                        // refers to the class's GVL instance.
                        var fullAlarmClassName = GetFullAlarmClassName(alarmClasses, _usedAlarmClassesNamespaces, i);
                        var instanceName = GetAlarmClassInstanceName(alarmClasses[i], _usedAlarmClassesNamespaces[i]);
                        var internalID = alarmClasses[i].InternalID;

                        // Only classes with an empty parent GUID look up their id in the mapping;
                        // all other classes keep their own InternalID.
                        if (alarmClasses[i].MetaObject.ParentObjectGuid == System.Guid.Empty) // no alarm instance
                        {
                            // internal id could be changed by the alarm instance manager without notifying the class object
                            if (alarmClassIdMapping != null 
                                && alarmClassIdMapping.ContainsKey(fullAlarmClassName))
                            {
                                // The mapped id replaces the class object's InternalID because the
                                // instance manager may renumber classes without updating the class
                                // object.
                                internalID = (uint)alarmClassIdMapping[fullAlarmClassName];
                            }
                            else
                            {
                                // this could happen if an alarm class without alarm instance is added (or until the next alarm instance update)
                                var alarmInstanceManager = _alarmConfigurationObject.AlarmInstanceManager;
                                // An unmapped class is an error only when a manager exists and is
                                // not currently updating instances. With no manager, or during an
                                // update, the class's own InternalID is used and no error is
                                // written.
                                if (alarmInstanceManager != null && !alarmInstanceManager.UpdatingAlarmInstances)
                                {
                                    sbSetArrayPointer.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColInvalid));
                                    sbSetArrayPointer.AppendLine(Utils.GetCompileErrorPragma(Strings.UnknownAlarmClassDetected_Error));
                                }
                            }
                        }

                        // Each class is first given its internal id and then stored in
                        // __genArrAlarmClasses[i], using ADR(...) or direct assignment depending
                        // on GE_V35_10.
                        sbSetArrayPointer.AppendFormat("{0}.SetInternalID({1});", instanceName, internalID);
                        sbSetArrayPointer.AppendFormat(toUse, i, instanceName);
                    }
                    // The configuration's class array and count are set after all entries are
                    // filled. The count equals the declared array length, for example 3 for ARRAY
                    // [0..2].
                    sbSetArrayPointer.AppendLine("	m_paitfAlarmClasses := ADR(__genArrAlarmClasses);");
                    sbSetArrayPointer.AppendFormat("	m_iCountAlarmClasses := {0};", alarmClasses.Length);
                    sbSetArrayPointer.AppendLine();
                    sbSetArrayPointer.AppendLine("{implicit off}");
                }

                string onlyPreviewWarning = string.Empty;
                if (!CompilerVersions.GE_V35)
                {
                    onlyPreviewWarning = string.Format("{{warning '{0}' show_compile}}\n", Strings.OnlyPreview_Warning);
                }

                string initAlarmStorageQueue = string.Empty;
                string initLatchVariablePointers = string.Empty;
                // Uses the same condition as FbDeclaration, so the queue and latch arrays are
                // initialised only when they are declared. Init gets the queue address and its
                // length, for example 3.
                if (CompilerVersions.GE_V35_8 && 0 < _iCountAlarmsWithStorage)
                {
                    initAlarmStorageQueue = string.Format(@"
                            {0}.g_AlarmStorageQueue.Init(ADR(m_AlarmStorageQueue), {1});
                            ",  _libraryIdentifiers.AlarmGlobals, _iCountAlarmsWithStorage);

                    if (0 < _iMaxCountLatchVariables)
                    {
                        // The FOR loop runs from 0 to count minus 1, linking row i to
                        // m_aLatchVariables[i] and recording the shared latch count. With 3 rows
                        // and 4 latches it runs for i = 0, 1 and 2, each row getting 4.
                        initLatchVariablePointers = string.Format(@"
                                FOR i := 0 TO {0} DO
	                                m_AlarmStorageQueue[i].pLatchVariables := ADR(m_aLatchVariables[i]);
	                                m_AlarmStorageQueue[i].usiCountLatchVariables := {1};
                                END_FOR
                                ", (_iCountAlarmsWithStorage - 1), _iMaxCountLatchVariables);
                    }
                }

                string initAlarmStorageTask = GenerateAlarmStorageTaskInitialization();
                string uniqueIdErrorMsgAssignment = GenerateUniqueIdErrorMessages(alarmClasses);
                
                return string.Format(@"{0}{1}
	m_paitfAlarmGroups := ADR(" + GENERATED_ALARMGROUP_ARRAY_PREFIX + @");
	m_iCountAlarmGroups := {2};
	{3}AlarmGlobals.g_AlarmHandler.RegisterAlarmConfiguration(THIS^);
	{4}
	{5}{6}{7}{8}{9}{10}", _alarmConfigurationObject.MessageGuidPragma, alarmGroupAssignmentCode, _alarmGroups.Length, "AlarmManager.",
    sbSetArrayPointer.ToString(), onlyPreviewWarning, initAlarmStorageQueue, initLatchVariablePointers, MaxSortingLimitAssignment,
    initAlarmStorageTask, uniqueIdErrorMsgAssignment);
            }
        }

        private string GetFullAlarmClassName(AlarmClassObject[] alarmClasses, string[] usedAlarmClassesNamespaces, int i)
        {
            // Returns the plain name when the namespace at i is null or empty, and
            // 'Namespace.Name' otherwise; for example 'Lib' and 'Cls' give 'Lib.Cls'. This is the
            // key format used with AlarmClassIdMapping.
            var fullAlarmClassName = alarmClasses[i].MetaObject.Name;
            if (!string.IsNullOrEmpty(usedAlarmClassesNamespaces[i]))
                fullAlarmClassName = $"{usedAlarmClassesNamespaces[i]}.{fullAlarmClassName}";
            return fullAlarmClassName;
        }

        /// <summary>
        ///  Generates code to assign the maximum limit for the alarm history sorting
        /// </summary>
        private string MaxSortingLimitAssignment
        {
            get
            {
                // Reads the limit from this configuration's target settings. A value of 0 means
                // the target has no such setting and the library default stays in force.
                int maxNumOfAlarms = LocalTargetSettings.SortingMaxNumOfAlarmsForHistoryHelp(AlarmCommon.GetTargetSettings(this._alarmConfigurationObject));

                if (maxNumOfAlarms != 0) // 0: no feature available, keep default limitation
                {
                    string storageLocalLimit = "AlarmManager.AlarmGlobals.g_AlarmLocalStorageLimit._uxiLimit";
                    return string.Format("{{IF defined(variable:{0})}} {1} := {2}; {{END_IF}}\r\n", storageLocalLimit, storageLocalLimit, maxNumOfAlarms);
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Generates the ST Code for the task initialization.
        /// <para>
        /// Returns an empty string if the storage task is not active.
        /// </para>
        /// </summary>
        /// <returns>Generated ST snippet.</returns>
        private string GenerateAlarmStorageTaskInitialization()
        {
            if (_alarmConfigurationObject.StorageTaskActive == false)
                return string.Empty;

            string stErrorMsg;
            bool bSettingsValid = ValidateTaskSettings(out stErrorMsg);
            if (!bSettingsValid)
                return stErrorMsg;

            StringBuilder sbTaskInit = new StringBuilder();
            //only assign on initialization not copycode
            sbTaskInit.AppendLine("IF NOT bInCopyCode THEN");
            // Calls InitStorageTaskInfo on __Alm__GVL.g_inst with priority and interval; for
            // example, priority 10 and interval 100 give 'InitStorageTaskInfo(10, 100);'.
            sbTaskInit.AppendLine(string.Format("\t{0}.{1}.{2}({3}, {4});"
                                                , AlarmConfigurationGvlName
                                                , AlarmConfigurationGlobalInstance
                                                , "InitStorageTaskInfo"
                                                , _alarmConfigurationObject.StorageTaskPriority
                                                , _alarmConfigurationObject.StorageTaskInterval));
            sbTaskInit.AppendLine("END_IF");
            return sbTaskInit.ToString();
        }

        /// <summary>
        /// Checks for duplicate alarm classes and alarm groups.
        /// Requirement: IDs are fix, so no need to determine and validate it before here.
        /// </summary>
        /// <param name="usedAlarmClasses"></param>
        /// <returns></returns>
        private string GenerateUniqueIdErrorMessages(AlarmClassObject[] usedAlarmClasses)
        {
            // Nothing is checked while the instance manager is updating instances, matching the
            // suppression in FB_Init's class loop.
            IAlarmInstanceManager alarmInstanceManager = _alarmConfigurationObject.AlarmInstanceManager;
            if (alarmInstanceManager != null
              && alarmInstanceManager.UpdatingAlarmInstances)
                return string.Empty;

            StringBuilder sbMessageIDAssignments = new StringBuilder();

            // find duplicates
            DuplicateAlarmObjectFinder.FindDuplicateAlarmClasses(_alarmConfigurationObject.MetaObject, usedAlarmClasses, out IEnumerable<AlarmConfigurationChildObject> duplicateAlarmClasses, out IEnumerable<AlarmConfigurationChildObject> uniqueUsedAlarmClasses);

            // set error messages
            if (uniqueUsedAlarmClasses.Any())
            {
                // check mapping for generated numbers
                if (alarmInstanceManager?.AlarmClassIdMapping != null)
                {
                    // For each unique class, finds the index of the first used class with the same
                    // InternalID. When that class's full name is missing from the mapping, a
                    // duplicate-class error is written. This check runs only when a manager with a
                    // mapping exists.
                    var checkClassIds = uniqueUsedAlarmClasses.Select(cls // get int for duplicate class
                        => usedAlarmClasses.ToList().FindIndex(usedCls => usedCls.InternalID == ((AlarmClassObject)cls).InternalID));

                    foreach (var usedClassKey in checkClassIds)
                    {
                        var fullAlarmClassName = GetFullAlarmClassName(usedAlarmClasses, _usedAlarmClassesNamespaces, usedClassKey);
                        if (!alarmInstanceManager.AlarmClassIdMapping.ContainsKey(fullAlarmClassName))
                        {
                            sbMessageIDAssignments.AppendLine(Utils.GetErrorPositionPragma(EditorPosition.LineColInvalid));
                            var errorMsg = string.Format(Strings.DuplicateAlarmClassDetected_Error, usedAlarmClasses[usedClassKey].MetaObject.Name);
                            sbMessageIDAssignments.AppendLine(Utils.GetCompileErrorPragma(errorMsg));
                        }
                    }
                }
            }

            var duplicateAlarmGroups = DuplicateAlarmObjectFinder.FindDuplicateAlarmGroups(_alarmGroups);
            foreach (var duplicateObject in duplicateAlarmGroups.Concat(duplicateAlarmClasses))
            {
                EditorPosition varPos;
                if (duplicateObject is IAlarmClassObject)
                    varPos = EditorPosition.LineColAlmClasses;
                else if (duplicateObject is IAlarmGroupObject)
                    varPos = EditorPosition.LineColAlmGroup;
                else
                    continue;
                var messageGuidPragma = duplicateObject.MessageGuidPragma;
                var pragma = Utils.GetErrorPositionPragma(varPos);
                var errorMsg = Utils.GetCompileErrorPragma(string.Format(Strings.AlarmObjectInternalIDNotUnique_Error, duplicateObject.MetaObject.Name));
                sbMessageIDAssignments.AppendLine(messageGuidPragma + pragma + errorMsg);
            }

            return sbMessageIDAssignments.ToString();
        }

        /// <summary>
        /// Validates if the task settings are valid.
        /// </summary>
        /// <param name="stErrorMsg">Generated ST snippet.</param>
        /// <returns>
        /// 	<c>true</c> if the task settings are valid 
        ///     otherwise <c>false</c>.
        /// </returns> 
        private bool ValidateTaskSettings(out string stErrorMsg)
        {
            // stErrorMsg stays empty on success. Interval and priority are checked independently,
            // and if either fails, one combined error is produced.
            stErrorMsg = "";
            AlarmSettingsCheck alarmSettingsCheck = new AlarmSettingsCheck();

            bool bConfigTaskInterval = (alarmSettingsCheck.CheckTaskInterval(_alarmConfigurationObject.StorageTaskInterval) == AlarmSettingsCheckError.Ok);

            bool bConfigTaskPrio = (alarmSettingsCheck.CheckTaskPriority(_alarmConfigurationObject.StorageTaskPriority) == AlarmSettingsCheckError.Ok);

            if (bConfigTaskInterval && bConfigTaskPrio)
                return true;

            StringBuilder sbTaskInit = new StringBuilder();
            // The error is placed at the alarm task subelement at offset 0,0, so the editor points
            // to the task settings.
            EditorPosition iPos = Utils.EditorPositionCalculator.CalculateEditorPosition(
                EmbeddedSubelement.AlarmTask,
                0,
                0);
            sbTaskInit.AppendLine(Utils.GetErrorPositionPragma(iPos));
            sbTaskInit.AppendLine(Utils.GetCompileErrorPragma(Strings.AlarmSettingsError));
            stErrorMsg = sbTaskInit.ToString();
            return false;
        }

        private string MethodFbReinitDeclaration
        {
            get
            {
                // FB_Reinit takes no inputs, unlike FB_Init and FB_Exit.
                return string.Format("{0}METHOD {1} : BOOL", _alarmConfigurationObject.MessageGuidPragma, METHOD_FB_REINIT);
            }
        }
        private string MethodFbReinitImplementation
        {
            get
            {
                LStringBuilder sbMethodFbReinit = new LStringBuilder();

                // Re-runs FB_Init with bInitRetains and bInCopyCode both FALSE, so the storage
                // task info is set again. It then clears the metadata and storage flags,
                // re-registers clients and signals OnlineChangeDone to the queue before
                // NotifyReinitDone.
                sbMethodFbReinit.AppendLine("FB_Init(FALSE, FALSE);");
                sbMethodFbReinit.AppendLine( _libraryIdentifiers.AlarmGlobals +".g_xMetaDataFileCreated := FALSE;");
                sbMethodFbReinit.AppendLine(_libraryIdentifiers.AlarmSyncGlobals + ".bAlarmStorageInitialized := FALSE;");
                sbMethodFbReinit.AppendLine(_libraryIdentifiers.AlarmGlobals +".g_AlarmHandler_Inst.ReRegisterClients();");
                sbMethodFbReinit.AppendLine(_libraryIdentifiers.AlarmGlobals + ".g_AlarmStorageQueue.OnlineChangeDone();");
                sbMethodFbReinit.AppendLine("NotifyReinitDone();");

                return sbMethodFbReinit.ToString();
            }
        }
        private string MethodFbExitDeclaration
        {
            get
            {
                return string.Format(
@"{0}METHOD {1} : BOOL
VAR_INPUT
	bInCopyCode : BOOL;
END_VAR", _alarmConfigurationObject.MessageGuidPragma, METHOD_FB_EXIT);
            }
        }
        private string MethodFbExitImplementation
        {
            get
            {
                LStringBuilder sbMethodFbExit = new LStringBuilder();
                sbMethodFbExit.AppendLine(
                    string.Format(@"{{IF defined(variable:_ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_6_0_)}}
                        {0}.g_AlarmHandler.UnregisterAlarmConfiguration(THIS^);
                    {{END_IF}}", _libraryIdentifiers.AlarmGlobals));
                // When exiting for a copy, the storage queue is told to prepare for online change;
                // FB_Reinit later signals OnlineChangeDone on the same queue.
                sbMethodFbExit.AppendLine(@"IF bInCopyCode THEN 
	" + _libraryIdentifiers.AlarmGlobals + @".g_AlarmStorageQueue.OnlineChangePrepare();
END_IF");
                return sbMethodFbExit.ToString();
            }
        }
        private string MethodGetStorageDeclaration
        {
            get
            {
                return string.Format("{0}METHOD {1} : {2}IDatabaseFileAlarmStorage\r\n"
                    , _alarmConfigurationObject.MessageGuidPragma
                    , METHOD_GET_STORAGE
                    , "AlarmManager.");
            }
        }
        private string MethodGetStorageImplementation
        {
            get
            {
                string methodGetStorageImpl = string.Empty;
                // Without an adopted storage object the method body is empty and GetStorage
                // assigns no result.
                if (_storageObject != null)
                {
                    methodGetStorageImpl = string.Format("{0} := {1};", METHOD_GET_STORAGE, GENERATED_ALARM_STORAGE_INSTANCE);
                }
                return methodGetStorageImpl;
            }
        }

        private string MethodHasStorageDeclaration
        {
            get
            {
                return string.Format("{0}METHOD {1} : BOOL\r\n", _alarmConfigurationObject.MessageGuidPragma, METHOD_HAS_STORAGE);
            }
        }

        private string MethodHasStorageImplementation
        {
            get
            {
                // Returns the input m_bExistsAlarmStorage, which FbDeclaration initialises from
                // whether a storage object was adopted.
                return string.Format("{0} := m_bExistsAlarmStorage;", METHOD_HAS_STORAGE);
            }
        }

        private string MethodRegisterVariablesDeclaration
        {
            get
            {
                return string.Format("{0}METHOD {1}\r\n", _alarmConfigurationObject.MessageGuidPragma, METHOD_REGISTER_VARIABLES);
            }
        }
        private string MethodRegisterVariablesImplementation
        {
            get
            {
                StringBuilder sbMethodRegisterVars = new StringBuilder();
                // The whole registration sits inside IF defined for g_Datasources, so it compiles
                // to nothing without that global. Each referenced variable path becomes one
                // UseData call taking the address of its name as a string literal.
                sbMethodRegisterVars.AppendLine("{IF defined (variable:g_Datasources)}");
                sbMethodRegisterVars.AppendLine(" g_Datasources.BeginDataConfiguration(TRUE);");
                // enlist all variables
                foreach (var variable in DetermineReferencedVariables())
                    sbMethodRegisterVars.AppendLine(string.Format("   g_Datasources.UseData(ADR('{0}'));", variable));
                // The UseData calls are bracketed by BeginDataConfiguration(TRUE) and
                // EndDataConfiguration().
                sbMethodRegisterVars.AppendLine(" g_Datasources.EndDataConfiguration();");
                sbMethodRegisterVars.AppendLine("{END_IF}");
                return sbMethodRegisterVars.ToString();
            }
        }

        /// <summary>
        /// Evaluates to '__Alm__GVL'. Together with g_inst it forms __Alm__GVL.g_inst, the path
        /// used by the storage task, the after-download program and the online-change code.
        /// </summary>
        internal static string AlarmConfigurationGvlName
        {
            get
            {
                //this could be the same for every alarm configuration of course, ... but an extra gvl for every alarm configuration
                //makes the distinction in e.g. monitoring easier.
                return string.Format("{0}_GVL", "__Alm_");
            }
        }

        internal static string AlarmConfigurationGvlConstantsName
        {
            get
            {
                // The constant name of the constants GVL, also used as the name input of that
                // GVL's name-based GUID.
                return "__Alm_Constants_GVL";
            }
        }

        internal static string AlarmConfigurationGlobalInstance
        {
            get
            {
                return "g_inst";
            }
        }

        /// <summary>
        /// This and the other DataSource compatibility attributes are emitted only when GE_V35_1
        /// holds and GE_V35_17 does not. Otherwise they return an empty string, so callers can
        /// write them unconditionally.
        /// </summary>
        private string CompatiblityAttributeDataserverExtensionProvider
        {
            get
            {
                string attr = string.Empty;
                if (CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17)
                {
                    attr = string.Format("{{attribute '{0}' := 'C3451056-3EA6-4499-8363-7BEDCD54174F'}}", "DataSourceExtensionProvider");
                }
                return attr;
            }
        }

        private string CompatibilityAttributeDataserverHiddenItem
        {
            get
            {
                string attr = string.Empty;
                if (CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17)
                {
                    attr = string.Format("{{attribute '{0}'}}", "DataSourceHiddenItem");
                }
                return attr;
            }
        }

        private string CompatibilityAttributeDataserverAlarmConfiguration
        {
            get
            {
                string attr = string.Empty;
                if (CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17)
                {
                    attr = string.Format("{{attribute '{0}'}}", "AlarmConfiguration");
                }
                return attr;
            }
        }

        private string CompatibilityAttributeDataserverIgnore
        {
            get
            {
                string attr = string.Empty;
                if (CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17)
                {
                    attr = string.Format("{{attribute '{0}'}}", "DataSourceIgnore");
                }
                return attr;
            }
        }

        private string CompatibilityAttributeDataserverForceSignature
        {
            get
            {
                string attr = string.Empty;
                if (CompilerVersions.GE_V35_1 && !CompilerVersions.GE_V35_17)
                {
                    attr = string.Format("{{attribute '{0}'}}", "DataSourceForceSignature");
                }
                return attr;
            }
        }

        private string GvlDeclaration
        {
            get
            {
                return string.Format(@"VAR_GLOBAL
	{{implicit on}}
    {0}
    {1}
	{2} : {3};
	{{implicit off}}
END_VAR", CompatibilityAttributeDataserverHiddenItem, CompatiblityAttributeDataserverExtensionProvider, AlarmConfigurationGlobalInstance, AlarmConfigurationFbName);
            }
        }
        /// <summary>
        /// Resolves the checksum for the current alarm instance manager (if existing).
        /// </summary>
        internal long CalculateObjectContentCRC()
        {
            // Checksums the instance manager's archivable content with a fresh binary archive
            // writer and returns 0 when there is no manager. The value becomes the
            // __alarmConfigChecksum constant.
            if (_alarmConfigurationObject.AlarmInstanceManager != null)
                return ChecksumTools.ObjectContentChecksum.CalculateObjectChecksum(_alarmConfigurationObject.AlarmInstanceManager as IArchivable,
                    APEnvironment.CreateBinaryArchiveWriter(), null);

            return 0;
        }

        private string GvlConstantsDeclaration
        {
            get
            {
                string defMaxLatchVariables, defCountAlarms, defCountAlarmGroups, defConfigChecksum;
                int maxCountAlarms=0;
                // MAX_LATCH_VARIABLES comes from AlarmCommon.CountAllMaxLatchVariables and does
                // not use _iMaxCountLatchVariables. ALL_ALARM_COUNT is _iCountAlarms, which is 0
                // unless GE_V35_8 held in the constructor.
                defMaxLatchVariables = string.Format("{0} : UINT := {1};", "MAX_LATCH_VARIABLES", AlarmCommon.CountAllMaxLatchVariables(_alarmConfigurationObject, out maxCountAlarms));
                defCountAlarms = string.Format("{0} : DINT := {1};", "ALL_ALARM_COUNT", _iCountAlarms);
                defCountAlarmGroups = string.Format("{0} : DINT := {1};", "ALL_ALARMGROUP_COUNT", _alarmGroups.Length);
                // The long checksum is written as decimal text into a UDINT constant.
                defConfigChecksum = string.Format("{0} : UDINT := {1};", "__alarmConfigChecksum", CalculateObjectContentCRC().ToString());

                return string.Format(@"VAR_GLOBAL CONSTANT
	{{implicit on}}
    {0}
	{1}
	{2}
	{3}
	{{implicit off}}
END_VAR", defMaxLatchVariables, defCountAlarms, defCountAlarmGroups, defConfigChecksum);
            }
        }

        private string GvlSuperGlobalConstantsDeclaration
        {
            get
            {
                string onlineChangeConstant = string.Empty;
                // __ALARM_ONLINE_CHANGE_LICENSE := 1 is declared only when online change is
                // supported; otherwise the constant block is empty.
                if (_onlineChangeLicensing.OnlineChangeSupported)
                    onlineChangeConstant = string.Format("{0} : INT := 1;", "__ALARM_ONLINE_CHANGE_LICENSE");
                return string.Format(@"VAR_GLOBAL CONSTANT
	{{implicit on}}
    {0}
	{{implicit off}}
END_VAR", onlineChangeConstant);
            }
        }

        #endregion

        /// <summary>
        /// Generates the specific language model snippet from the given list of code tables.
        /// </summary>
        /// <param name="codeTables">The list of code tables.</param>
        /// <returns>Language model snippet.</returns>
        protected override string GenerateLanguageModel(System.Collections.Generic.List<List<string>> codeTables)
        {
            // Writes a series of XML fragments without a root element into one string. Text passed
            // to WriteString is escaped, while the ST and XML from the helper generators go in
            // raw.
            StringWriter sw = null;
            XmlTextWriter xmlwriter = null;
            try
            {
                sw = new StringWriter();
                xmlwriter = new XmlTextWriter(sw);
                // Precompile mode writes the licensing GVL first, then the three enums unless in
                // licensing-only mode. None of this depends on the storage object.
                if (_bGenerateOnlyEnumsInPrecompileContext)
                {
                    GenerateLicensingLanguageModel(xmlwriter);

                    if (!_licensingOnly)
                    {
                        xmlwriter.WriteRaw(_alarmGroupEnumGenerator.GenerateCode(codeTables));

                        xmlwriter.WriteRaw(_alarmGroupInternalEnumGenerator.GenerateCode(codeTables));

                        xmlwriter.WriteRaw(_alarmClassInternalEnumGenerator.GenerateCode(codeTables));
                    }
                }
                else
                {
                    // Full mode writes the FB, its methods, the enums and the main GVL.
                    GenerateBeforeCompileOnlyLanguageModel(codeTables, xmlwriter);
                }

                // Outside licensing-only mode, both modes append the constants lists, the
                // inhibit-online-change FB, the after-download program and the after-online-change
                // function.
                if (!_licensingOnly)
                {
                    // this is used by the rest of the code, so generate it always
                    GenerateGVLAlarmsConstants(xmlwriter);
                    GenerateGVLAlarmsSuperGlobalConstants(xmlwriter);
                    GenerateInhibitOnlineChangeGeneratorCode(codeTables, xmlwriter);
                    GenerateCallAfterDownloadProgram(xmlwriter);
                    GenerateCallAfterOnlineChangeFunction(xmlwriter);
                }

            }
            finally
            {
                // StringWriter keeps its buffer after Close, so calling sw.ToString after the
                // finally block still returns the written text.
                if (xmlwriter != null)
                    xmlwriter.Close();
                if (sw != null)
                    sw.Close();
            }

            return sw.ToString();
        }

        private void GenerateBeforeCompileOnlyLanguageModel(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            // The FB pou uses the configuration's FbInstanceGuid as its id. Each method below
            // repeats that value as pou-id, which ties the method to this FB.
            xmlwriter.WriteStartElement("pou");
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
            xmlwriter.WriteAttributeString("name", AlarmConfigurationFbName);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(this.CompatibilityAttributeDataserverForceSignature);
            xmlwriter.WriteString(this.CompatibilityAttributeDataserverIgnoreParent);
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteRaw(this.FbDeclaration); //in fb
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("body");
            //ST language
            xmlwriter.WriteRaw(FbImplementation);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();

            //methods
            xmlwriter.WriteStartElement("method");
            // Each method has its own GUID from LanguageModelData, so its id stays the same
            // between generations.
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.MethodFB_InitGuid.ToString());
            xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
            xmlwriter.WriteAttributeString("name", METHOD_FB_INIT);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteRaw(MethodFbInitDeclaration);
            xmlwriter.WriteEndElement();
            // The method body goes through Utils.AddMethodImplementation together with codeTables
            // rather than a directly written body element.
            Utils.AddMethodImplementation(MethodFbInitImplementation, xmlwriter, codeTables);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("method");
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.MethodFB_ReinitGuid.ToString());
            xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
            xmlwriter.WriteAttributeString("name", METHOD_FB_REINIT);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteRaw(MethodFbReinitDeclaration);
            xmlwriter.WriteEndElement();
            Utils.AddMethodImplementation(MethodFbReinitImplementation, xmlwriter, codeTables);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("method");
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.MethodFB_ExitGuid.ToString());
            xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
            xmlwriter.WriteAttributeString("name", METHOD_FB_EXIT);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteRaw(MethodFbExitDeclaration);
            xmlwriter.WriteEndElement();
            Utils.AddMethodImplementation(MethodFbExitImplementation, xmlwriter, codeTables);
            xmlwriter.WriteEndElement();

            xmlwriter.WriteStartElement("method");
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.MethodGetStorageGuid.ToString());
            xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
            xmlwriter.WriteAttributeString("name", METHOD_GET_STORAGE);
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteRaw(MethodGetStorageDeclaration);
            xmlwriter.WriteEndElement();
            Utils.AddMethodImplementation(MethodGetStorageImplementation, xmlwriter, codeTables);
            xmlwriter.WriteEndElement();

            // HasStorage is emitted only when GE_V35_1 holds.
            if (CompilerVersions.GE_V35_1) // _ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_1_0_
            {
                xmlwriter.WriteStartElement("method");
                xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.MethodHasStorageGuid.ToString());
                xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
                xmlwriter.WriteAttributeString("name", METHOD_HAS_STORAGE);
                xmlwriter.WriteStartElement("interface");
                xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
                xmlwriter.WriteRaw(MethodHasStorageDeclaration);
                xmlwriter.WriteEndElement();
                Utils.AddMethodImplementation(MethodHasStorageImplementation, xmlwriter, codeTables);
                xmlwriter.WriteEndElement();
            }

            // RegisterVariables is emitted only when GE_V35_10 holds. Its id is derived from the
            // configuration GUID and the method name instead of being stored in LanguageModelData.
            if (CompilerVersions.GE_V35_10) // _ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_10_0_
            {
                // stable ID for `_register_variables`-call-pou
                Guid methodRegisterVarsAdditionalId = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, METHOD_REGISTER_VARIABLES, GuidHelper.UUIDVersion.Version5);

                xmlwriter.WriteStartElement("method");
                xmlwriter.WriteAttributeString("id", methodRegisterVarsAdditionalId.ToString());
                xmlwriter.WriteAttributeString("pou-id", _alarmConfigurationObject.LanguageModelData.FbInstanceGuid.ToString());
                xmlwriter.WriteAttributeString("name", METHOD_REGISTER_VARIABLES);
                xmlwriter.WriteStartElement("interface");
                xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
                xmlwriter.WriteRaw(MethodRegisterVariablesDeclaration);
                xmlwriter.WriteEndElement();
                Utils.AddMethodImplementation(MethodRegisterVariablesImplementation, xmlwriter, codeTables);
                xmlwriter.WriteEndElement(); //method
            }

            // The public group enum is written in every full generation; the internal group and
            // class enums only when GE_V35_3 holds.
            xmlwriter.WriteRaw(_alarmGroupEnumGenerator.GenerateCode(codeTables));
            if (CompilerVersions.GE_V35_3) // _ALARMMANAGER_VERSION_LARGEROREQUAL_3_5_3_0_
            {
                xmlwriter.WriteRaw(_alarmGroupInternalEnumGenerator.GenerateCode(codeTables));
                xmlwriter.WriteRaw(_alarmClassInternalEnumGenerator.GenerateCode(codeTables));
            }
            // The main GVL comes last; it declares g_inst, whose type is the FB written above.
            this.GenerateGVLAlarms(xmlwriter);
        }


        private void GenerateGVLAlarms(XmlTextWriter xmlwriter)
        {
            xmlwriter.WriteStartElement("global-interface");
            xmlwriter.WriteAttributeString("id", _alarmConfigurationObject.LanguageModelData.GVLGuid.ToString());
            xmlwriter.WriteAttributeString("name", AlarmConfigurationGvlName);
            xmlwriter.WriteStartElement("interface");
            // The GVL carries a fixed signature-flag attribute value, the same one used for the
            // super-global constants list.
            xmlwriter.WriteString(string.Format("{{attribute '{0}' := '{1}'}}", CompileAttributes.ATTRIBUTE_SIGNATURE_FLAG, 
                1107296256L));
            xmlwriter.WriteString(this.CompatibilityAttributeDataserverAlarmConfiguration);
            xmlwriter.WriteString(this.CompatiblityAttributeDataserverExtensionProvider);
            xmlwriter.WriteString(this.CompatibilityAttributeDataserverForceSignature);
            xmlwriter.WriteString(_onlineChangeLicensing.AttributesWithGenerated);
            xmlwriter.WriteString(this.GvlDeclaration);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private void GenerateGVLAlarmsConstants(XmlTextWriter xmlwriter)
        {
            xmlwriter.WriteStartElement("global-interface");

            // The name-based GUID is built from the plug-in GUID, the configuration GUID and the
            // GVL name, so the constants list keeps its id across generations.
            Guid gvlConstantsID = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, AlarmConfigurationGvlConstantsName, GuidHelper.UUIDVersion.Version5);

            xmlwriter.WriteAttributeString("id", gvlConstantsID.ToString());
            xmlwriter.WriteAttributeString("name", AlarmConfigurationGvlConstantsName);
            xmlwriter.WriteStartElement("interface");
            // Marked compile-always and filled with MAX_LATCH_VARIABLES, ALL_ALARM_COUNT,
            // ALL_ALARMGROUP_COUNT and the checksum.
            xmlwriter.WriteString(Utils.AttributeCompileAlways);
            xmlwriter.WriteString(this.GvlConstantsDeclaration);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private void GenerateGVLAlarmsSuperGlobalConstants(XmlTextWriter xmlwriter)
        {
            xmlwriter.WriteStartElement("global-interface");

            // Same id scheme as the constants GVL, using the literal super-global list name.
            Guid gvlConstantsID = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, "__Alm_Constants_Superglobal_GVL", GuidHelper.UUIDVersion.Version5);

            xmlwriter.WriteAttributeString("id", gvlConstantsID.ToString());
            xmlwriter.WriteAttributeString("name", "__Alm_Constants_Superglobal_GVL");
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(Utils.AttributeCompileAlways);
            xmlwriter.WriteString(string.Format("{{attribute '{0}' := '{1}'}}", 
                CompileAttributes.ATTRIBUTE_SIGNATURE_FLAG, 1107296256L));
            xmlwriter.WriteString(this.GvlSuperGlobalConstantsDeclaration);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private void GenerateInhibitOnlineChangeGeneratorCode(List<List<string>> codeTables, XmlTextWriter xmlwriter)
        {
            int maxLatchGroups = 0, maxLatchTemplates = 0;

            // The latch size is the largest CountLatchVariablesForAlarmGroup result over groups
            // and templates; for example, groups needing 2 and 3 and a template needing 5 give 5.
            // Max is called only on non-empty arrays, so it cannot throw for an empty sequence.
            if (_alarmGroups.Length > 0)
                maxLatchGroups = _alarmGroups.Max(gr => { int iCountAlarm; return AlarmCommon.CountLatchVariablesForAlarmGroup(gr, out iCountAlarm); });

            if (_alarmGroupTemplates.Length > 0)
                maxLatchTemplates = _alarmGroupTemplates.Max(gr => { int iCountAlarm; return AlarmCommon.CountLatchVariablesForAlarmGroup(gr, out iCountAlarm); });

            int nLatchVars = Math.Max(maxLatchGroups, maxLatchTemplates);

            // With no groups and no templates, AlarmCommon's default latch count is used instead
            // of 0.
            if (_alarmGroups.Length == 0 && _alarmGroupTemplates.Length == 0)
                nLatchVars = AlarmCommon.GetDefaultNumberLatchVars();

            xmlwriter.WriteRaw(_inhibitOnlineChangeGenerator.GenerateCode(
                                                                    codeTables,
                                                                    GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, @"_InhibitOnlineChangeFB", GuidHelper.UUIDVersion.Version5).ToString(),
                                                                    nLatchVars,
                                                                    _alarmConfigurationObject.MessageGuidPragma));
        }

        private void GenerateCallAfterDownloadProgram(XmlTextWriter xmlwriter)
        {
            // The id is name-based, so a removal finds the same entry a previous generation wrote.
            Guid afterDownloadID = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, "__CallAfterDownload", GuidHelper.UUIDVersion.Version5);
            // With the storage task inactive, any earlier after-download program under this id is
            // removed from the language model and nothing is written.
            if (!_alarmConfigurationObject.StorageTaskActive)
            {
                ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).RemoveLanguageModelOfObject(_alarmConfigurationObject.MetaObject.ProjectHandle, afterDownloadID);
                return;
            }

            xmlwriter.WriteStartElement("pou");
            xmlwriter.WriteAttributeString("id", afterDownloadID.ToString());
            xmlwriter.WriteAttributeString("name", "__CallAfterDownload");
            xmlwriter.WriteAttributeString("download_slot", "40000");
            xmlwriter.WriteStartElement("interface");
            // Marked generated, without precompile checks, and compile-always.
            xmlwriter.WriteString(Utils.AttributeGenerated);
            xmlwriter.WriteString(Utils.AttributeNoPrecompileChecks);
            xmlwriter.WriteString(Utils.AttributeCompileAlways);

            string download_declaration = string.Format(@"{{implicit on}}
PROGRAM {0}
{{implicit off}}
VAR
	
END_VAR", "__CallAfterDownload");
            xmlwriter.WriteRaw(download_declaration);

            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("body");

            string download_implementation = string.Empty;

            //Validation
            string stErrorMsgTask;
            // The body calls CreateAlarmStorageTask only when the task settings validate.
            // Otherwise the body is empty, and the error appears through FB_Init's storage task
            // snippet.
            if (ValidateTaskSettings(out stErrorMsgTask))
            {
                download_implementation = string.Format("{0}.{1}.{2}();", AlarmConfigurationGvlName, AlarmConfigurationGlobalInstance, "CreateAlarmStorageTask");
            }

            xmlwriter.WriteRaw(download_implementation);

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private void GenerateCallAfterOnlineChangeFunction(XmlTextWriter xmlwriter)
        {
            // Written in every non-licensing generation. Its declaration carries the
            // call_after_online_change_slot attribute, and its body reinitialises template alarms
            // and sets the first-cycle flag.
            Guid afterOnlineChangeID = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, "__CallAfterOnlineChange", GuidHelper.UUIDVersion.Version5);

            xmlwriter.WriteStartElement("pou");
            xmlwriter.WriteAttributeString("id", afterOnlineChangeID.ToString());
            xmlwriter.WriteAttributeString("name", "__CallAfterOnlineChange");
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(Utils.AttributeGenerated);
            xmlwriter.WriteString(Utils.AttributeNoPrecompileChecks);
            xmlwriter.WriteString(Utils.AttributeCompileAlways);
            xmlwriter.WriteRaw(MethodCallAfterOnlineChangeDeclaration);
            xmlwriter.WriteEndElement();
            xmlwriter.WriteStartElement("body");
            xmlwriter.WriteRaw(MethodCallAfterOnlineChangeImplementation());
            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private void GenerateLicensingLanguageModel(XmlTextWriter xmlwriter)
        {
            Guid licensingID = GuidHelper.CreateNameBasedGuid(PLUGIN_GUID, _alarmConfigurationObject.MetaObject.ObjectGuid, "__Alm_LicPouChanges", GuidHelper.UUIDVersion.Version5);
            // When online change is supported, the licensing GVL is not needed, so any earlier
            // copy is removed; otherwise it is regenerated.
            if (_onlineChangeLicensing.OnlineChangeSupported)
            {
                ((ILanguageModelManager21)APEnvironment.LanguageModelMgr).RemoveLanguageModelOfObject(_alarmConfigurationObject.MetaObject.ProjectHandle, licensingID);
                return;
            }

            xmlwriter.WriteStartElement("global-interface");
            xmlwriter.WriteAttributeString("id", licensingID.ToString());
            xmlwriter.WriteAttributeString("name", "__Alm_LicPouChanges");
            xmlwriter.WriteStartElement("interface");
            xmlwriter.WriteString(Utils.AttributeNoPrecompileChecks);
            xmlwriter.WriteString(Utils.AttributeCompileAlways);
            xmlwriter.WriteString(Utils.AttributeHide);
            // The forced-suppression attributes come from the licensing helper and are written
            // together with the hide and compile-always attributes.
            xmlwriter.WriteString(this._onlineChangeLicensing.AttributesForcedOnlineChangeSuppression);
            xmlwriter.WriteRaw(CreateLicensingPOUsGvl());

            xmlwriter.WriteEndElement();
            xmlwriter.WriteEndElement();
        }

        private string CreateLicensingPOUsGvl()
        {
            // Objects are ordered by ObjectSortName, that is project id then object GUID text, so
            // the constants appear in a fixed order.
            var metaObjects = _onlineChangeLicensing.FindAllLicensingPOUsRelevantObjects().OrderBy(ObjectSortName);
            LStringBuilder sb = new LStringBuilder();

            sb.Append("VAR_GLOBAL CONSTANT");
            sb.AppendLine("{implicit on}");
            sb.Append(Environment.NewLine);
            // g__alm_licpous is declared first, before the per-object constants.
            sb.Append("g__alm_licpous: BYTE := 0;"); sb.Append(Environment.NewLine);
            int i = 0;
            foreach (var metaObject in metaObjects)
            {
                // Each object's content checksum is run through Crc32 over its eight BitConverter
                // bytes, and the result becomes part of the constant name. For example, i = 0 and
                // a CRC of 12345 give g__alm_objsAlarmChecksum_0_12345, so a content change
                // renames the variable.
                Crc32 crc = new Crc32();
                long chk = ChecksumTools.ObjectContentChecksum.CalculateObjectChecksum(metaObject.Object, APEnvironment.CreateBinaryArchiveWriter(), null);
                crc.Update(BitConverter.GetBytes(chk));
                // The trailing ST comment records the object name and sort key, and i numbers the
                // constants in sorted order.
                sb.Append(string.Format("g__alm_objsAlarmChecksum_{0}_{1} : BYTE := 0; // {2} ({3})", i++, crc.Value, metaObject.Name, ObjectSortName(metaObject))); sb.Append(Environment.NewLine);
            }
            sb.AppendLine("{implicit off}");
            sb.Append("END_VAR");
            return sb.ToString();
        }

        private string ObjectSortName(IMetaObject mo)
        {
            Debug.Assert(mo != null, "mo != null");
            // Yields 'ProjectId -> ObjectGuid', used both as the sort key and in the ST comment.
            string projectName = APEnvironment.Engine.Projects.GetProjectByHandle(mo.ProjectHandle).Id;
            return string.Format("{0} -> {1}", projectName, mo.ObjectGuid);
        }

        private string MethodCallAfterOnlineChangeDeclaration
        {
            get
            {
                string attributes = "{attribute 'call_after_online_change_slot' := '1000'}";
                
                return string.Format(@"{{implicit on}}
{0}
FUNCTION {1}
{{implicit off}}
VAR
END_VAR", attributes, "__CallAfterOnlineChange");
            }
        }

        private string MethodCallAfterOnlineChangeImplementation()
        {
            StringBuilder sbImpl = new StringBuilder();

            // Template reinitialisation comes first, then the first-cycle flag.
            sbImpl.AppendLine(GenerateCodeReinitializeTemplateAlarmsAfterOnlineChange());
            sbImpl.AppendLine(GenerateCodeSetFirstCycleAfterOnlineChange());

            return sbImpl.ToString();
        }

        private string GenerateCodeSetFirstCycleAfterOnlineChange()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{implicit on}");
            sb.Append(string.Format(@"{0}.{1} := TRUE;", _libraryIdentifiers.AlarmGlobals, "g_bFirstCycleAfterOnlineChange"));
            sb.Append("{implicit off}");

            return sb.ToString();
        }

        private string GenerateCodeReinitializeTemplateAlarmsAfterOnlineChange()
        {
            IAlarmInstanceManager alarmInstanceManager = _alarmConfigurationObject.AlarmInstanceManager;
            // Returns an empty string when there is no manager, while it is updating, or when no
            // instance has CreateAlarm set.
            if (alarmInstanceManager == null || alarmInstanceManager.UpdatingAlarmInstances)
                return string.Empty;
            //return if there are no template instances at all
            if (!alarmInstanceManager.AlarmInstances.Any(inst => inst.CreateAlarm))
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append("{implicit on}");
            // The template dictionary is cleared before any group re-registers its template
            // instances.
            sb.Append(GetClearTemplateDictionaryCode());

            //reregister only the alarm group instances that are covered by the createalarm instances
            int iProjectHandle = _alarmConfigurationObject.MetaObject.ProjectHandle;
            Guid gdAlarmConfig = _alarmConfigurationObject.MetaObject.ObjectGuid;

            // Only instances with CreateAlarm contribute. Their group instances are resolved for
            // this configuration, nulls are dropped and Distinct removes repeats, so each group is
            // reset and re-registered once.
            var alarGroupsToRegister = alarmInstanceManager.AlarmInstances
                .Where(inst => inst.CreateAlarm)
                .Select(i => i.GetAlarmGroupInstance(iProjectHandle, gdAlarmConfig))
                .Where(g => g != null)
                .Distinct();

            foreach (IAlarmGroupObject alarmgroup in alarGroupsToRegister)
            {
                var alarmGroupName = AlarmGroupSTCodeGenerator.GetAlarmGroupFbInstanceName(((IObject)alarmgroup).MetaObject.Name);
                string instanceName = AlarmConfigurationGvlName + "." + AlarmConfigurationGlobalInstance;
                // Reset comes before RegisterTemplateInstances, and both are called on the group
                // through __Alm__GVL.g_inst.
                sb.AppendLine($"{instanceName}.{alarmGroupName}.Reset();");
                sb.AppendLine($"{instanceName}.{alarmGroupName}.RegisterTemplateInstances();");
            }

            sb.Append("{implicit off}");

            return sb.ToString();
        }

        private string GetClearTemplateDictionaryCode()
        {
            StringBuilder sb = new StringBuilder();
            // Produces 'AlarmManager.g_AlarmHandler_Inst.ClearTemplateDictionary();' followed by a
            // line break.
            sb.AppendLine(string.Format("{0}{1}.{2}();", "AlarmManager.", "g_AlarmHandler_Inst", "ClearTemplateDictionary"));

            return sb.ToString();
        }

        /// <summary>
        /// Determines the name of the alarmClass instance within the GVL.
        /// </summary>
        /// <param name="alarmClass"></param>
        /// <param name="stNamespace">Namespace (if available)</param>
        /// <returns>Fullname of the InternalID-Variable</returns>
        internal static string GetAlarmClassInstanceName(AbstractAlarmClassObject alarmClass, string stNamespace = "")
        {
            // Returns an empty string for a null class or one without a meta object. Otherwise it
            // joins the class GVL name and the class instance with a dot, and FB_Init calls
            // SetInternalID on that name.
            if (alarmClass == null || alarmClass.MetaObject == null)
                return "";

            return string.Format("{0}.{1}", AlarmClassSTCodeGenerator.AlarmClassGvlInstantiationName(alarmClass.MetaObject.Name, stNamespace), AlarmClassSTCodeGenerator.AlarmClassInstance);
        }

        /// <summary>
        /// Creates the name of the GVL-Instance of an alarm class.
        /// </summary>
        /// <param name="stAlarmClassName">Name of an Alarmclass</param>
        /// <returns>Name of the GVL-Instance</returns>
        internal static string GetAlarmClassInstanceName(string stAlarmClassName)
        {
            // For example, 'Alarm1' gives 'gen_Inst_Alarm1_AlarmClass'.
            return string.Format("gen_Inst_{0}_AlarmClass", stAlarmClassName);
        }
    }
}
