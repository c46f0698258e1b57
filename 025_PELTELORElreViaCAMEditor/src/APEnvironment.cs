/*
 * Gives the CAM editor's code static access to host services: object manager, option storage,
 * engine, language model manager, message service and the main frame window. Every accessor goes
 * through one DependencyBag, built on first use, whose properties the host's component model fills
 * by injection while the bag is constructed. The properties return a shared provider's Value. The
 * Create methods instead ask a specific-instance provider for an object on each call.
 */
using System;

namespace _3S.ElreVia.CAMEditor
{
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Views;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.Core.Options;
    using _3S.ElreVia.ProjectCompare;
    using _3S.ElreVia.Core.LanguageModel;
    using _3S.ElreVia.PropertyView;
    using _3S.ElreVia.Core.Printing;

    internal static class APEnvironment
    {
        /// <summary>
        /// Lazy defers building the bag, and with it the injection pass, until the first accessor
        /// is read. The default Lazy mode also makes concurrent first reads share a single bag.
        /// </summary>
        private static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        public static IWinFormWrapper FrameForm
        {
            // The frame form is read through the injected proxy on every call. The point-count
            // dialogs use it as their owner window.
            get { return s_bag.Value.FrameFormProxy.FrameForm; }
        }

        public static IObjectManager ObjectMgr
        {
            get { return s_bag.Value.ObjectMgrProvider.Value; }
        }

        public static IOptionStorage OptionStorage
        {
            get { return s_bag.Value.OptionStorageProvider.Value; }
        }

        public static IEngine3 Engine
        {
            get { return s_bag.Value.EngineProvider.Value; }
        }

        public static IDiffGenericViewer CreateGenericDiffView()
        {
            // Returns whatever the specific-instance provider creates; unlike the properties
            // above, no shared Value is read.
            return s_bag.Value.GenericDiffViewProvider.Create();
        }

        public static IDiffGenericModificationsTable CreateDiffModificationsTable()
        {
            return s_bag.Value.DiffModificationsTableProvider.Create();
        }

        public static IDiffGenericListModificationAlgorithm CreateDiffGenericListModification()
        {
            return s_bag.Value.DiffGenericListModificationProvider.Create();
        }

        public static ILanguageModelManager LanguageModelMgr
        {
            get { return s_bag.Value.LanguageModelMgrProvider.Value; }
        }

        public static IPropertyViewNodeItemFactory CreatePropertyViewNodeItemFactory()
        {
            return s_bag.Value.PropertyViewNodeItemFactoryProvider.Create();
        }
		
		public static _3S.ElreVia.Core.IMessageServiceWithKeys MessageService
		{
			get { return s_bag.Value.MessageServiceProvider.Value; }
		}
    }

    internal class DependencyBag : _3S.ElreVia.Core.ComponentModel.IDependencyInjectable
    {
        /// <summary>
        /// Injection runs inside the constructor, so the provider properties below are filled
        /// before the Lazy in APEnvironment hands the bag out. It passes this instance together
        /// with its runtime type.
        /// </summary>
        public DependencyBag()
        {
            _3S.ElreVia.Core.ComponentModel.ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        /// <summary>
        /// Callback of the injection interface; the bag needs no further work once its properties
        /// are set.
        /// </summary>
        public void InjectionComplete()
        {

        }

        /// <summary>
        /// Properties marked Shared = true hold a provider whose Value the matching APEnvironment
        /// property returns.
        /// </summary>
        [_3S.ElreVia.Core.ComponentModel.InjectSingleInstance(Shared = true)]
        public _3S.ElreVia.Core.ComponentModel.ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSingleInstance(Shared = true)]
        public _3S.ElreVia.Core.ComponentModel.ISharedSingleInstanceProvider<IOptionStorage> OptionStorageProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSingleInstance(Shared = true)]
        public _3S.ElreVia.Core.ComponentModel.ISharedSingleInstanceProvider<IEngine3> EngineProvider { get; private set; }

        /// <summary>
        /// Specific-instance providers are bound by the GUID string in their attribute, and
        /// APEnvironment's Create methods call their Create.
        /// </summary>
        [_3S.ElreVia.Core.ComponentModel.InjectSpecificInstance("{4ab31b8f-5888-43b3-ae11-04940adfb1aa}")]
        public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<IDiffGenericViewer> GenericDiffViewProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSpecificInstance("{4f50d56b-3093-4c7b-840b-5a0f4c5ac66e}")]
        public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<IDiffGenericModificationsTable> DiffModificationsTableProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSpecificInstance("{86434326-e182-4aca-9153-be6473404a00}")]
        public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<IDiffGenericListModificationAlgorithm> DiffGenericListModificationProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSingleInstanceAttribute(Shared = true)]
        public _3S.ElreVia.Core.ComponentModel.ISharedSingleInstanceProvider<ILanguageModelManager> LanguageModelMgrProvider { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSpecificInstanceAttribute("{2464f36c-faa7-4680-ab6d-44da67ca9035}")]
        public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<_3S.ElreVia.PropertyView.IPropertyViewNodeItemFactory> PropertyViewNodeItemFactoryProvider { get; private set; }


        /// <summary>
        /// The main window arrives as a proxy rather than a provider, and is read through
        /// FrameFormProxy.FrameForm.
        /// </summary>
        [_3S.ElreVia.Core.ComponentModel.InjectFrameForm]
        public _3S.ElreVia.Core.ComponentModel.IWinFormWrapperProxy FrameFormProxy { get; private set; }

        [_3S.ElreVia.Core.ComponentModel.InjectSingleInstance(Shared=true)]
        public _3S.ElreVia.Core.ComponentModel.ISharedSingleInstanceProvider<IMessageServiceWithKeys> MessageServiceProvider { get; private set; }

    }

   
}
