using System;
using System.Collections.Generic;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;

namespace Lorvolin.GMProgrammer.GMCAMObject
{
    /// <summary>
    /// Static access point to the host services the GM cam uses, read through one shared bag that
    /// the component model fills.
    /// </summary>
    internal static class APEnvironment
    {
        private static readonly Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        public static ILanguageModelManager LanguageModelMgr
        {
            get { return s_bag.Value.LanguageModelMgrProvider.Value; }
        }

        /// <summary>
        /// The registered rules where a cam may be placed; created anew on every call.
        /// </summary>
        public static IEnumerable<ICAMObjectPermission> CreateCAMObjectPermissions()
        {
            return s_bag.Value.CAMObjectPermissionsProvider.Create();
        }
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        /// <summary>
        /// The providers need no further set-up once they are injected.
        /// </summary>
        public void InjectionComplete()
        {
            System.Diagnostics.Debug.Assert(LanguageModelMgrProvider != null);
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

        [InjectMultipleInstances(Optional = true)]
        public IMultipleInstancesProvider<ICAMObjectPermission> CAMObjectPermissionsProvider { get; private set; }
    }
}
