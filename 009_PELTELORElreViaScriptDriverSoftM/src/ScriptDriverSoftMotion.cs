/*
 * Registers the SoftMotion script globals sm_profiles, Version and sm_metrics when the driver
 * loads, and backs them with shared services. APEnvironment builds one DependencyBag lazily, on
 * the first read of any of its properties. The bag's constructor has the component model inject
 * the providers for the profile manager, the metrics provider and the object manager. The
 * script-facing wrappers forward each call to those services and turn sequences into Python tuples
 * through the executor's engine. Metrics are read once, when get_metrics_for_application creates
 * them, while profile data is fetched again on every property access.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.ScriptEngine;
using _3S.ElreVia.SoftMotion;
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.ScriptEngine.BasicFunctionality;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.ApplicationObject;

namespace _3S.ElreVia.ScriptDriverSoftMotion
{
    [TypeGuid("{89542636-F752-42A3-AD4D-1FBBD707EA4D}")]
    public class ScriptDriverSoftMotion : IScriptDriver
    {
        public ScriptDriverSoftMotion()
        {
        }

        public void OnDriverLoad(IScriptExecutor executor)
        {
            executor.ProvideObjectForScript("sm_profiles", new ScriptSoftMotionProfileMgr(executor));
            // Makes the System.Version type itself available to scripts; it is the type that
            // current_version reads and writes.
            executor.ProvideObjectForScript("Version", executor.Engine.PrepareType(typeof(Version)));
            executor.ProvideObjectForScript("sm_metrics", new ScriptSoftMotionMetricsProvider(executor));
        }
    }


    static class APEnvironment
    {
        public static ISoftMotionProfileMgr SoftMotionProfileMgr
        {
            get
            {
                return s_bag.Value.SoftMotionProfileMgrProvider.Value;
            }
        }

        public static ISoftMotionMetricsProvider SoftMotionMetricsProvider
        {
            get
            {
                return s_bag.Value.SoftMotionMetricsProviderProvider.Value;
            }
        }

        public static IObjectManager ObjectMgr
        {
            get
            {
                return s_bag.Value.ObjectMgrProvider.Value;
            }
        }

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode, so the bag and its dependency injection
        /// are created once, at the first property read, not when the driver loads.
        /// </summary>
        static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() =>
        {
            return new DependencyBag();
        });
    }

    class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Fills the properties marked InjectSingleInstance through their private setters; they
            // are unset until this call returns.
            Core.ComponentModel.ComponentModel.Singleton.InjectDependencies(this, GetType());
        }
        public void InjectionComplete()
        {

        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionProfileMgr> SoftMotionProfileMgrProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionMetricsProvider> SoftMotionMetricsProviderProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider
        {
            get;
            private set;
        }
    }

    public interface IScriptSoftMotionProfileMgr
    {
        Version current_version { get; set; }
        void set_newest_version();
        IList<object> available_versions { get; }
    }

    public interface IScriptSoftMotionMetricsProvider
    {
        IScriptSoftMotionMetrics get_metrics_for_application(IExtendedObject<IScriptObject> application);
    }

    public interface IScriptSoftMotionMetrics
    {
        IList<object> real_axes { get; }
        IList<object> virtual_axes { get; }
        IList<object> cnc_interpolators { get; }
        IList<object> axis_groups { get; }

        int num_real_axes { get; }
        int num_virtual_axes { get; }
        int num_cnc_interpolators { get; }
        int num_axis_groups { get; }
    }

    class ScriptSoftMotionMetricsProvider : IScriptSoftMotionMetricsProvider
    {
        IScriptExecutor _executor;

        public ScriptSoftMotionMetricsProvider(IScriptExecutor executor)
        {
            _executor = executor;
        }

        public IScriptSoftMotionMetrics get_metrics_for_application(IExtendedObject<IScriptObject> application)
        {
            // Only the stub is fetched, to check the object's type; the cast requires the script
            // object to also be an IScriptTreeObject.
            var obj_stub = APEnvironment.ObjectMgr.GetMetaObjectStub(((IScriptTreeObject)application.BaseObject).handle, application.BaseObject.guid);

            if (!typeof(IApplicationObject).IsAssignableFrom(obj_stub.ObjectType))
            {
                throw new ArgumentException("Provided object is no application", nameof(application));
            }

            // Only the application guid is passed on, and the metrics are read immediately in the
            // constructor.
            return new ScriptSoftMotionMetrics(_executor, application.BaseObject.guid);
        }
    }

    class ScriptSoftMotionMetrics : IScriptSoftMotionMetrics
    {

        public ScriptSoftMotionMetrics(IScriptExecutor executor, Guid gd_app)
        {
            // When the provider returns null, every list property stays null and every count stays
            // 0.
            var sm_metrics = APEnvironment.SoftMotionMetricsProvider.GetMetricsForApplication(gd_app);

            if (sm_metrics != null)
            {
                // A null sequence becomes an empty tuple, so scripts can iterate each list without
                // a null check; the counts below are copied as reported, not computed from these
                // tuples.
                real_axes = executor.Engine.CreatePythonTuple(sm_metrics.RealAxes ?? Enumerable.Empty<string>());
                virtual_axes = executor.Engine.CreatePythonTuple(sm_metrics.VirtualAxes ?? Enumerable.Empty<string>());
                cnc_interpolators = executor.Engine.CreatePythonTuple(sm_metrics.CNCInterpolators ?? Enumerable.Empty<string>());
                axis_groups = executor.Engine.CreatePythonTuple(sm_metrics.AxisGroups ?? Enumerable.Empty<string>());

                num_real_axes = sm_metrics.NumRealAxes;
                num_virtual_axes = sm_metrics.NumVirtualAxes;
                num_cnc_interpolators = sm_metrics.NumCNCInterpolators;
                num_axis_groups = sm_metrics.NumAxisGroups;
            }
        }

        public IList<object> real_axes { get; }
        public IList<object> virtual_axes { get; }
        public IList<object> cnc_interpolators { get; }
        public IList<object> axis_groups { get; }

        public int num_real_axes { get; }
        public int num_virtual_axes { get; }
        public int num_cnc_interpolators { get; }
        public int num_axis_groups { get; }
    }

    class ScriptSoftMotionProfileMgr : IScriptSoftMotionProfileMgr
    {
        IScriptExecutor _executor;
        internal ScriptSoftMotionProfileMgr(IScriptExecutor executor)
        {
            _executor = executor;
        }
        public IList<object> available_versions
        {
            get
            {
                // Builds a new tuple on every read, reflecting the versions the manager reports at
                // that moment.
                return _executor.Engine.CreatePythonTuple(APEnvironment.SoftMotionProfileMgr.AvailableVersions);
            }
        }

        public Version current_version
        {
            get
            {
                return APEnvironment.SoftMotionProfileMgr.CurrentVersion;
            }
            set
            {
                // Forwards the value unchanged, so any checks on it are those of the profile
                // manager.
                APEnvironment.SoftMotionProfileMgr.CurrentVersion = value;
            }
        }

        public void set_newest_version()
        {
            // Leaves the choice of the newest version to the profile manager; reading
            // current_version afterwards shows the result.
            APEnvironment.SoftMotionProfileMgr.SetNewestVersion();
        }
    }
}
