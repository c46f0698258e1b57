/*
 * Gives the text list code static access to host services. Each property reads through a provider
 * held by one lazily built DependencyBag, whose constructor has the component model inject its
 * providers. The services are requested from the providers again on every access, while the two
 * Create methods ask their providers for new instances on each call.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.LanguageModelUtilities;

namespace _3S.ElreVia.TextList
{
    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy in its default mode builds the bag only once, even when threads race, and delays
        /// injection until the first service is requested.
        /// </summary>
        static readonly Lazy<DependencyBag> dependency = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IObjectManager ObjectMgr { get { return dependency.Value.ObjectMgrProvider.Value; } }
        public static IEngine Engine { get { return dependency.Value.EngineProvider.Value; } }
        public static IOnlineManager OnlineMgr { get { return dependency.Value.OnlineMgrProvider.Value; } }
        /// <summary>
        /// Goes through Engine, so it relies on the engine provider rather than a provider of its
        /// own.
        /// </summary>
        public static IMessageService MessageService { get { return Engine.MessageService; } }
        public static ILanguageModelManager LanguageModelMgr { get { return dependency.Value.LanguageModelMgrProvider.Value; } }
        public static ILMServiceProvider LMServiceProvider { get { return dependency.Value.LMServiceProviderProvider.Value; } }

        /// <summary>
        /// The provider is injected as optional, so no download providers may be present.
        /// </summary>
        public static IEnumerable<ITextListFileDownloadProvider> CreateTextListFileDownloadProviders() { return dependency.Value.TextListFileDownloadProvidersProvider.Create(); }

        public static ICompileUtilities CreateCompileUtilities() { return dependency.Value.CompileUtilitiesProvider.Create(); }
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Injection runs inside the constructor, so the providers are set before Lazy hands
            // out the bag.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineManager> OnlineMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILMServiceProvider> LMServiceProviderProvider { get; private set; }

        [InjectMultipleInstances(Optional = true)]
        public IMultipleInstancesProvider<ITextListFileDownloadProvider> TextListFileDownloadProvidersProvider { get; private set; }

        [InjectSingleInstance(Optional = true)]
        public ISingleInstanceProvider<ICompileUtilities> CompileUtilitiesProvider { get; private set; }

        /// <summary>
        /// Nothing is left to do after injection; the interface requires the method.
        /// </summary>
        public void InjectionComplete()
        {
        }
    }
}
