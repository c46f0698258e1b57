/*
 * Builds the compare trees for an alarm configuration object and records which differences the
 * user takes over into the left object. GetLeftTree and GetRightTree read each side through its
 * object provider and build the same shape of tree through GetTree: a sentinel root holding an
 * optional global alarm ID branch, an alarm instances branch and an alarm task settings branch.
 * Accepted differences go into one modifications table that derived providers share, and Finish
 * applies them to a writable copy of the left object and stores it. Single-value accepts are
 * routed to the provider that owns the selected node.
 */
using _3S.ElreVia.AlarmConfigurationEditors.Compare.Nodes;
using _3S.ElreVia.AlarmConfigurationEditors.Compare.TreeBuilder;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ProjectCompare;
using System;
using System.Diagnostics;

namespace _3S.ElreVia.AlarmConfigurationEditors.Compare.ContentProvider
{
    internal class AlarmConfigurationDiffContentProviderBase : IDiffGenericContentProvider
    {
        /// <summary>
        /// Set by the diff viewer through ParentViewer; stays null until then.
        /// </summary>
        private IDiffGenericViewer _parentViewer = null;
        /// <summary>
        /// Root of the last left tree built by GetLeftTree and the target list for block insertions
        /// and deletions.
        /// </summary>
        protected IDiffGenericListNode _leftListNode;
        /// <summary>
        /// Collects every accepted change for the left side until Finish applies them.
        /// </summary>
        protected readonly IDiffGenericModificationsTable _modifications;

        private readonly IObjectProvider _leftProvider;
        private readonly IObjectProvider _rightProvider;

        internal AlarmConfigurationDiffContentProviderBase(IObjectProvider leftProvider, IObjectProvider rightProvider)
        {
            Debug.Assert(leftProvider != null, "leftProvider != null");
            Debug.Assert(rightProvider != null, "rightProvider != null");
            _leftProvider = leftProvider;
            _rightProvider = rightProvider;
            _modifications = APEnvironment.CreateDiffModificationsTable();
        }

        /// <summary>
        /// Returns null for objects that do not implement IAlarmConfigurationObject3, and GetTree
        /// then leaves the global ID branch out of the tree altogether.
        /// </summary>
        private IDiffGenericNode GetDiffNodeGlobalId(IObject obj)
        {
            AlarmConfigMainStaticDiffNode globalRootCompareNode = null;

            IAlarmConfigurationObject3 alarmConfigSourceObj = obj as IAlarmConfigurationObject3;
            if (alarmConfigSourceObj != null)
            {
                globalRootCompareNode =
                     new AlarmConfigMainStaticDiffNode(Strings.GlobalUniqueAlarmIds, Common.Utils.GetIcon("AlarmGroupTemplateSmall"));
                EditableDiffNode globalIdCompareNode =
                    new EditableDiffNode(alarmConfigSourceObj.GlobalUniqueAlarmIds, ConfigurationEntry.GlobalUniqueAlarmIds);
                globalRootCompareNode.AddChild(globalIdCompareNode);
            }
            return globalRootCompareNode;
        }

