/*
 * Gives the editor static access to platform services. APEnvironment holds a single lazily built
 * DependencyBag, and reading any of its members for the first time constructs the bag. The bag's
 * constructor asks the component model singleton to inject every provider property. Properties
 * return the Value of a shared provider, while Create methods call Create on a provider for each
 * request. Attributes either name a specific component by GUID or carry only their flags, and that
 * choice decides how each provider is bound.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Controls;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.ImagePool;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.SoftMotion;


namespace _3S.ElreVia.AxisGroupEditor
{
    internal static class APEnvironment
    {
        #region Implementation

        #region Singleton instance

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the bag once even when first accessed from
        /// several threads. If injection throws, the same exception is rethrown on every later
        /// access.
        /// </summary>
        static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        #endregion

        #endregion
        #region General

        #region Object system

        /// <summary>
        /// Every accessor goes through s_bag.Value, so the first use of any member, including this
        /// one, injects all providers at once.
        /// </summary>
        public static IObjectManager ObjectMgr { get { return s_bag.Value.ObjectMgrProvider.Value; } }

        #endregion

        #region Options

        /// <summary>
        /// Returns the shared option storage that the options provider supplies.
        /// </summary>
        public static IOptionStorage OptionStorage { get { return s_bag.Value.OptionStorageProvider.Value; } }

        #endregion

        #region Application framework

        /// <summary>
        /// Returns the shared engine; IH uses its ResourceManager to load this editor's icons.
        /// </summary>
        public static IEngine3 Engine { get { return s_bag.Value.EngineProvider.Value; } }

        #endregion

        #endregion

        #region Compare

        #region DiffGenericViewer

        /// <summary>
        /// Unlike the properties, each call goes to the provider's Create rather than returning a
        /// shared Value.
        /// </summary>
        public static IDiffGenericViewer CreateGenericDiffView()
        {
            return s_bag.Value.GenericDiffViewProvider.Create();
        }

        #endregion

        #region DiffGenericModificationsTable

        /// <summary>
        /// Calls Create on the provider of diff modification tables for each request.
        /// </summary>
        public static IDiffGenericModificationsTable CreateDiffModificationsTable()
        {
            return s_bag.Value.DiffModificationsTableProvider.Create();
        }

        #endregion

        #region DiffGenericSubtreeModificationAlgorithm

        /// <summary>
        /// Calls Create on the list-modification algorithm provider for each request.
        /// </summary>
        public static IDiffGenericListModificationAlgorithm CreateDiffGenericListModification()
        {
            return s_bag.Value.DiffGenericListModificationProvider.Create();
        }

        #endregion

        #endregion

        #region Languagemodel

        /// <summary>
        /// Returns the shared language model manager.
        /// </summary>
        public static ILanguageModelManager17 LanguageModelMgr { get { return s_bag.Value.LanguageModelMgrProvider.Value; } }

        #endregion

        #region Library management

        /// <summary>
        /// Returns the shared library loader.
        /// </summary>
        public static ILibraryLoader10 LibraryLoader { get { return s_bag.Value.LibraryLoaderProvider.Value; } }

        #endregion

        #region Online command access

        /// <summary>
        /// Returns the shared online manager; ControlCreation passes it to AppOnlineState when
        /// building the online control.
        /// </summary>
        public static IOnlineManager OnlineMgr { get { return s_bag.Value.OnlineMgrProvider.Value; } }

        #endregion

        #region Mouse pointers, icons, images

        /// <summary>
        /// Returns the shared vector image service that IH uses for all SVG rendering and size
        /// queries.
        /// </summary>
        public static IVectorbasedImageConversionService VectorbasedImageConversionService { get { return s_bag.Value.VectorbasedImageConversionServiceProvider.Value; } }

        #endregion
        #region Library Manager

        /// <summary>
        /// Returns the shared managed library manager.
        /// </summary>
        public static IManagedLibraryManager10 ManagedLibraryMgr { get { return s_bag.Value.ManagedLibraryMgrProvider.Value; } }

        #endregion

        #region textual editing

        #region IECTextEditor

        /// <summary>
        /// Calls Create on the single-line IEC text editor provider for each request.
        /// </summary>
        public static ISingleLineIECTextEditor8 CreateSingleLineIECTextEditor()
        {
            return s_bag.Value.SingleLineIECTextEditorProvider.Create();
        }

        #endregion

        #endregion

        #region IntelliSense

        #region InputAssistant

        /// <summary>
        /// The three input-assistant accessors below each call Create on their own provider.
        /// </summary>
        public static IIntelliSenseBuilder CreateIntelliSenseBuilder()
        {
            return s_bag.Value.IntelliSenseBuilderProvider.Create();
        }
        public static IInputAssistantService CreateInputAssistantService()
        {
            return s_bag.Value.InputAssistantServiceProvider.Create();
        }
        public static IVariablesInputAssistantCategory CreateVariablesInputAssistantCategory()
        {
            return s_bag.Value.VariablesInputAssistantCategoryProvider.Create();
        }

        #endregion

        #endregion

        #region Online

        #region OnlineCommands

        /// <summary>
        /// Calls Create on the login service provider for each request.
        /// </summary>
        public static ILoginService CreateLoginService() { return s_bag.Value.LoginServiceProvider.Create(); }

        #endregion

        #region ArchiveReader

        /// <summary>
        /// Calls Create on the binary archive reader provider for each request.
        /// </summary>
        public static IArchiveReader CreateBinaryArchiveReader()
        {
            return s_bag.Value.BinaryArchiveReaderProvider.Create();
        }

        #endregion

        #endregion

        #region Axis Group object support

        #region IAxisGroupPositionHelper

        /// <summary>
        /// Calls Create on the axis group position helper provider for each request.
        /// </summary>
        public static IAxisGroupPositionHelper CreateAxisGroupPositionHelper()
        {
            return s_bag.Value.AxisGroupPositionHelperProvider.Create();
        }

        #endregion

        #endregion

        #region Message storage

        /// <summary>
        /// Returns the shared message storage.
        /// </summary>
        public static IMessageStorage2 MessageStorage { get { return s_bag.Value.MessageStorageProvider.Value; } }

        #endregion

        #region Utilities

        /// <summary>
        /// ControlCreation calls this once in each of its entry points, so every operation works
        /// with the utility that Create returns for that call.
        /// </summary>
        public static IKinematicFBUtils2 CreateKinematicFBUtils()
        {
            return s_bag.Value.KinematicFBUtilsProvider.Create();
        }

        #endregion

        #region Soft Motion Device Editor

        /// <summary>
        /// Returns the shared static SoftMotion editor, a component named by GUID and marked
        /// Shared.
        /// </summary>
        public static IStaticSoftMotionEditor4 StaticSoftMotionEditor { get { return s_bag.Value.StaticSoftMotionEditorProvider.Value; } }

        #endregion

        #region Kinematics Configuration Editor Factories

        /// <summary>
        /// The only accessor backed by a multiple-instances provider; it returns the sequence of
        /// every kinematics configuration editor factory the injector supplied.
        /// </summary>
        public static IEnumerable<IKinematicsConfigurationEditorFactory> KinematicsConfigurationEditorFactories { get { return s_bag.Value.KinematicsConfigurationEditorFactoriesProvider.Value; } }

        #endregion

        #region IAxisGroupHelper

        /// <summary>
        /// Calls Create on the axis group helper provider for each request.
        /// </summary>
        public static IAxisGroupHelper CreateAxisGroupHelper()
        {
            return s_bag.Value.AxisGroupHelperProvider.Create();
        }

        #endregion

        #region SoftMotion Profile Manager

        /// <summary>
        /// Returns the shared SoftMotion profile manager.
        /// </summary>
        public static ISoftMotionProfileMgr SoftMotionProfileMgr { get { return s_bag.Value.SoftMotionProfileMgrProvider.Value; } }

        #endregion
    }


    /// <summary>
    /// Holds one injected provider per service that APEnvironment exposes. Each property has a
    /// private setter, so only this class, through the injector, assigns it.
    /// </summary>
    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Passing this.GetType() hands the injector the runtime type, so it sees every
            // attributed property. The providers are filled in before the constructor returns,
            // which is before APEnvironment reads any of them.
            ComponentModel.Singleton.InjectDependencies(this, this.GetType());
        }

        #region IDependencyInjectable implementation

        /// <summary>
        /// No follow-up work is done once injection finishes; providers are only read later through
        /// APEnvironment.
        /// </summary>
        public void InjectionComplete()
        {
        }
        #region General

        #region Object system

#pragma warning disable 649
        /// <summary>
        /// Shared single-instance provider bound by its property type alone, with no GUID.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager> ObjectMgrProvider { get; private set; }

        #endregion

        #region Options

#pragma warning disable 649
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOptionStorage> OptionStorageProvider { get; private set; }

        #endregion

        #region Application framework

#pragma warning disable 649
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine3> EngineProvider { get; private set; }

        #endregion

        #endregion

        #region Compare

        #region DiffGenericViewer

#pragma warning disable 649
        /// <summary>
        /// Non-shared provider for a component named by GUID; APEnvironment calls Create on it
        /// rather than reading Value.
        /// </summary>
        [InjectSpecificInstance("{4ab31b8f-5888-43b3-ae11-04940adfb1aa}")]
        public ISingleInstanceProvider<IDiffGenericViewer> GenericDiffViewProvider { get; private set; }

        #endregion

        #region DiffGenericModificationsTable

#pragma warning disable 649
        /// <summary>
        /// Non-shared provider for a component named by GUID, used through Create.
        /// </summary>
        [InjectSpecificInstance("{4f50d56b-3093-4c7b-840b-5a0f4c5ac66e}")]
        public ISingleInstanceProvider<IDiffGenericModificationsTable> DiffModificationsTableProvider { get; private set; }

        #endregion

        #region DiffGenericSubtreeModificationAlgorithm

#pragma warning disable 649
        /// <summary>
        /// Non-shared provider for a component named by GUID, used through Create.
        /// </summary>
        [InjectSpecificInstance("{86434326-e182-4aca-9153-be6473404a00}")]
        public ISingleInstanceProvider<IDiffGenericListModificationAlgorithm> DiffGenericListModificationProvider { get; private set; }

        #endregion

        #endregion

        #region Languagemodel

#pragma warning disable 649
        /// <summary>
        /// Shared provider bound by property type, like the object manager.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILanguageModelManager17> LanguageModelMgrProvider { get; private set; }

        #endregion

        #region Library management

#pragma warning disable 649
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ILibraryLoader10> LibraryLoaderProvider { get; private set; }

        #endregion

        #region Mouse pointers, icons, images

#pragma warning disable 649
        /// <summary>
        /// Named by GUID but with Shared = true, so this uses the shared provider interface and is
        /// read through Value.
        /// </summary>
        [InjectSpecificInstance("{24E9E571-58C1-4CFE-A96A-A987C5D539EA}", Shared = true)]
        public ISharedSingleInstanceProvider<IVectorbasedImageConversionService> VectorbasedImageConversionServiceProvider { get; private set; }

        #endregion
        #region Library Manager

#pragma warning disable 649
        /// <summary>
        /// Named by GUID and shared, the same pattern as the image conversion service.
        /// </summary>
        [InjectSpecificInstance("{2846ad45-4ab1-4511-8fb7-fa0376c588d6}", Shared = true)]
        public ISharedSingleInstanceProvider<IManagedLibraryManager10> ManagedLibraryMgrProvider { get; private set; }

        #endregion

        #region textual editing

        #region IECTextEditor

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateSingleLineIECTextEditor.
        /// </summary>
        [InjectSpecificInstance("{caa263f7-7301-49c4-8777-36d1300afbb5}")]
        public ISingleInstanceProvider<ISingleLineIECTextEditor8> SingleLineIECTextEditorProvider { get; private set; }

        #endregion

        #endregion

        #region IntelliSense

        #region InputAssistant

#pragma warning disable 649
        /// <summary>
        /// The three input-assistant providers here are each named by their own GUID and are not
        /// shared.
        /// </summary>
        [InjectSpecificInstance("{da319510-d724-48b0-8081-eef7095df53d}")]
        public ISingleInstanceProvider<IIntelliSenseBuilder> IntelliSenseBuilderProvider { get; private set; }

#pragma warning disable 649
        [InjectSpecificInstance("{d2f02edb-8505-46aa-a9fa-c12b12910f74}")]
        public ISingleInstanceProvider<IInputAssistantService> InputAssistantServiceProvider { get; private set; }

#pragma warning disable 649
        [InjectSpecificInstance("{f769cd81-01ce-4a23-b68f-9da743f87fd5}")]
        public ISingleInstanceProvider<IVariablesInputAssistantCategory> VariablesInputAssistantCategoryProvider { get; private set; }

        #endregion

        #endregion

        #region Online

        #region OnlineCommands

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateLoginService.
        /// </summary>
        [InjectSpecificInstance("{560CFF22-3AAB-4707-853D-91B6D702C666}")]
        public ISingleInstanceProvider<ILoginService> LoginServiceProvider { get; private set; }

        #endregion

        #region Online

#pragma warning disable 649
        /// <summary>
        /// Shared provider bound by type; APEnvironment.OnlineMgr reads it.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineManager> OnlineMgrProvider { get; private set; }

        #endregion

        #region ArchiveReader

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateBinaryArchiveReader.
        /// </summary>
        [InjectSpecificInstance("{fc219efa-ad09-425e-9f61-dd7d291245d0}")]
        public ISingleInstanceProvider<IArchiveReader> BinaryArchiveReaderProvider { get; private set; }

        #endregion

        #endregion

        #region Axis Group object support

        #region IAxisGroupPositionHelper

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateAxisGroupPositionHelper.
        /// </summary>
        [InjectSpecificInstance("{3CB93ECA-0BB7-4806-85DA-39C85947EBA7}")]
        public ISingleInstanceProvider<IAxisGroupPositionHelper> AxisGroupPositionHelperProvider { get; private set; }

        #endregion

        #endregion

        #region Message storage

#pragma warning disable 649
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IMessageStorage2> MessageStorageProvider { get; private set; }

        #endregion

        #region Utilities

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateKinematicFBUtils, which every
        /// ControlCreation entry point uses.
        /// </summary>
        [InjectSpecificInstance("{BB32F9D1-17DC-4F79-91AF-03B29C5592DD}")]
        public ISingleInstanceProvider<IKinematicFBUtils2> KinematicFBUtilsProvider { get; private set; }

        #endregion

        #region Soft Motion Device Editor

#pragma warning disable 649
        /// <summary>
        /// Shared, GUID-named provider for the static SoftMotion editor.
        /// </summary>
        [InjectSpecificInstance("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}", Shared = true)]
        public ISharedSingleInstanceProvider<IStaticSoftMotionEditor4> StaticSoftMotionEditorProvider { get; private set; }

        #endregion

        #region Kinematics Configuration Editor Factories

#pragma warning disable 649
        /// <summary>
        /// Marked Optional and requesting multiple instances, unlike every other provider in this
        /// bag.
        /// </summary>
        [InjectMultipleInstances(Optional = true, Shared = true)]
        public ISharedMultipleInstancesProvider<IKinematicsConfigurationEditorFactory> KinematicsConfigurationEditorFactoriesProvider { get; private set; }

        #endregion

        #region IAxisGroupHelper

#pragma warning disable 649
        /// <summary>
        /// Non-shared, GUID-named provider behind CreateAxisGroupHelper.
        /// </summary>
        [InjectSpecificInstance("{576D6C5A-8127-493F-A77A-96CCDA3DB64C}")]
        public ISingleInstanceProvider<IAxisGroupHelper> AxisGroupHelperProvider { get; private set; }

        #endregion

        #region SoftMotion Profile Manager

#pragma warning disable 649
        /// <summary>
        /// Shared provider bound by type for the SoftMotion profile manager.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<ISoftMotionProfileMgr> SoftMotionProfileMgrProvider { get; private set; }

        #endregion

        #endregion
    }
}
