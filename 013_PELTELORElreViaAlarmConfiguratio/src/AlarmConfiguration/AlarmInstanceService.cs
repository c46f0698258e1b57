using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.AlarmConfigurationObjects.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects.AlarmConfiguration
{
    /// <summary>
    /// Implements IAlarmInstanceService
    /// </summary>
    [TypeGuid ("{E55151BF-1308-479D-A86E-34E57AD46FF6}")]
    class AlarmInstanceService : IAlarmInstanceService
    {
        /// <summary>
        /// Editor position of the alarm instance items
        /// </summary>
        private const long AlarmInstanceItemsPosition = 150L;

        /// <summary>
        /// Handle for the current project
        /// </summary>
        private int _projectHandle;
        /// <summary>
        /// Object guid for the AlarmConfigurationObject instance
        /// </summary>
        private Guid _objectGuid;
        /// <summary>
        /// Defines how changes of the latch variables are handled
        /// </summary>
        private EInstanceAlarmOptions _eInstanceAlarmOptions;
        /// <summary>
        /// IMetaObject of an IAlarmConfigurationObject in write mode
        /// </summary>
        private IMetaObject _moAlarmConfigurationToModify;
        /// <summary>
        /// Editor position calculator used for messages
        /// </summary>
        private IEditorPositionCalculator _editorPositionCalculator;
        /// <summary>
        /// AlarmGroup template collector to get all alarm class objects
        /// </summary>
        private IAlarmGroupTemplateCollector _alarmGroupTemplateCollector;
        /// <summary>
        /// Cached IAppMetaObject object
        /// </summary>
        private IMetaObjectStub _appMos;

        /// <summary>
        /// Creates or updates alarm instances within the resource project
        /// </summary>
        /// <param name="projectHandle">project handle of the resource project</param>
        /// <param name="objectGuid">Guid of an AlarmConfigurationObject instance</param>
        /// <param name="instanceAlarmOptions">Defines how latch variables are handled</param>
        public void CreateOrUpdateAlarmInstance(int projectHandle, Guid objectGuid, EInstanceAlarmOptions instanceAlarmOptions)
        {            
            // The three fields are set before any other step because every helper below reads them
            // instead of taking parameters, so one instance serves one call at a time.
            _projectHandle = projectHandle;
            _objectGuid = objectGuid;
            _eInstanceAlarmOptions = instanceAlarmOptions;

            IObjectManagerUtilities omUtilities = APEnvironment.ObjectMgrUtilities;
            // Cached so the qualified template names below are resolved against the owning
            // application; later steps dereference it without a null check.
            _appMos = omUtilities.FindOwningObject(_projectHandle, _objectGuid, typeof(IApplicationObject));

            // Runs the alarm instance check before the current instances are read and the new ones
            // collected.
            AlarmCommon.PerformAlarmInstanceCheck(_projectHandle, _objectGuid);
                        
            CollectAllAlarmInstance();
        }

        /// <summary>
        /// Collects all alarm instances and creates the alarm instance description on the config database
        /// </summary>
        private void CollectAllAlarmInstance()
        {
            // Maps each existing instance variable to its qualified template name; a duplicate
            // variable name would make Add throw.
            Dictionary<string, string> alarmInstanceVariableOld = new Dictionary<string, string>();
            Dictionary<string, IAlarmInstanceData> allInstances = new Dictionary<string, IAlarmInstanceData>();
            // Stays false if anything inside the try throws, so the instance list is changed only
            // after a successful collection.
            bool ok = false;
            try
            {
                // start and stop update mode
                if (!SetUpdatingAlarmInstances(true))
                    throw new InvalidOperationException(Strings.AlarmInstanceService_Exception_IAlarmConfigurationObject);
                // the current alarm instances
                foreach (IAlarmInstance i in AlarmInstanceManagerToRead.AlarmInstances)
                {
                    string stAlarmGroupTemplateQualifiedName = AlarmCommon.GetQualifiedLibraryName(i.GetAlarmGroupTemplate(_projectHandle, _objectGuid), _projectHandle, _appMos.ObjectGuid);
                    // A template that no longer resolves gets a name that includes the unique id,
                    // so two obsolete instances of the same template still get distinct values.
                    if (string.IsNullOrEmpty(stAlarmGroupTemplateQualifiedName))
                        // if not found set to "obsolet"
                        stAlarmGroupTemplateQualifiedName = i.AlarmGroupTemplateName + "_obsolet" + i.UniqueId.ToString();
                    alarmInstanceVariableOld.Add(i.VariableInstance, stAlarmGroupTemplateQualifiedName);
                }

                AlarmInstanceCollector aic = new AlarmInstanceCollector();
                // Collection runs inside update mode; the finally block ends update mode even when
                // collection throws.
                ok = aic.CollectInstanceAlarmsByCompileContext(_projectHandle, _objectGuid, allInstances, false, false);
            }
            finally
            {
                // Update mode is always switched off here, before the instances are added, removed
                // or renumbered.
                SetUpdatingAlarmInstances(false);
            }
            
            if (ok)
            {
                // Ids are generated only after all adds and removes, so the numbering covers the
                // final set of instances.
                AddAlarmInstanceToManager(allInstances, alarmInstanceVariableOld);
                AlarmCommon.GenerateAlarmInstanceIds(AlarmConfigurationObjectToRead.MetaObject);
                EventListener.CheckVisuRelevantAlarmObjectChanged(typeof(IAlarmGroupObject),
                                                                  _projectHandle, _objectGuid, _objectGuid);
            }
            else
                throw new InvalidOperationException(Strings.AlarmInstanceService_Exception_CompilationFailed);
        }

        /// <summary>
        /// Creates or updates alarm instances within the alarm configuration
        /// </summary>
        /// <param name="alarmInstances">All alarm instances</param>
        /// <param name="alarmInstanceVariableOld">Before checking the current alarm instances</param>
        private void AddAlarmInstanceToManager(Dictionary<string, IAlarmInstanceData> alarmInstances, Dictionary<string, string> alarmInstanceVariableOld)
        {
            // Counters for the summary message: added, changed and removed instances.
            int iAdd = 0;
            int iUpdate = 0;
            int iRemove = 0;
            // Resolved before the configuration is opened for writing below, because it may create
            // the group and commit it separately.
            IAlarmGroupObject agoDefaultInstanceAlarmGroup = CreateOrFindDefaultAlarmGroup();

            IAlarmInstanceManager aimToModify = AlarmInstanceManagerToModify;
            if (aimToModify == null)
                throw new InvalidOperationException(Strings.AlarmInstanceService_Exception_IAlarmConfigurationObject);
            // The finally block commits and releases the modified configuration on every path,
            // including the latch-count abort.
            try
            {
                // used to calculate unique ID
                IAlarmConfigurationObject aco = aimToModify.AlarmConfiguration;                

                // Returning false means the user declined the higher latch count, or the options
                // forbid it; nothing has been added or removed at that point.
                if (!CheckMaximumNumberOfLatchVariable(aimToModify, alarmInstances))
                    throw new InvalidOperationException(Strings.AlarmInstanceService_Exception_LatchVarChangedAborted);

                // checking current alarm instance
                Dictionary<string, string> checkedAlarmInstance = new Dictionary<string, string>();
                foreach (KeyValuePair<string, IAlarmInstanceData> ais in alarmInstances)
                {
                    IAlarmInstanceData aid = ais.Value;
                    IMetaObjectStub mosAlarmGroupTemplate = aid.AlarmGroupTemplate;
                    // The cast assumes every collected template stub refers to an
                    // IAlarmGroupTemplateObject; any other type throws InvalidCastException.
                    string stAlarmGroupTemplateQualifiedName = AlarmCommon.GetQualifiedLibraryName((IAlarmGroupTemplateObject)(APEnvironment.ObjectMgr.GetObjectToRead(mosAlarmGroupTemplate.ProjectHandle, 
                                                                                                  mosAlarmGroupTemplate.ObjectGuid)).Object, _projectHandle,
                                                                                                      _appMos.ObjectGuid);
                    // Records every instance seen in this run; whatever is in the old set but not
                    // here is removed further down.
                    checkedAlarmInstance.Add(ais.Key, stAlarmGroupTemplateQualifiedName);
                    if (!alarmInstanceVariableOld.ContainsKey(ais.Key))
                    {
                        // add new alarm instance
                        // control database: add AST and template
                        int iAlarmInstanceId = aimToModify.AddAlarmInstance(ais.Key, mosAlarmGroupTemplate, agoDefaultInstanceAlarmGroup, aid.Create, aid.AlarmGroupTemplateBaseDefinition, aco);

                        // add validation information
                        EditorPosition epPosition = EditorPositionCalculator.CalculateEditorPosition(EmbeddedSubelement.AlarmInstanceItems, iAlarmInstanceId);
                        CreateAddedMessage(aid, epPosition, ais.Key);

                        iAdd++;
                    }
                    else
                    {
                        // update alarm instance
                        int iAlarmInstanceId;
                        // Counted and reported only when the manager says something changed, so
                        // untouched instances produce no message.
                        if (aimToModify.UpdateAlarmInstance(ais.Key, mosAlarmGroupTemplate, aid.AlarmGroupTemplateBaseDefinition, _projectHandle, _objectGuid, aco, out iAlarmInstanceId ))
                        {
                            alarmInstanceVariableOld[ais.Key] = stAlarmGroupTemplateQualifiedName;
                            // add validation information
                            EditorPosition epPosition = EditorPositionCalculator.CalculateEditorPosition(EmbeddedSubelement.AlarmInstanceItems, iAlarmInstanceId);
                            AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Information_Changed, ais.Key),
                                   _projectHandle, _objectGuid, epPosition, Severity.Information);

                            iUpdate++;
                        }
                    }
                }                

                // remove old alarm instances
                foreach (KeyValuePair<string, string> p in alarmInstanceVariableOld)
                {
                    // Old instances missing from the current collection are removed, even those
                    // marked obsolete earlier.
                    if (!checkedAlarmInstance.ContainsKey(p.Key))
                    {
                        aimToModify.RemoveAlarmInstance(p.Key);
                        AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Information_Remove, p.Key),
                               _projectHandle, _objectGuid, (EditorPosition)AlarmInstanceItemsPosition, Severity.Information);
                        iRemove++;
                    }
                }
                // Always written, even when all three counts are zero.
                AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Information_Count, iAdd, iUpdate, iRemove),
                               _projectHandle, _objectGuid, (EditorPosition)AlarmInstanceItemsPosition, Severity.Information);
            }
            finally
            {
                ReleaseModifiedAlarmConfigurationObject();
            }
        }

        /// <summary>
        /// Tries to find the default AlarmGroupObject within the IAlarmConfigurationObject
        /// if not create one
        /// </summary>
        private IAlarmGroupObject CreateOrFindDefaultAlarmGroup()
        {
            bool bNewDefaultAlarmGroupCreated;
            IAlarmGroupObject mosDefaultAlarmGroup = AlarmCommon.GetDefaultAlarmInstanceAlarmGroupObject(AlarmConfigurationObjectToModify, out bNewDefaultAlarmGroupCreated);

            // A newly created group still has InternalID 0, so it is given the next id and
            // committed before it is used as the default group.
            if (bNewDefaultAlarmGroupCreated && mosDefaultAlarmGroup != null && mosDefaultAlarmGroup.InternalID == 0)
            {
                int iProjectHandle = mosDefaultAlarmGroup.MetaObject.ProjectHandle;
                Guid gdAlarmGroup = mosDefaultAlarmGroup.MetaObject.ObjectGuid;
                // fix unassigned InternalId for AlarmGroup
                IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToModify(mosDefaultAlarmGroup.MetaObject);
                AlarmGroupObject ago = mo?.Object as AlarmGroupObject;
                if (ago != null)
                {
                    ago.InternalID = AlarmCommon.GetNextIdWithOverflowCheck(AlarmConfigurationObjectToModify);
                    APEnvironment.ObjectMgr.SetObject(mo, true);
                    // Re-read after the commit so the caller gets the stored state rather than the
                    // write copy.
                    return GetAlarmGroupObjectToRead(iProjectHandle, gdAlarmGroup);
                }
            }

            return mosDefaultAlarmGroup;
        }

        /// <summary>
        /// Gets a AlarmGroup to read if projHandle and gdAlarmGroup is not empty
        /// </summary>
        /// <param name="projHandle">Project handle</param>
        /// <param name="gdAlarmGroup">Objec guid of alarm group</param>
        /// <returns>An alarm group object or null</returns>
        private IAlarmGroupObject GetAlarmGroupObjectToRead(int projHandle, Guid gdAlarmGroup)
        {
            IMetaObjectStub mosAlarmGroup = APEnvironment.ObjectMgr.GetMetaObjectStub(projHandle, gdAlarmGroup);
            // Returns null instead of throwing when the stub is not an alarm group.
            if (typeof(IAlarmGroupObject).IsAssignableFrom(mosAlarmGroup.ObjectType))
                return (IAlarmGroupObject)(APEnvironment.ObjectMgr.GetObjectToRead(projHandle, gdAlarmGroup)).Object;
            return null;
        }

        /// <summary>
        /// Creates the message for a added alarm instance by taking care of multiple alarm group templates
        /// </summary>
        /// <param name="aid">AlarmInstanceData incl. multiple alarm group template flag</param>
        /// <param name="position">Editor position for the error analysis message</param>
        /// <param name="alarmInstanceName">Alarm instance name (variable)</param>
        private void CreateAddedMessage(IAlarmInstanceData aid, EditorPosition position, string alarmInstanceName)
        {
            // A hard cast throws when the instance data is not IAlarmInstanceData2, so the null
            // check after it never sees a mismatch.
            IAlarmInstanceData2 aid2 = (IAlarmInstanceData2)aid;
            // Several templates for one instance raise the message to a warning.
            if (aid2 != null && aid2.MultipleAlarmGroupTemplates)
                AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Information_Added_WithAGTs, 
                                                                        string.Format(Strings.AlarmInstanceCheck_Information_Added, alarmInstanceName)),
                    _projectHandle, _objectGuid, position, Severity.Warning);
            else
                AlarmManagementMessageCategory.AddMessage(string.Format(Strings.AlarmInstanceCheck_Information_Added, alarmInstanceName),
                    _projectHandle, _objectGuid, position, Severity.Information);
        }

        /// <summary>
        /// Created on first use and then reused for the lifetime of this service.
        /// </summary>
        private IEditorPositionCalculator EditorPositionCalculator
        {
            get
            {
                if (_editorPositionCalculator == null)
                    _editorPositionCalculator = new EditorPositionCalculator();
                return _editorPositionCalculator;
            }
        }

        private IAlarmGroupTemplateCollector AlarmGroupTemplateCollector
        {
            get
            {
                if (_alarmGroupTemplateCollector == null)
                    _alarmGroupTemplateCollector = new AlarmGroupTemplateCollector();
                return _alarmGroupTemplateCollector;
            }
        }

        #region AlarmInstanceManager handling

        /// <summary>
        /// Calculates all latch variables and checks if there was a change compared to the existing one.
        /// Asks the user if the change can be accepted
        /// </summary>
        /// <param name="aim">Alarm instance manager where the value can be changed</param>
        /// <param name="alarmInstances">All alarm instances</param>
        /// <returns>True if a change was done successfully otherwise false</returns>
        private bool CheckMaximumNumberOfLatchVariable(IAlarmInstanceManager aim, Dictionary<string, IAlarmInstanceData> alarmInstances)
        {
            // first step make sure all existing alarm class objects are available within the dictionary part
            UpdateAlarmClassIdMapping(aim, _objectGuid);
            // do not work on return parameter
            Dictionary<string, int> alarmClassIdMapping = aim.AlarmClassIdMapping;
            // overwrite if last found number of latch variables is greater
            int iNewMaximumNumberOfLatchVariables = AlarmCommon.GetDefaultNumberLatchVars();
            // The highest latch variable count over all templates wins, and never falls below the
            // default.
            foreach (KeyValuePair<string, IAlarmInstanceData> ais in alarmInstances)
            {
                IMetaObjectStub mosAlarmGroupTemplate = ais.Value.AlarmGroupTemplate;
                IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(mosAlarmGroupTemplate.ProjectHandle, 
                                                                                                  mosAlarmGroupTemplate.ObjectGuid);
                IAlarmGroupTemplateObject agto = (IAlarmGroupTemplateObject)mo.Object;
                // find AlarmGroupTemplate ids in all alarm group templates and all alarm classes
                AddAlarmClassesToIdMapping(agto, alarmClassIdMapping, AlarmGroupTemplateCollector, aim.AlarmConfiguration);

                int iFoundLatchVariables;
                iNewMaximumNumberOfLatchVariables = Math.Max(iNewMaximumNumberOfLatchVariables, AlarmCommon.CountLatchVariablesForAlarmGroup(agto, out iFoundLatchVariables));
            }
            // reflect changes
            aim.AlarmClassIdMapping = alarmClassIdMapping;

            // A raise above both the default and the current maximum needs permission; any other
            // value, including a lower one, is written straight away. Example: default 8, current
            // 10, needed 12 asks or overwrites; needed 9 is simply stored.
            if (iNewMaximumNumberOfLatchVariables > AlarmCommon.GetDefaultNumberLatchVars() && iNewMaximumNumberOfLatchVariables > aim.MaximumNumberOfLatchVariables)
            {
                if (_eInstanceAlarmOptions == EInstanceAlarmOptions.OverwriteLatchVariables ||
                    (_eInstanceAlarmOptions == EInstanceAlarmOptions.AskUser && PromptResult.Yes == APEnvironment.MessageService.Prompt(Strings.ChangeMaximumNumberOfLatchVariables_Message, 
                                        PromptChoice.YesNo, PromptResult.No, "ChangeMaximumNumberOfLatchVariables_Message")))
                    aim.MaximumNumberOfLatchVariables = iNewMaximumNumberOfLatchVariables; 
                else 
                    return false;
            }
            else 
                aim.MaximumNumberOfLatchVariables = iNewMaximumNumberOfLatchVariables;

            return true;
        }

        /// <summary>
        /// Calculates a new dictionary for AlarmClass ids (based on all occurzrences in the AlarmClassObjects).
        /// The full qualified name is the datadictionary key.
        /// Do not change the definition for already defined AlarmClass
        /// New AlarmClass objects get a generated unique identifier
        /// </summary>
        /// <param name="aimToModify">IAlarmInstanceManager instance to change</param>
        /// <param name="alarmConfigurationGuid">ObjectGuid of the alarm configuration</param>
        public void UpdateAlarmClassIdMapping(IAlarmInstanceManager aimToModify, Guid alarmConfigurationGuid)
        {
            // The mapping that already exists is extended, so ids given earlier stay the same.
            Dictionary<string, int> alarmClassIdMapping = aimToModify.AlarmClassIdMapping;
            IAlarmConfigurationObject ac = aimToModify.AlarmConfiguration;
            IAlarmGroupTemplateCollector agtCollector = AlarmGroupTemplateCollector;

            if (alarmClassIdMapping == null)
                alarmClassIdMapping = new Dictionary<string, int>();

            foreach (IMetaObjectStub moCur in agtCollector.GetAllAlarmClassObject(_projectHandle, alarmConfigurationGuid))
            {
                string stPlaceholder = agtCollector.GetPlaceholder(moCur);
                string stQualifiedName = moCur.Name;
                if (!string.IsNullOrEmpty(stPlaceholder))
                    stQualifiedName = string.Format("{0}.{1}", stPlaceholder, stQualifiedName);

                if (!alarmClassIdMapping.ContainsKey(stQualifiedName))
                    alarmClassIdMapping.Add(stQualifiedName, (int)agtCollector.GetNextIdWithOverflowCheck(ac));
            }
            aimToModify.AlarmClassIdMapping = alarmClassIdMapping;
        }

        /// <summary>
        /// Add all AlarmClasses to to the IAlarmClassIdMapping (if not existing)
        /// Generate unique id for new alarm class
        /// Necessary for Latch var calculation
        /// </summary>
        /// <param name="alarmGroupTemplate">AlarmGroupTemplate instance</param>
        /// <param name="alarmClassIdMapping">All alarm classes</param>
        /// <param name="templateCollector">IAlarmGroupTemplateCollector instance</param>
        /// <param name="alarmConfig">IAlarmConfigurationObject instance</param>
        private void AddAlarmClassesToIdMapping(IAlarmGroupTemplateObject alarmGroupTemplate, Dictionary<string, int> alarmClassIdMapping, IAlarmGroupTemplateCollector templateCollector, IAlarmConfigurationObject alarmConfig )
        {
            // Templates that are not IAlarmGroupObject4 add nothing to the mapping.
            IAlarmGroupObject4 alarmGroup = alarmGroupTemplate as IAlarmGroupObject4;
            if (alarmGroup != null)
            {
                // all alarms
                foreach (IAlarm alarm in alarmGroup.AlarmsFast)
                {
                    IAlarm4 alarm4 = alarm as IAlarm4;
                    // Alarms without a full class name are skipped; classes already in the mapping
                    // keep their id.
                    if (alarm4 != null && ! string.IsNullOrEmpty(alarm4.FullAlarmClassName))
                        // add if not existing
                        if (! alarmClassIdMapping.ContainsKey(alarm4.FullAlarmClassName))
                            alarmClassIdMapping.Add(alarm4.FullAlarmClassName, (int)templateCollector.GetNextIdWithOverflowCheck(alarmConfig));
                }
            }
        }

        #endregion
        #region Manage IAlarmConfigurationObject

        /// <summary>
        /// Starts or stopps the update mode on IAlarmInstanceManager
        /// </summary>
        /// <param name="bUpdate">True starts update mode otherwise stopps</param>
        /// <returns>False problem within accessing the alarm configuration</returns>
        private bool SetUpdatingAlarmInstances(bool bUpdate)
        {
            IAlarmInstanceManager aimToModify = AlarmInstanceManagerToModify;
            if (aimToModify == null)
                return false;
            // Every switch opens the configuration for writing, sets the flag and commits it at
            // once.
            aimToModify.UpdatingAlarmInstances = bUpdate;
            ReleaseModifiedAlarmConfigurationObject();
            return true;
        }
        
        /// <summary>
        /// The alarm instance manager instance within the current IAlarmConfigurationObject
        /// </summary>
        private IAlarmInstanceManager AlarmInstanceManagerToModify
        {
            get
            {
                IAlarmConfigurationObject3 alarmConfiguration = AlarmConfigurationObjectToModify;
                if (alarmConfiguration == null)
                    return null;
                IAlarmInstanceManager aim = alarmConfiguration.AlarmInstanceManager;
                // Reading the manager creates one when none exists, even through the read-only
                // accessor.
                if (aim == null)
                    aim = alarmConfiguration.CreateAlarmInstanceManager();
                return aim;
            }
        }

        /// <summary>
        /// The alarm instance manager instance within the current IAlarmConfigurationObject
        /// </summary>
        private IAlarmInstanceManager AlarmInstanceManagerToRead
        {
            get
            {
                IAlarmConfigurationObject3 alarmConfiguration = AlarmConfigurationObjectToRead;
                if (alarmConfiguration == null)
                    return null;
                IAlarmInstanceManager aim = alarmConfiguration.AlarmInstanceManager;
                if (aim == null)
                    aim = alarmConfiguration.CreateAlarmInstanceManager();
                return aim;
            }
        }
        
        /// <summary>
        /// Gets the alarm configuration object to modify
        /// Object must be committed and released using ReleaseModifiedAlarmConfigurationObject
        /// </summary>
        private IAlarmConfigurationObject3 AlarmConfigurationObjectToModify
        {
            get
            {
                // Opened once and reused until ReleaseModifiedAlarmConfigurationObject commits it;
                // every caller must release it.
                if (_moAlarmConfigurationToModify == null)
                    _moAlarmConfigurationToModify = APEnvironment.ObjectMgr.GetObjectToModify(_projectHandle, _objectGuid);

                if (_moAlarmConfigurationToModify == null)
                    return null;
                return (IAlarmConfigurationObject3)_moAlarmConfigurationToModify.Object;
            }
        }

        /// <summary>
        /// The changes will be committed and the object released
        /// </summary>
        private void ReleaseModifiedAlarmConfigurationObject()
        {
            if (_moAlarmConfigurationToModify != null)
            {
                // Commits the changes and clears the cache, so the next access opens a fresh write
                // copy.
                APEnvironment.ObjectMgr.SetObject(_moAlarmConfigurationToModify, true);
                _moAlarmConfigurationToModify = null;
            }
        }

        /// <summary>
        /// Read only alarm configuration object 
        /// </summary>
        private IAlarmConfigurationObject3 AlarmConfigurationObjectToRead
        {
            get
            {
                IMetaObject mo = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, _objectGuid);
                if (mo == null)
                    return null;
                return (IAlarmConfigurationObject3)mo.Object;
            }
        }

        #endregion
    }
}