        /// <summary>
        /// The branch root is always created, so both trees keep an instances node. If the object
        /// has no instance manager, the root holds a single placeholder child. Otherwise its first
        /// child holds the compile-time check setting, followed by one node per alarm instance in
        /// the manager's order.
        /// </summary>
        private AlarmConfigMainStaticDiffNode GetDiffNodeAlarmInstances(IObject obj)
        {
            AlarmConfigMainStaticDiffNode compareRootNode = new AlarmConfigMainStaticDiffNode(Strings.AlarmConfigCompare_AlarmInstances, Common.Utils.GetIcon("AlarmGroupTemplateSmall"));
            IAlarmConfigurationObject3 alarmSourceObject = obj as IAlarmConfigurationObject3;
            if (alarmSourceObject != null)
            {
                IAlarmInstanceManager compileNode = alarmSourceObject.AlarmInstanceManager;
                if (compileNode == null)
                {
                    AlarmConfigMainStaticDiffNode noInstancesNode = new AlarmConfigMainStaticDiffNode(Strings.AlarmInstanceDiffNoInstances);
                    compareRootNode.AddChild(noInstancesNode);
                }
                else
                {
                    AlarmConfigMainStaticDiffNode compilationCheckNode = new AlarmConfigMainStaticDiffNode(Strings.AlarmConfigCompare_CheckAlarmInstances);
                    ConfigCheckNodeDiffNode checkDuringCompilationCompareNode =
                        new ConfigCheckNodeDiffNode(this, compileNode.AlarmInstanceCheckDuringCompilation);

                    compilationCheckNode.AddChild(checkDuringCompilationCompareNode);
                    compareRootNode.AddChild(compilationCheckNode);
                    foreach (IAlarmInstance alarmInstance in compileNode.AlarmInstances)
                    {
                        // Each instance node gets three labelled children, each wrapping one
                        // detail node: group template, alarm group (which also receives the
                        // configuration object's GUID) and create column.
                        InstanceAlarmVariableDiffNode alarmInstancesNode = new InstanceAlarmVariableDiffNode(this, alarmInstance);

                        InstanceAlarmGroupTemplateDiffNode groupTemplateNode = new InstanceAlarmGroupTemplateDiffNode(this, alarmInstance);
                        AlarmConfigMainStaticDiffNode groupTemplateRootNodeCompare = new AlarmConfigMainStaticDiffNode(Strings.AlarmGroupTemplateObject_Name, Common.Utils.GetIcon("AlarmGroupTemplateSmall"));
                        groupTemplateRootNodeCompare.AddChild(groupTemplateNode);
                        alarmInstancesNode.AddChild(groupTemplateRootNodeCompare);

                        InstanceAlarmGroupDiffNode alarmGroup = new InstanceAlarmGroupDiffNode(this, alarmInstance, obj.MetaObject.ObjectGuid);
                        AlarmConfigMainStaticDiffNode groupRootNodeCompare = new AlarmConfigMainStaticDiffNode(Strings.AlarmGroupObject_Name, Common.Utils.GetIcon("AlarmGroupSmall"));
                        groupRootNodeCompare.AddChild(alarmGroup);
                        alarmInstancesNode.AddChild(groupRootNodeCompare);

                        InstanceCreateColumnDiffNode createColumnNode = new InstanceCreateColumnDiffNode(this, alarmInstance);
                        AlarmConfigMainStaticDiffNode createColumnRootNodeCompare = new AlarmConfigMainStaticDiffNode(Strings.AlarmInstanceModel_Create, null);
                        createColumnRootNodeCompare.AddChild(createColumnNode);
                        alarmInstancesNode.AddChild(createColumnRootNodeCompare);

                        compareRootNode.AddChild(alarmInstancesNode);
                    }
                }
            }
            return compareRootNode;
        }

