/*
 * Collects the SoftMotion object names of one application once, in the constructor; afterwards the
 * four lists never change. The project holding the application is looked up first, then the
 * nearest device above the application, which is taken as the PLC. Drives are found among the
 * devices of that PLC, while axis groups and CNC objects come from below the application itself.
 * The counts are worked out from the lists on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.CNCEditor;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.DeviceEditorSoftMotion.Metrics
{
    /// <summary>
    /// Counts what an application runs of SoftMotion: the axes of the drives below its PLC device (real,
    /// or virtual by their VIRTUAL parameter), its axis groups (SoftMotion objects, by instance
    /// name) and its CNC programs, each run by one interpolator.
    /// </summary>
    internal class SoftMotionMetrics : ISoftMotionMetrics
    {
        public SoftMotionMetrics(Guid gdApp)
        {
            var realAxes = new List<string>();
            var virtualAxes = new List<string>();
            var axisGroups = new List<string>();
            var cncInterpolators = new List<string>();
            // The result is -1 when no open project holds the application. In that case all four
            // lists stay empty and every count is 0.
            int nProj = FindProject(gdApp);
            if (nProj >= 0)
            {
                IObjectManager objMgr = APEnvironment.ObjectMgr;
                IMetaObjectStub mosPlc = objMgr.GetMetaObjectStub(nProj, gdApp);
                // Climbs one parent at a time until it reaches a device object. If there is no
                // device above, it stops at the top object. For example, an application directly
                // below a PLC device takes one step.
                while (mosPlc.ParentObjectGuid != Guid.Empty && !typeof(IDeviceObject).IsAssignableFrom(mosPlc.ObjectType))
                    mosPlc = objMgr.GetMetaObjectStub(nProj, mosPlc.ParentObjectGuid);
                Guid gdPlc = mosPlc.ObjectGuid;
                foreach (IMetaObjectStub mos in objMgr.GetAllMetaObjectStubs<IDeviceObject>(nProj, gdPlc))
                {
                    var device = (IDeviceObject)objMgr.GetObjectToRead(nProj, mos.ObjectGuid).Object;
                    // Only the first connector with a drive module type counts, so each device
                    // adds at most one axis name.
                    IConnector drive = device.Connectors.FirstOrDefault(c => APEnvironment.StaticSoftMotionEditor.IsSMDriveModuleType(c.ModuleType));
                    if (drive != null)
                        (ParamAccessor.ToBool(drive.HostParameterSet.GetParameter(DeviceParameter.VIRTUAL)?.Value) ? virtualAxes : realAxes).Add(mos.Name);
                }
                foreach (IMetaObjectStub mos in objMgr.GetAllMetaObjectStubs<ISoftMotionObject>(nProj, gdApp))
                    axisGroups.Add(((ISoftMotionObject)objMgr.GetObjectToRead(nProj, mos.ObjectGuid).Object).FBInstanceName);
                // Each CNC object adds one interpolator name.
                cncInterpolators.AddRange(objMgr.GetAllMetaObjectStubs<ICNCObject>(nProj, gdApp).Select(mos => mos.Name));
            }
            RealAxes = realAxes;
            VirtualAxes = virtualAxes;
            AxisGroups = axisGroups;
            CNCInterpolators = cncInterpolators;
        }

        public IEnumerable<string> RealAxes { get; }

        public IEnumerable<string> VirtualAxes { get; }

        public IEnumerable<string> CNCInterpolators { get; }

        public IEnumerable<string> AxisGroups { get; }

        /// <summary>
        /// Count() walks the list again on each read; this is cheap because the lists are fixed.
        /// </summary>
        public int NumRealAxes => RealAxes.Count();

        public int NumVirtualAxes => VirtualAxes.Count();

        public int NumCNCInterpolators => CNCInterpolators.Count();

        public int NumAxisGroups => AxisGroups.Count();

        /// <summary>
        /// The larger of the numbers of real and virtual axes.
        /// </summary>
        public int NumAxes => Math.Max(NumRealAxes, NumVirtualAxes);

        /// <summary>
        /// For example, 2 axis groups and 1 CNC object give 3.
        /// </summary>
        public int NumAxisGroupsAndCNCInterpolators => NumAxisGroups + NumCNCInterpolators;

        /// <summary>
        /// The open project that holds the application, or -1.
        /// </summary>
        private static int FindProject(Guid gdApp)
        {
            // If more than one open project holds the object, the first project in the engine's
            // order is used.
            IProject project = APEnvironment.Engine.Projects.Projects.FirstOrDefault(p => APEnvironment.ObjectMgr.ExistsObject(p.Handle, gdApp));
            return project?.Handle ?? -1;
        }
    }
}
