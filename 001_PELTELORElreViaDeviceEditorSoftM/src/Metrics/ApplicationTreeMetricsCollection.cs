/*
 * Builds and maintains a tree of per-application license metric nodes for one device, following
 * how application objects nest inside each other in the project. The constructor fetches the
 * device's application objects and keeps retrying the ones that could not be placed until a full
 * pass adds nothing, so a child whose parent node was missing gets placed once the parent exists.
 * Add either hangs an application under its parent's node or puts it in the root set. _allNodes
 * indexes every node by Guid and is what Remove, Rename and CodeChanged look up; Metrics shows
 * only roots, MetricsFlat every node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.LicenseManagement;
using _3S.ElreVia.ApplicationObject;


namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    internal class ApplicationTreeMetricsCollection<T>
        where T : IApplicationMetricsTreeNodeData
    {
        /// <summary>
        /// Every node keyed by its application Guid; Dictionary.Add in CreateNewNode throws if the
        /// same Guid is added twice.
        /// </summary>
        private readonly Dictionary<Guid, TreeNode> _allNodes =
            new Dictionary<Guid, TreeNode>();
        /// <summary>
        /// Nodes for applications without an application ancestor that sit under this device; each
        /// one is also in _allNodes.
        /// </summary>
        private readonly HashSet<TreeNode> _rootNodes =
            new HashSet<TreeNode>();
        public IEnumerable<ILicensedSoftwareMetric> MetricsFlat
            => _allNodes.Values;

        public IEnumerable<ILicensedSoftwareMetric> Metrics
            => _rootNodes;

        private readonly Guid _gdDevice;
        private readonly int _iProjectHandle;
        private readonly Func<Guid, T> _createData;

        public ApplicationTreeMetricsCollection(int iProjectHandle, Guid gdDevice,
            Func<Guid, T> createData)
        {
            _iProjectHandle = iProjectHandle;
            _gdDevice = gdDevice;
            _createData = createData;

            var potentiallyChildApps = new HashSet<Guid>(APEnvironment.ObjectMgr
                .GetAllObjects<IApplicationObject>(iProjectHandle, gdDevice));

            //not all potential children were added on first try
            int preCount;
            // Example: if child B is visited before its parent A, pass 1 adds only A, pass 2 adds
            // B, and pass 3 leaves the count unchanged, which ends the loop; applications that can
            // never be placed simply stay out of the tree.
            do
            {
                preCount = potentiallyChildApps.Count();
                //Add all apps to the tree until no app can be added anymore
                foreach (var child in potentiallyChildApps.ToList())
                {
                    // ToList above iterates over a copy, which lets this loop remove entries from
                    // the set while enumerating.
                    if (Add(child))
                        potentiallyChildApps.Remove(child);
                }
            }
            while (preCount > potentiallyChildApps.Count());
        }

        /// <summary>
        /// True only when a node was created; false means the parent node is not there yet or the
        /// application is not under this device.
        /// </summary>
        internal bool Add(Guid gdApp)
            => IsChildApp(gdApp)
                ? TryAddChildApp(gdApp)
                : TryAddTopLevelApp(gdApp);

        private bool IsChildApp(Guid gdApp) => APEnvironment.ObjectMgr
            .AnyAncestor<IApplicationObject>(_iProjectHandle, gdApp);

        /// <summary>
        /// On success the node is stored both in _allNodes and in the parent's sub-node set.
        /// </summary>
        private bool TryAddChildApp(Guid gdApp)
        {
            bool hasParentNode = TryGetParentNode(gdApp, out var parentNode);
            if (hasParentNode)
            {
                TreeNode newNode = CreateNewNode(gdApp);
                parentNode.AddSubNode(newNode);
            }
            return hasParentNode;
        }

        /// <summary>
        /// Only the immediate parent object is looked up, so the child is placed only when that
        /// exact parent already has a node.
        /// </summary>
        private bool TryGetParentNode(Guid gdApp, out TreeNode parentNode)
        {
            Guid parentGuid = APEnvironment.ObjectMgr
                .GetParentObjectGuid(_iProjectHandle, gdApp);
            return _allNodes.TryGetValue(parentGuid, out parentNode);
        }

        /// <summary>
        /// A top-level application is accepted only when the device is among its ancestors;
        /// otherwise nothing is stored.
        /// </summary>
        private bool TryAddTopLevelApp(Guid gdApp)
        {
            bool bHasParent = IsAppOfThisDevice(gdApp);
            if (bHasParent)
            {
                TreeNode newNode = CreateNewNode(gdApp);
                _rootNodes.Add(newNode);
            }
            return bHasParent;
        }

        private bool IsAppOfThisDevice(Guid gdApp)
            => APEnvironment.ObjectMgr
            .HasAncestor(_iProjectHandle, gdApp, _gdDevice);

        /// <summary>
        /// The node takes its name from the object's meta stub and its data from the factory passed
        /// to the constructor, and it is indexed before the caller attaches it to a parent or the
        /// roots.
        /// </summary>
        private TreeNode CreateNewNode(Guid gdApp)
        {
            var node = new TreeNode(APEnvironment.ObjectMgr.GetMetaObjectStub(_iProjectHandle,
                    gdApp).Name, _createData(gdApp));
            _allNodes.Add(gdApp, node);
            return node;
        }

        /// <summary>
        /// Detaches the node from every other node and from the roots, then drops it from the
        /// index; only that one Guid is removed, and an unknown Guid returns false.
        /// </summary>
        internal bool Remove(Guid gdObject)
        {
            if (_allNodes.TryGetValue(gdObject, out var nodeToRemove))
            {
                var parents = _allNodes.Where(kvp => kvp.Key != gdObject)
                    .Select(kvp => kvp.Value);
                foreach (var node in parents) 
                    node.RemoveSubNode(nodeToRemove);
                _rootNodes.Remove(nodeToRemove);
            }
            return _allNodes.Remove(gdObject);
        }

        /// <summary>
        /// Reads the current name from the meta stub; returns false when the Guid is not tracked or
        /// no name is available.
        /// </summary>
        internal bool Rename(Guid gdObject)
        {
            if (_allNodes.TryGetValue(gdObject, out var node))
            {
                string name = APEnvironment.ObjectMgr
                    .GetMetaObjectStub(_iProjectHandle, gdObject)?.Name;
                if (name != null)
                {
                    node.Rename(name);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A clean call with Guid.Empty refreshes every node; any other call refreshes only the
        /// named application's node, if it is tracked.
        /// </summary>
        public void CodeChanged(Guid gdApplication, bool bClean)
        {
            if (bClean && gdApplication == Guid.Empty)
            {
                foreach (TreeNode node in _allNodes.Values)
                    node.CodeChanged(bClean);
                return;
            }


            if (_allNodes.TryGetValue(gdApplication, out var appNode))
            {
                appNode.CodeChanged(bClean);
            }
        }

        /// <summary>
        /// Metric node for one application; its data supplies Size and Unit, and its children are
        /// the data's own metrics followed by nested application nodes.
        /// </summary>
        private class TreeNode : ILicensedSoftwareMetric
        {
            private readonly IApplicationMetricsTreeNodeData _data;
            private readonly HashSet<TreeNode> _subNodes =
                new HashSet<TreeNode>();
            public TreeNode(string applicationName, IApplicationMetricsTreeNodeData data)
            {
                _data = data;
                Description = applicationName;
            }

            public void CodeChanged(bool bClean) => _data.Update(bClean);

            public bool AddSubNode(TreeNode node) => _subNodes.Add(node);

            public void RemoveSubNode(TreeNode node) => _subNodes.Remove(node);

            public void Rename(string name) => Description = name;

            public string Description { get; private set; }
            public System.Drawing.Icon Icon
                => SoftMotionMetricsCommon.ApplicationIcon;
            public ulong? Size => _data.Size;
            public string Unit => _data.Unit;

            public Guid ObjectGuid => Guid.Empty;

            /// <summary>
            /// Example: an application with one nested application yields the data's metrics first
            /// and then the nested node.
            /// </summary>
            public IEnumerable<ILicensedSoftwareMetric> SubMetrics => _data.Metrics.Concat(_subNodes);
        }
    }
}