        /// <summary>
        /// As with the instances branch, the root is returned even when the object lacks
        /// IAlarmConfigurationObject4, and in that case it has no children. Otherwise it gets five
        /// labelled entries in fixed order: task active, interval, priority, change state to normal
        /// and inactive timestamps, each wrapping an editable node bound to its configuration
        /// entry.
        /// </summary>
        private AlarmConfigMainStaticDiffNode GetDiffNodeAlarmSettings(IObject obj)
        {
            AlarmConfigMainStaticDiffNode compareRootNode = new AlarmConfigMainStaticDiffNode(Strings.CompareAlarmTaskSettings, Common.Utils.GetIcon("ApplicationSmallGray"));
            IAlarmConfigurationObject4 alarmSourceObject = obj as IAlarmConfigurationObject4;
            if (alarmSourceObject != null)
            {
                AlarmConfigMainStaticDiffNode alarmTaskActiveRootCompareNode = new AlarmConfigMainStaticDiffNode(Strings.CompareAlarmTaskActive);
                EditableDiffNode alarmTaskActiveCompareNode = new EditableDiffNode(alarmSourceObject.StorageTaskActive, ConfigurationEntry.AlarmStorageTaskActive);
                alarmTaskActiveRootCompareNode.AddChild(alarmTaskActiveCompareNode);
                AlarmConfigMainStaticDiffNode alarmTaskIntervalCompareNode = new AlarmConfigMainStaticDiffNode(Strings.CompareAlarmTaskInterval);
                EditableDiffNode intervalCompareNode = new EditableDiffNode(alarmSourceObject.StorageTaskInterval, ConfigurationEntry.AlarmStorageTaskInterval);
                alarmTaskIntervalCompareNode.AddChild(intervalCompareNode);
                AlarmConfigMainStaticDiffNode alarmTaskPriorityRootCompareNode = new AlarmConfigMainStaticDiffNode(Strings.CompareAlarmTaskPriority);
                EditableDiffNode priorityCompareNode = new EditableDiffNode(alarmSourceObject.StorageTaskPriority, ConfigurationEntry.AlarmStorageTaskPriority);
                alarmTaskPriorityRootCompareNode.AddChild(priorityCompareNode);
                AlarmConfigMainStaticDiffNode stateToNormalCompareNode = new AlarmConfigMainStaticDiffNode(Strings.CompareChangeStateToNormal);
                EditableDiffNode changeStateToNormalCompareNode = new EditableDiffNode(alarmSourceObject.ChangeStateToNormal, ConfigurationEntry.ChangeStateToNormal);
                stateToNormalCompareNode.AddChild(changeStateToNormalCompareNode);                
                AlarmConfigMainStaticDiffNode assignInactiveCompareNode = new AlarmConfigMainStaticDiffNode(Strings.CompareAssignInactiveTimestamps);
                EditableDiffNode assignInactiveTimestampsCompareNode = new EditableDiffNode(alarmSourceObject.AssignInactiveTimestamps, ConfigurationEntry.AssignInactiveTimestamps);
                assignInactiveCompareNode.AddChild(assignInactiveTimestampsCompareNode);

                compareRootNode.AddChild(alarmTaskActiveRootCompareNode);
                compareRootNode.AddChild(alarmTaskIntervalCompareNode);
                compareRootNode.AddChild(alarmTaskPriorityRootCompareNode);
                compareRootNode.AddChild(stateToNormalCompareNode);
                compareRootNode.AddChild(assignInactiveCompareNode);               
            }
            return compareRootNode;
        }

        #region Implementation of IDiffGenericContentProviderBase
        public void Finish(bool commit)
        {
            // Nothing is written when the compare is cancelled or no change was accepted; past
            // this check commit is always true.
            if (!commit || !IsDirty()) return;

            IObject objectToWrite = null;
            try
            {
                // GetToModify supplies the object the modifications are written into, while the
                // tree builders read through GetToRead.
                objectToWrite = _leftProvider.GetToModify();
                _modifications.AssignModifications(objectToWrite);
            }
            finally
            {
                // Because this runs in the finally block, the object is passed back to SetObject
                // even when AssignModifications throws.
                if (objectToWrite != null)
                {
                    APEnvironment.ObjectMgr.SetObject(objectToWrite.MetaObject, commit, this);
                }
            }
        }

        public IDiffGenericViewer ParentViewer
        {
            get { return _parentViewer; }
            set
            {
                // A null viewer is refused, so once set, the property can only be replaced by
                // another viewer.
                if (value == null)
                {
                    throw new ArgumentNullException("ParentViewer");
                }
                _parentViewer = value;
            }
        }

        public bool AcceptSingle(IDiffGenericNodePair selection)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");

            if (selection.Left == null &&
                    selection.Right == null)
                return false;
            // The owning provider is taken from the left node, or from the right one when the left
            // is missing.
            IDiffGenericNodeWithProvider nodeWithProvider = (selection.Left != null ? selection.Left : selection.Right) as IDiffGenericNodeWithProvider;
            if (nodeWithProvider != null)
            {
                IDiffGenericContentProviderBase provider = nodeWithProvider.Provider;
                Debug.Assert(selection != null, "selection != null");
                Debug.Assert(provider != null, "provider != null");
                if (ReferenceEquals(provider, this))
                {
                   return DoAcceptSingle(selection);
                }
                else
                    return provider.AcceptSingle(selection);
            }
            else
                _modifications.AcceptValueModification(selection);

