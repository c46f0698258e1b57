/*
 * Gives the module static, lazily resolved access to the environment's shared services and
 * component providers. APEnvironment keeps a single DependencyBag inside a Lazy, so the first read
 * of any of its members builds the bag, and the bag's constructor asks the component model to fill
 * every attributed provider property. Later reads reuse that same bag and go through its
 * providers. The properties read a provider's Value, the Create methods ask a provider for
 * instances, and the two TypeGuid methods return only the identifier a provider reports.
 */
namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    #region Using directives
    using _3S.ElreVia.ApplicationObject;
    using _3S.ElreVia.BuildCommands;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.ComponentModel;
    using _3S.ElreVia.Core.LanguageModel;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.Core.Security;
    using _3S.ElreVia.Core.Views;
    using _3S.ElreVia.ProjectArchive;
    using _3S.ElreVia.Refactoring;
    using _3S.ElreVia.VersionCompatibilityManager;
    using System;
    using System.Collections.Generic;
    #endregion

    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy in its default mode builds the bag once, even when several threads touch
        /// APEnvironment at the same time, and no injection happens until a member is first used.
        /// </summary>
        static readonly Lazy<DependencyBag> dependency = new Lazy<DependencyBag>(() => new DependencyBag());

        /// <summary>
        /// Reads the shared provider declared for IObjectManager8 and hands its value out typed as
        /// IObjectManager.
        /// </summary>
        public static IObjectManager ObjectMgr { get { return dependency.Value.ObjectMgrProvider.Value; } }
        public static IEngine10 Engine { get { return dependency.Value.EngineProvider.Value; } }
        /// <summary>
        /// Unlike the other properties, this goes through the injected frame form proxy rather than
        /// a provider's Value.
        /// </summary>
        public static IWinFormWrapper FrameForm { get { return dependency.Value.FrameFormProxy.FrameForm; } }
        public static IRefactoringService RefactoringServiceOrNull { get { return dependency.Value.RefactoringServiceProvider.Value; } }

        public static ILanguageModelManager21 LanguageModelMgr { get { return dependency.Value.LanguageModelMgrProvider.Value; } }

        /// <summary>
        /// Calls Create on the multiple-instances provider on every call, and nothing is kept here
        /// between calls.
        /// </summary>
        public static IEnumerable<IBuildCleanupProvider> CreateBuildCleanupProviders() { return dependency.Value.BuildCleanupProvidersProvider.Create(); }

        /// <summary>
        /// ShowSecurityScreenCommand.IsVisible uses this to learn whether any security screen tab
        /// provider exists, and the result is requested anew on each call.
        /// </summary>
        public static IEnumerable<ISecurityScreenTabProvider> TryCreateFirstCreateISecurityScreenTabProvider() { return dependency.Value.CreateISecurityScreenTabProvidersProvider.Create(); }

        public static IProjectArchiveService CreateProjectArchiveService() { return dependency.Value.ProjectArchiveServiceProvider.Create(); }

        public static IExtractProjectArchiveNotifyHandler3 CreateExtractProjectArchiveNotifyHandler() { return dependency.Value.ExtractProjectArchiveNotifyHandlerProvider.Create(); }

        /// <summary>
        /// Reads the provider's TypeGuid instead of calling Create, so only the type identifier is
        /// returned.
        /// </summary>
        public static Guid VisuVersionSelectionControlProviderTypeGuid() { return dependency.Value.VisuVersionSelectionControlProviderProvider.TypeGuid; }

        public static Guid LMMVersionSelectionControlProviderTypeGuid() { return dependency.Value.LMMVersionSelectionControlProviderProvider.TypeGuid; }
    }

    /// <summary>
    /// Each public property is marked with an injection attribute for the component model to fill,
    /// and the private setters leave them read-only to other code.
    /// </summary>
    internal class DependencyBag : IDependencyInjectable
    {
        [InjectMultipleInstances(Optional = true)]
        public IMultipleInstancesProvider<ISecurityScreenTabProvider> CreateISecurityScreenTabProvidersProvider { get; private set; }
        
        [InjectSingleInstance]
        public ISingleInstanceProvider<_3S.ElreVia.ProjectArchive.IProjectArchiveService> ProjectArchiveServiceProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<_3S.ElreVia.ProjectArchive.IExtractProjectArchiveNotifyHandler3> ExtractProjectArchiveNotifyHandlerProvider { get; private set; }

        public DependencyBag() 
        {
            // Passes its own runtime type so the component model inspects the attributes on this
            // class's properties. APEnvironment reads the providers right after Lazy creates the
            // bag, so injection must finish here in the constructor.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        #region Injected providers

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager8> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine10> EngineProvider { get; private set; }

        [InjectSingleInstance(Shared = true, Optional = true)]
        public ISharedSingleInstanceProvider<IRefactoringService> RefactoringServiceProvider { get; private set; }

        [InjectFrameForm]
        public IWinFormWrapperProxy FrameFormProxy { get; private set; }

        [InjectSingleInstance(Optional = true)]
        public ISingleInstanceProvider<IVersionSelectionControlProvider> VisuVersionSelectionControlProviderProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IVersionSelectionControlProvider> LMMVersionSelectionControlProviderProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager21> LanguageModelMgrProvider { get; private set; }

        [InjectMultipleInstances(Optional = true)]
        public IMultipleInstancesProvider<IBuildCleanupProvider> BuildCleanupProvidersProvider { get; private set; }
        
        #endregion

        /// <summary>
        /// IDependencyInjectable requires this method, and nothing further is set up once injection
        /// is done.
        /// </summary>
        public void InjectionComplete()
        {
        }
    }
}
