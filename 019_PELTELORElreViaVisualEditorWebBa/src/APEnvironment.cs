/*
 * Gives the web-based visual editor the host's object manager, engine and option storage. A
 * DependencyBag is built the first time any of them is read, and its constructor has the framework
 * inject the shared providers. Each getter then asks its provider for the instance.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    internal static class APEnvironment
    {
        /// <summary>
        /// With the default thread-safety mode of Lazy, only one bag is built, even when threads
        /// race on first access.
        /// </summary>
        static readonly Lazy<DependencyBag> dependency = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IObjectManager ObjectMgr { get { return dependency.Value.ObjectMgrProvider.Value; } }
        /// <summary>
        /// The provider yields IEngine; if the instance is not an IEngine3, the cast throws
        /// InvalidCastException.
        /// </summary>
        public static IEngine3 Engine { get { return (IEngine3)dependency.Value.EngineProvider.Value; } }
        public static IOptionStorage OptionStorage { get { return dependency.Value.OptionStorageProvider.Value; } }

        public static VisualizationAlgorithmHelper CreateVisualizationAlgorithmHelper() { return new VisualizationAlgorithmHelper(); }
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Fills the properties marked InjectSingleInstance before any getter above uses them.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine> EngineProvider { get; private set; }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOptionStorage> OptionStorageProvider { get; private set; }

        public void InjectionComplete()
        {
        }
    }
}