            // A node without a provider has its value change recorded directly. The result is
            // false in that case, and also after DoAcceptSingle, which never returns true.
            return false;
        }

        public bool CanAcceptSingle(IDiffGenericNodePair selection)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");

            if (selection.Left == null &&
                    selection.Right == null)
                return false;

            IDiffGenericNodeWithProvider nodeWithProvider = (selection.Left != null ? selection.Left : selection.Right) as IDiffGenericNodeWithProvider;
            if (nodeWithProvider != null)
            {
                IDiffGenericContentProviderBase provider = nodeWithProvider.Provider;
                // A node that reports no provider is not accepted.
                if (provider == null)
                    return false;
                if (ReferenceEquals(provider, this))
                {
                    return DoCanAcceptSingle(selection);
                }
                else
                    return provider.CanAcceptSingle(selection);
            }
            else 
            if (selection.Left is IDiffGenericNodeWithSimpleValue && selection.Right is IDiffGenericNodeWithSimpleValue)
            {
                // Nodes outside any provider qualify only when both sides carry a simple value; a
                // one-sided pair fails because a null side matches no type test.
                return true;
            }

            return false;
        }

        private bool DoAcceptSingle(IDiffGenericNodePair singleSelection)
        {
            Debug.Assert(singleSelection != null, "singleSelection != null");

            // Only two-sided pairs change a value; one-sided pairs are left to the block accept of
            // the derived provider.
            if (singleSelection.Left != null && singleSelection.Right != null)
            {
                _modifications.AcceptValueModification(singleSelection);
            }
            return false;
        }

        private bool DoCanAcceptSingle(IDiffGenericNodePair singleSelection)
        {
            Debug.Assert(singleSelection != null, "singleSelection != null");

            if (singleSelection.Left == null &&
                   singleSelection.Right == null)
                return false;

            // One-sided pairs, an insertion or a deletion, are not single accepts; only pairs with
            // both sides present return true.
            if (singleSelection.Left == null)
            {
                return false;
            }
            else if (singleSelection.Right == null)
            {
                return false;
            }
            return true;
        }
        #endregion

        public IDiffGenericNode GetLeftTree()
        {
            // Keeps the left root as the list node that block edits target; the cast requires the
            // sentinel root built by GetTree to be a list node.
            _leftListNode = (IDiffGenericListNode)GetTree(_leftProvider.GetToRead());
            return _leftListNode;
        }

        public IDiffGenericNode GetRightTree()
        {
            // The right tree is built the same way but not kept, since changes are only written to
            // the left side.
            return GetTree(_rightProvider.GetToRead());
        }

        public bool IsDirty()
        {
            return _modifications.IsDirty();
        }

        private IDiffGenericNode GetTree(IObject obj)
        {
            Debug.Assert(obj != null, "obj != null");

            // Branches are built on every call and added in fixed order: global IDs when present,
            // then instances, then task settings.
            AlarmConfigSentinelDiffNode rootNode = new AlarmConfigSentinelDiffNode(this);
            IDiffGenericNode alarmConfigCompareNode = GetDiffNodeGlobalId(obj);
            AlarmConfigMainStaticDiffNode compareNode = GetDiffNodeAlarmInstances(obj);
            AlarmConfigMainStaticDiffNode compareAlarmTaskCompileNode = GetDiffNodeAlarmSettings(obj);
            if (alarmConfigCompareNode != null)
            {
                rootNode.AddChild(alarmConfigCompareNode);
            }
            rootNode.AddChild(compareNode);
            rootNode.AddChild(compareAlarmTaskCompileNode);
            return rootNode;
        }
    }
}
