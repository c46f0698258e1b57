/*
 * Gives the SoftMotion drive editor static access to the host services it needs. The first read of
 * any accessor creates one DependencyBag, whose constructor asks the component model to fill its
 * provider properties. Each accessor then returns the Value of the matching provider. Most
 * services are required single instances. The static SoftMotion editor is chosen by a specific
 * instance identifier, and the EtherCAT process data providers are an optional collection.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceEditorEthercat;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.DeviceEditorSoftMotion
{
    /// <summary>
    /// The host services the SoftMotion drive editor uses, injected once on first use.
    /// </summary>
    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy&lt;T&gt; with the default thread-safe mode creates the bag once, so injection runs
        /// a single time even when several threads read an accessor first at the same moment.
        /// </summary>
        private static readonly Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        /// <summary>
        /// Every accessor goes through the bag and its provider on each call instead of keeping the
        /// service in a field.
        /// </summary>
        public static IObjectManager ObjectMgr => s_bag.Value.ObjectMgrProvider.Value;

        public static IEngine Engine => s_bag.Value.EngineProvider.Value;

        public static ILanguageModelManager LanguageModelMgr => s_bag.Value.LanguageModelMgrProvider.Value;

        public static ILibraryLoader3 LibraryLoader => s_bag.Value.LibraryLoaderProvider.Value;

        public static IOnlineManager OnlineMgr => s_bag.Value.OnlineMgrProvider.Value;

        public static IMessageStorage MessageStorage => s_bag.Value.MessageStorageProvider.Value;

        public static ISoftMotionProfileMgr SoftMotionProfileMgr => s_bag.Value.SoftMotionProfileMgrProvider.Value;

        public static IStaticSoftMotionEditor4 StaticSoftMotionEditor => s_bag.Value.StaticSoftMotionEditorProvider.Value;

        /// <summary>
        /// May be empty: the EtherCAT editor that provides process data is optional.
        /// </summary>
        public static IEnumerable<IEtherCATProcessDataProvider> EtherCATProcessDataProvider => s_bag.Value.EtherCATProcessDataProviderProvider.Value;
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Injection has to run here, before any accessor reads a provider. If it did not, the
            // provider properties would stay null and every accessor would throw a
            // NullReferenceException.
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        /// <summary>
        /// No work is left once the properties are set, so the completion callback does nothing.
        /// </summary>
        public void InjectionComplete() { }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILibraryLoader3> LibraryLoaderProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineManager> OnlineMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IMessageStorage> MessageStorageProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionProfileMgr> SoftMotionProfileMgrProvider { get; private set; }

        /// <summary>
        /// This is resolved by a fixed instance identifier rather than as the single registered
        /// instance of its type.
        /// </summary>
        [InjectSpecificInstance("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}", Shared = true)]
        public ISharedSingleInstanceProvider<IStaticSoftMotionEditor4> StaticSoftMotionEditorProvider { get; private set; }

        /// <summary>
        /// This is the only provider injected as a collection; all the others are single instances.
        /// </summary>
        [InjectMultipleInstances(Shared = true, Optional = true)]
        public ISharedMultipleInstancesProvider<IEtherCATProcessDataProvider> EtherCATProcessDataProviderProvider { get; private set; }
    }
}
