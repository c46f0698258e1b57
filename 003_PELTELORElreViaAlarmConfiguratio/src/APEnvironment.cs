/*
 * Gives the alarm configuration editors their host and alarm services through static members. One
 * DependencyBag is built lazily on first use, and its constructor has the component model fill its
 * provider properties. ObjectMgr and Engine read the value of a provider, the Create methods call
 * a provider's Create, and the template collector and text list row are constructed directly
 * without the bag.
 */
using System;
using _3S.ElreVia.AlarmConfigurationObjects;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.TextList;

namespace _3S.ElreVia.AlarmConfigurationEditors
{
    /// <summary>
    /// The host services and alarm configuration services the editors use, injected once.
    /// </summary>
    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy defers building the bag, and so the injection, until some member first needs it;
        /// Lazy's default mode is thread-safe, so only one bag is built.
        /// </summary>
        static readonly Lazy<DependencyBag> dependency = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IObjectManager ObjectMgr { get { return dependency.Value.ObjectMgrProvider.Value; } }
        public static IEngine Engine { get { return dependency.Value.EngineProvider.Value; } }
        /// <summary>
        /// A property, yet each read constructs a new collector rather than returning a cached one.
        /// </summary>
        public static IAlarmGroupTemplateCollector AlarmGroupTemplateCollector { get { return new AlarmGroupTemplateCollector(); } }
        public static IAlarmInstanceService CreateAlarmInstanceService() { return dependency.Value.AlarmInstanceServiceProvider.Create(); }

        public static IDiffGenericEmbeddedViewer CreateGenericDiffView() { return dependency.Value.GenericDiffViewProvider.Create(); }
        public static IDiffGenericModificationsTable CreateDiffModificationsTable() { return dependency.Value.ModificationsTableProvider.Create(); }
        public static ITextListRow CreateTextListRow() { return new TextListRow(); }
        public static IInputAssistantCategory CreateVariablesInputAssistantCategory() { return dependency.Value.VariablesCategoryProvider.Create(); }
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Injection runs inside the constructor, so the providers are set before the Lazy
            // hands the bag to any caller.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IAlarmInstanceService> AlarmInstanceServiceProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IDiffGenericEmbeddedViewer> GenericDiffViewProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IDiffGenericModificationsTable> ModificationsTableProvider { get; private set; }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IVariablesInputAssistantCategory> VariablesCategoryProvider { get; private set; }

        /// <summary>
        /// Empty because the bag needs no further setup once its properties are filled.
        /// </summary>
        public void InjectionComplete()
        {
        }
    }
}
