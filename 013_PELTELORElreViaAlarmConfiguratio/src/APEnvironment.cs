/*
 * Gives the alarm configuration code static access to host services. APEnvironment builds a single
 * DependencyBag the first time any of its members is used. The bag's constructor asks the
 * component model to fill its provider properties. Each static property then returns its
 * provider's Value, and the two Create methods call their provider's Create on every call.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.AlarmConfigurationObjects
{
    /// <summary>
    /// The host services the alarm configuration objects use, injected once.
    /// </summary>
    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy puts injection off until first use. Its default thread-safe mode builds the bag
        /// only once, even when several threads reach it at the same time.
        /// </summary>
        static readonly Lazy<DependencyBag> dependency = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IObjectManager ObjectMgr { get { return dependency.Value.ObjectMgrProvider.Value; } }
        public static IObjectManagerUtilities ObjectMgrUtilities { get { return dependency.Value.ObjectMgrUtilitiesProvider.Value; } }
        public static IEngine Engine { get { return dependency.Value.EngineProvider.Value; } }
        /// <summary>
        /// Reached through Engine, so it relies on the engine provider being injected.
        /// </summary>
        public static IMessageService MessageService { get { return Engine.MessageService; } }
        public static ILanguageModelManager LanguageModelMgr { get { return dependency.Value.LanguageModelMgrProvider.Value; } }
        public static ITargetSettingsManager TargetSettingsMgr { get { return dependency.Value.TargetSettingsMgrProvider.Value; } }
        public static IRefactoringService RefactoringService { get { return dependency.Value.RefactoringServiceProvider.Value; } }

        public static IExpressionFinder CreateExpressionFinder() { return dependency.Value.ExpressionFinderProvider.Create(); }

        public static IArchiveWriter CreateBinaryArchiveWriter() { return dependency.Value.ArchiveWriterProvider.Create(); }
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Passing the runtime type lets the component model find the inject attributes on this
            // class and set the private setters.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManagerUtilities> ObjectMgrUtilitiesProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ITargetSettingsManager> TargetSettingsMgrProvider { get; private set; }

        /// <summary>
        /// Marked Optional, unlike every other shared provider in the bag.
        /// </summary>
        [InjectSingleInstance(Shared = true, Optional = true)]
        public ISharedSingleInstanceProvider<IRefactoringService> RefactoringServiceProvider { get; private set; }

        /// <summary>
        /// Not Shared, unlike the providers above; these two are used through Create rather than
        /// Value.
        /// </summary>
        [InjectSingleInstance]
        public ISingleInstanceProvider<IExpressionFinder> ExpressionFinderProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IArchiveWriter> ArchiveWriterProvider { get; private set; }

        /// <summary>
        /// Left empty: no work follows injection.
        /// </summary>
        public void InjectionComplete()
        {
        }
    }
}
