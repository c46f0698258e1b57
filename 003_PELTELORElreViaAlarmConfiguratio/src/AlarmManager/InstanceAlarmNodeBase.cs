/*
 * Represents one row of the alarm manager tree table by wrapping an IAlarmInstance. Project handle
 * and object GUIDs come from the shared InstanceAlarmModel. GetValue maps four columns: variable
 * path, template adapter, alarm group adapter and create-alarm flag. SetValue leaves the instance
 * alone and hands changes to columns 1 to 3 to the model through RaiseInstanceAlarmChanged,
 * together with the row's index. The set of same-type templates is computed on demand and cached;
 * it fills the template combo box and decides whether column 1 is editable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Model;
using _3S.ElreVia.AlarmConfigurationEditors.Common;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager
{
    public class InstanceAlarmNodeBase : ITreeTableNode
    {
        private readonly InstanceAlarmModel _model;
        private readonly IAlarmInstance _aii;
        private readonly List<InstanceAlarmNodeBase> _lstChildren = new List<InstanceAlarmNodeBase>();
        private readonly InstanceAlarmNodeBase _nodeParent;
        /// <summary>
        /// Null means not computed yet. After UpdateAlarmGroupTemplateList it is an empty list when
        /// the instance has no template, or the matching stub list, which can be null again when no
        /// type match is found.
        /// </summary>
        private List<IMetaObjectStub> _optionalAlarmGroupTemplates;
        
        public InstanceAlarmNodeBase(InstanceAlarmModel model, IAlarmInstance aii)
        {
            _model = model;
            _aii = aii;
        }

        #region Get-Methods for DefaultAlarmProperty

        protected string GetVariableInstance()
        {
            var sResult = "";
            if (_aii != null)
            {
                sResult = _aii.VariableInstance;
            }

            return sResult;
        }

        /// <summary>
        /// Qualifies the template name with its library namespace when one is set; namespace "Lib"
        /// and name "T" give "Lib.T". An unresolved template shows its stored name followed by " ("
        /// + Strings.NotExisting + ")".
        /// </summary>
        protected string GetAlarmTemplateName()
        {
            if (_aii != null)
            {
                // The template is resolved against ObjectGuid, while its namespace is looked up
                // against ApplicationObjectGuid.
                var agt = _aii.GetAlarmGroupTemplate(_model.ProjectHandle, _model.ObjectGuid);
                if (agt != null && agt.MetaObject != null)
                {
                    var sLibNameSpace = agt.GetLibraryNameSpace(_model.ProjectHandle, _model.ApplicationObjectGuid);
                    if (string.IsNullOrWhiteSpace(sLibNameSpace))
                    {
                        return agt.MetaObject.Name;
                    }

                    return sLibNameSpace + "." + agt.MetaObject.Name;
                }

                return _aii.AlarmGroupTemplateName + string.Format(" ({0})", Strings.NotExisting);
            }

            return string.Empty;
        }

        protected bool GetCreateAlarm()
        {
            // Defaults to true when the row has no alarm instance.
            var bResult = true;
            if (_aii != null)
            {
                bResult = _aii.CreateAlarm;
            }

            return bResult;
        }

        #endregion

        #region Set-Methods for DefaultAlarmProperty

        protected void SetCreateAlarm(bool value)
        {
            if (_aii != null)
            {
                _aii.CreateAlarm = value;
            }
        }

        protected void SetAlarmGroupInstance(IAlarmGroupObject value)
        {
            if (_aii != null)
            {
                _aii.SetAlarmGroupInstance(value);
            }
        }

        #endregion

        /// <summary>
        /// Returns a new list that is never null. Stubs whose objects no longer exist are skipped,
        /// so it can be shorter than OptionalAlarmGroupTemplates. Each item keeps the template
        /// object as its Tag, which the template editor compares to find the selected entry.
        /// </summary>
        public List<IconComboBoxItem> GetAlarmGroupTemplateCollection()
        {
            var lstProperty = new List<IconComboBoxItem>();
            if (_optionalAlarmGroupTemplates == null)
            {
                UpdateAlarmGroupTemplateList();
            }

            // Set List of Alarmgrouptemplates.
            if (_optionalAlarmGroupTemplates != null && _optionalAlarmGroupTemplates.Count > 0)
            {
                foreach (var objT in _optionalAlarmGroupTemplates)
                {
                    if (APEnvironment.ObjectMgr.ExistsObject(objT.ProjectHandle, objT.ObjectGuid))
                    {
                        var agt = (IAlarmGroupTemplateObject)APEnvironment.ObjectMgr.GetObjectToRead(objT.ProjectHandle, objT.ObjectGuid).Object;

                        var item = new IconComboBoxItem(AlarmInstanceUtilities.GetAlarmGroupTemplateQualifiedName(agt, _aii, _model.ProjectHandle, _model.ApplicationObjectGuid), InstanceAlarmModel.DetermineAGTIcon(), agt);

                        lstProperty.Add(item);
                    }
                }
            }

            return lstProperty;
        }

        /// <summary>
        /// Collects every template of the same type as the instance's current one. The collector
        /// fills dcLibAlarmGroupTemplateType with each template's type definition and returns stubs
        /// grouped by type key.
        /// </summary>
        public void UpdateAlarmGroupTemplateList()
        {
            _optionalAlarmGroupTemplates = new List<IMetaObjectStub>();
            var alarmGroupTemplate = _aii.GetAlarmGroupTemplate(_model.ProjectHandle, _model.ObjectGuid);

            // Without a current template the cache stays an empty, non-null list, so later reads
            // do not recompute it.
            if (alarmGroupTemplate == null)
                return;

            var collector = APEnvironment.AlarmGroupTemplateCollector;
            Dictionary<IAlarmGroupTemplateObject, IAlarmGroupTemplateObjectTypeDefinition> dcLibAlarmGroupTemplateType = new Dictionary<IAlarmGroupTemplateObject, IAlarmGroupTemplateObjectTypeDefinition>();
            var dcLibAlarmGroupTemplates = collector.GetAlarmGroupTemplateAllTypeDictionary(_model.ProjectHandle, _model.ApplicationObjectGuid, dcLibAlarmGroupTemplateType);
            List<IMetaObjectStub> stubList = null;
            if (dcLibAlarmGroupTemplateType.ContainsKey(alarmGroupTemplate))
            {
                var agtType = dcLibAlarmGroupTemplateType[alarmGroupTemplate];
                string typeNamespaceId;
                // The type key is the type name, prefixed with the library id when there is one;
                // library "L" and type "X" give "L.X".
                if (string.IsNullOrEmpty(agtType.LybrarieId))
                {
                    typeNamespaceId = agtType.TypeName;
                }
                else
                {
                    typeNamespaceId = agtType.LybrarieId + "." + agtType.TypeName;
                }
                if (!string.IsNullOrEmpty(typeNamespaceId) && dcLibAlarmGroupTemplates.ContainsKey(typeNamespaceId))
                {
                    stubList = dcLibAlarmGroupTemplates[typeNamespaceId]; 
                }
            }
            // When the type is not found, stubList is null and the cache is reset to null, so the
            // next read of OptionalAlarmGroupTemplates recomputes it.
            _optionalAlarmGroupTemplates = stubList;
        }

        public List<IMetaObjectStub> OptionalAlarmGroupTemplates
        {
            get
            {
                if (_optionalAlarmGroupTemplates == null)
                {
                    UpdateAlarmGroupTemplateList();
                }

                return _optionalAlarmGroupTemplates;
            }
        }

        #region Checks from DefaultAlarmProperty

        private bool IsAlarmGroupTemplateEditable()
        {
            var listProperty = OptionalAlarmGroupTemplates;
            // Editable only with two or more alternatives; zero or one entry leaves nothing to
            // choose.
            if (listProperty == null || listProperty.Count <= 1)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Interface - ITreeTableNode

        public bool HasChildren
        {
            get { return ChildCount > 0; }
        }

        public int ChildCount
        {
            get { return _lstChildren.Count(); }
        }

        public ITreeTableNode Parent
        {
            get { return _nodeParent; }
        }

        public ITreeTableNode GetChild(int nIndex)
        {
            return _lstChildren[nIndex];
        }

        public int GetIndex(ITreeTableNode node)
        {
            return _lstChildren.IndexOf(node as InstanceAlarmNodeBase);
        }

        /// <summary>
        /// Columns 1 and 2 always return adapter objects, never null:
        /// NotExistingAlarmGroupTemplateAdapter for an unresolved template, and
        /// NotFoundAlarmGroupAdapter when the model has no groups or the instance's group cannot be
        /// resolved. The comparer and renderer rely on these types.
        /// </summary>
        public object GetValue(int nColumnIndex)
        {
            switch (nColumnIndex)
            {
                case 0:
                    return GetVariableInstance();
                case 1:
                    {
                        var agt = _aii.GetAlarmGroupTemplate(_model.ProjectHandle, _model.ObjectGuid);
                        if(agt == null)
                            return new NotExistingAlarmGroupTemplateAdapter();
                        return new DefaultAlarmGroupTemplateAdapter(agt, _aii, _model.ProjectHandle, _model.ObjectGuid, _model.ApplicationObjectGuid);
                    }
                case 2:
                    {
                        if (_model.ExistAlarmGroupes)
                        {
                            var agi = _aii.GetAlarmGroupInstance(_model.ProjectHandle, _model.ObjectGuid);
                            if (agi == null)
                                return new NotFoundAlarmGroupAdapter();
                            return new DefaultAlarmGroupAdapter(agi, _aii, _model.ProjectHandle, _model.ObjectGuid);
                        }
                        else
                            return new NotFoundAlarmGroupAdapter(); 
                    }
                case 3:
                    return GetCreateAlarm();
                default:
                    // Column indexes other than 0 to 3 throw here, in IsEditable and in SetValue
                    // alike.
                    throw new ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        /// <summary>
        /// The path column is read-only, the group and create-alarm columns are always editable,
        /// and the template column depends on the number of alternatives.
        /// </summary>
        public bool IsEditable(int nColumnIndex)
        {
            switch (nColumnIndex)
            {
                case 0:
                    return false;
                case 1:
                    return IsAlarmGroupTemplateEditable();
                case 2:
                case 3:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        public void SetValue(int nColumnIndex, object value)
        {
            // The row's index among the rows of its parent (the model's sentinel for a top row).
            var iIndex = ((ITreeTableNode)_nodeParent ?? _model.Sentinel).GetIndex(this);

            switch (nColumnIndex)
            {
                case 0: //Path
                    break;
                case 1: //AlarmGroupTemplate
                case 2: //AlarmGroup
                case 3: //CreateAlarm
                    // The value is passed on as received; the model's handler decides how the
                    // instance changes.
                    _model.RaiseInstanceAlarmChanged(this, iIndex, nColumnIndex, value);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        public IAlarmInstance AlarmInstance
        {
            get { return _aii; }
        }

        /// <summary>
        /// Top-level rows report the model's Sentinel as their parent, so the event args carry the
        /// parent, the node's index within it and the node itself. A null node fails the debug
        /// assertion and then throws ArgumentNullException.
        /// </summary>
        public TreeTableModelEventArgs CreateEventArgs(InstanceAlarmNodeBase node)
        {
            System.Diagnostics.Debug.Assert(node != null, "node != null");
            if (node == null)
            {
                throw new System.ArgumentNullException("node");
            }

            var treeTableNode = node.Parent != null ? node.Parent : _model.Sentinel;
            return new TreeTableModelEventArgs(treeTableNode, treeTableNode.GetIndex(node), node);
        }

        #endregion


        /// <summary>
        /// Equal indexes leave the list unchanged, and an index outside the child list throws from
        /// the List indexer.
        /// </summary>
        public void SwapChildren(int nIndex1, int nIndex2)
        {
            var tmp = _lstChildren[nIndex1];
            _lstChildren[nIndex1] = _lstChildren[nIndex2];
            _lstChildren[nIndex2] = tmp;
        }
    }
}
