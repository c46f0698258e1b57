/*
 * Shared provider logic for the SoftMotion license metrics. Initialize builds the application tree
 * for a project and device from the subclass's CreateData, and the object add, remove and rename
 * events and CodeChanged are forwarded to that tree. Before Initialize those calls return false or
 * do nothing, and Metrics is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.LicenseManagement;
using _3S.ElreVia.ApplicationObject;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    public abstract class LicensedSoftMotionMetricProviderBase
        : ILicensedSoftwareMetricProvider2
    {

        ApplicationTreeMetricsCollection<IApplicationMetricsTreeNodeData> _appTrees;

        internal abstract Func<Guid, IApplicationMetricsTreeNodeData> CreateData { get; }
        public double ConversionFactor => 1;

        public abstract string UnitLicenseLimit { get; }

        public abstract uint ProductCode { get; }

        public bool SupportsObjectModified => false;
        public bool Available => true;
        /// <summary>
        /// Sums Size over every node in the tree, nested ones included, counting null as 0; for
        /// example, a parent application with 2 and a nested one with 3 gives 5. Inactive licensing
        /// or a tree that has not been built gives ulong.MaxValue.
        /// </summary>
        public ulong Size
        {
            get
            {
                if (SoftMotionMetricsCommon.LicensingActive)
                    return
                    _appTrees?.MetricsFlat.Aggregate(
                        0UL, (sum, m) => sum + (m.Size ?? 0UL)) ?? ulong.MaxValue;
                return ulong.MaxValue;
            }
        }

        public IEnumerable<ILicensedSoftwareMetric> Metrics =>
            _appTrees?.Metrics;

        public IEnumerable<Type> RelevantObjectTypes { get; } =
            new[] {typeof(IApplicationObject)};

        public abstract ILicensedSoftwareMetricsCategory Category { get; }
        public void CodeChanged(Guid gdApplication, bool bClean)
            => _appTrees?.CodeChanged(gdApplication, bClean);

        /// <summary>
        /// Each call replaces the tree, which is rebuilt from the project's current objects.
        /// </summary>
        public void Initialize(int iProjectHandle, Guid gdDevice)
        {
            _appTrees = new ApplicationTreeMetricsCollection
                <IApplicationMetricsTreeNodeData>(iProjectHandle, gdDevice, CreateData);
        }

        /// <summary>
        /// Every object counts as relevant; the tree's Add decides whether it is an application
        /// under this device.
        /// </summary>
        public bool IsRelevantObject(int nProjectHandle, Guid gdObject, Guid gdDevice)
            => true;

        public bool ObjectAdded(Guid gdObject, Guid gdParentObject)
            => _appTrees?.Add(gdObject) ?? false;

        /// <summary>
        /// Modifications are ignored, which matches SupportsObjectModified being false.
        /// </summary>
        public bool ObjectModified(Guid gdObject) => false;

        public bool ObjectRemoved(Guid gdObject)
            => _appTrees?.Remove(gdObject) ?? false;

        public bool ObjectRenamed(Guid gdObject)
            => _appTrees?.Rename(gdObject) ?? false;

        public abstract string Unit { get; }

        public abstract string Description { get; }
        public abstract Icon Icon { get; }
        public abstract int SortOrder { get; }
        public abstract ILicensedSoftwareMetricProvider Duplicate();

        public abstract string GetMetricSizeToolTipText(bool bChildNode);
    }
}
