/*
 * Gives the CAM object code static access to host services such as the object manager, engine,
 * message storage and SoftMotion settings. All of them are read from one DependencyBag, which is
 * built on the first access to any member of APEnvironment. Building the bag asks the component
 * model to fill its provider properties. Each member then reads the service from its provider when
 * it is called.
 */
using System;
using System.Collections.Generic;

using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.Core;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.CAMObject
{
    internal static class APEnvironment
    {
        /// <summary>
        /// The Lazy wrapper delays dependency injection until a service is first needed. With this
        /// constructor, Lazy&lt;T&gt; is thread-safe by default, so concurrent first accesses still
        /// build only one bag.
        /// </summary>
        private static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IObjectManager ObjectMgr
        {
            // Every service property follows this pattern: first the lazy bag, then the injected
            // provider, then the provider's Value.
            get { return s_bag.Value.ObjectMgrProvider.Value; }
        }

        public static IRefactoringService RefactoringService
        {
            get { return s_bag.Value.RefactoringServiceProvider.Value; }
        }   

        public static IMessageStorage MessageStorage
        {
            get { return s_bag.Value.MessageStorageProvider.Value; }
        }

        public static IEngine Engine
        {
            get { return s_bag.Value.EngineProvider.Value; }
        }        

        public static ILanguageModelManager LanguageModelMgr
        {
            get { return s_bag.Value.LanguageModelMgrProvider.Value; }
        }

        public static ICompilerVersionManager6 CompilerVersionMgr
        {
            get { return s_bag.Value.CompilerVersionMgrProvider.Value; }
        }

        /// <summary>
        /// Unlike the properties, this method calls Create on the provider every time, so each call
        /// asks again for all permission instances.
        /// </summary>
        public static IEnumerable<ICAMObjectPermission> CreateCAMObjectPermissions()
        {
            return s_bag.Value.CAMObjectPermissionsProvider.Create();
        }

        public static ISoftMotionPLCSettings SoftMotionPLCSettings
        {
            get { return s_bag.Value.SoftMotionPLCSettingsProvider.Value; }
        }

        public static ISoftMotionProfileMgr SoftMotionProfileMgr
        {
            get { return s_bag.Value.SoftMotionProfileMgrProvider.Value; }
        }

    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Injection runs inside the constructor, so the provider properties are set before
            // Lazy hands the bag to any getter in APEnvironment.
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        /// <summary>
        /// Nothing else has to happen after injection, because every service is read on demand
        /// through its provider.
        /// </summary>
        public void InjectionComplete()
        {
            
        }

        /// <summary>
        /// With Shared = true the provider hands out a single shared instance and does not create a
        /// new one for this bag.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IRefactoringService> RefactoringServiceProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IMessageStorage> MessageStorageProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider
        {
            get;
            private set;
        }        

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ICompilerVersionManager6> CompilerVersionMgrProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Optional = true, so the permissions provider is requested as optional. It can supply any
        /// number of implementations, including none.
        /// </summary>
        [InjectMultipleInstances(Optional = true)]
        public IMultipleInstancesProvider<ICAMObjectPermission> CAMObjectPermissionsProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionPLCSettings> SoftMotionPLCSettingsProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionProfileMgr> SoftMotionProfileMgrProvider
        {
            get;
            private set;
        }
    }
}
