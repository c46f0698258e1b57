/*
 * Gives the axis group code one static place to reach platform services and object factories. On
 * first use it builds a single DependencyBag, and the component model fills that bag's provider
 * properties from their attributes. Properties such as ObjectMgr or Engine read Value from a
 * shared provider on every access. The Create methods instead call Create on a provider bound to
 * one implementation type guid. Callers never build or inject the bag themselves; the Lazy wrapper
 * makes sure injection has run before any provider is read.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Options;
using System;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.DeviceEditorSoftMotion;
using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.OnlineCommands;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Refactoring;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.SoftMotion;
using _3S.ElreVia.Core.TargetSettings;


namespace _3S.ElreVia.AxisGroupObject
{
	internal static class APEnvironment
	{
		/// <summary>
		/// Lazy&lt;T&gt; with only a factory runs in ExecutionAndPublication mode, so concurrent
		/// first callers share one DependencyBag. If the constructor throws, for example because
		/// injection fails, Lazy caches that exception and rethrows it on every later access to any
		/// member of this class.
		/// </summary>
		static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => { return new DependencyBag(); });

		/// <summary>
		/// Nothing is cached here: each get goes through the provider's Value, so the provider
		/// decides whether repeated reads return the same instance.
		/// </summary>
		public static IObjectManager8 ObjectMgr { get { return s_bag.Value.ObjectMgrProvider.Value; } }

		public static _3S.ElreVia.Core.Options.IOptionStorage OptionStorage { get { return s_bag.Value.OptionStorageProvider.Value; } }

		public static IRefactoringService RefactoringService { get { return s_bag.Value.RefactoringServiceProvider.Value; } }

		public static IMessageStorage MessageStorage { get { return s_bag.Value.MessageStorageProvider.Value; } }

		public static _3S.ElreVia.Core.IEngine Engine { get { return s_bag.Value.EngineProvider.Value; } }

		public static ILanguageModelManager22 LanguageModelMgr { get { return s_bag.Value.LanguageModelMgrProvider.Value; } }

		public static ICompilerVersionManager6 CompilerVersionMgr { get { return s_bag.Value.CompilerVersionMgrProvider.Value; } }

		public static IOnlineManager OnlineMgr { get { return s_bag.Value.OnlineMgrProvider.Value; } }

		public static IAxisGroupOnlineAccess AxisGroupOnlineAccess { get { return s_bag.Value.AxisGroupOnlineAccessProvider.Value; } }
		
		/// <summary>
		/// Uses the non-shared provider bound to a specific guid in DependencyBag, calling Create
		/// for each request rather than reading a shared Value.
		/// </summary>
		public static ILoginService CreateLoginService()
		{
			return s_bag.Value.LoginServiceProvider.Create();
		}

		public static _3S.ElreVia.LibManObject.ILibraryLoader3 LibraryLoader { get { return s_bag.Value.LibraryLoaderProvider.Value; } }

		public static _3S.ElreVia.LanguageModelUtilities.ILanguageModelUtilities LanguageModelUtilities { get { return s_bag.Value.LanguageModelUtilitiesProvider.Value; } }
		
		public static _3S.ElreVia.DeviceEditorSoftMotion.IStaticSoftMotionEditor4 StaticSoftMotionEditor { get { return s_bag.Value.StaticSoftMotionEditorProvider.Value; } }
	    
		/// <summary>
		/// Like the other Create methods, this forwards to a provider pinned by an
		/// InjectSpecificInstance guid, so the implementation type is fixed by that attribute and
		/// not by the interface alone.
		/// </summary>
		public static _3S.ElreVia.TaskConfig.ITaskConfigObject CreateTaskConfigObject()
		{
			return s_bag.Value.TaskConfigObjectProvider.Create();
		}
		
		public static _3S.ElreVia.TaskConfig.ITaskObject CreateTaskObject()
		{
			return s_bag.Value.TaskObjectProvider.Create();
		}
	    
		public static _3S.ElreVia.POUObject.IPOUObject CreatePOUObject()
		{
			return s_bag.Value.POUObjectProvider.Create();
		}
	    
		public static _3S.ElreVia.STObject.ISTImplementationObject CreateSTImplementationObject()
		{
			return s_bag.Value.STImplementationObjectProvider.Create();
		}

		public static _3S.ElreVia.SoftMotion.ISoftMotionProfileMgr SoftMotionProfileMgr { get { return s_bag.Value.SoftMotionProfileMgrProvider.Value; } }

		public static _3S.ElreVia.Core.TargetSettings.ITargetSettingsManager TargetSettingsMgr { get { return s_bag.Value.TargetSettingsMgrProvider.Value; } }

		public static _3S.ElreVia.Core.TargetSettings.ITargetSettingsProvider TargetSettingsProvider { get { return s_bag.Value.TargetSettingsProviderProvider.Value; } }

		public static _3S.ElreVia.SoftMotion.ISoftMotionPLCSettings SoftMotionPLCSettings { get { return s_bag.Value.SoftMotionPLCSettingsProvider.Value; } }
}
	/// <summary>
	/// Holds the injected providers behind APEnvironment. Every property has a private setter and
	/// is assigned only by the component model during construction, so the providers never change
	/// after the constructor returns.
	/// </summary>
	internal class DependencyBag : IDependencyInjectable
	{
		public DependencyBag()
		{
			// Passes the runtime type so the injector reads the Inject attributes declared on this
			// class and assigns the matching properties.
			ComponentModel.Singleton.InjectDependencies(this, GetType());
		}

		/// <summary>
		/// Called back through IDependencyInjectable once injection has finished; nothing needs to
		/// run afterwards because all access goes through the providers.
		/// </summary>
		public void InjectionComplete()
		{

		}


		/// <summary>
		/// Shared = true asks for a shared provider of whatever implementation is registered for
		/// the interface, which is why these properties are typed ISharedSingleInstanceProvider.
		/// </summary>
		[InjectSingleInstance(Shared=true)]
		public ISharedSingleInstanceProvider<IObjectManager8> ObjectMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.Core.Options.IOptionStorage> OptionStorageProvider { get; private set; }
		
		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IRefactoringService> RefactoringServiceProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IMessageStorage> MessageStorageProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.Core.IEngine> EngineProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ILanguageModelManager22> LanguageModelMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ICompilerVersionManager6> CompilerVersionMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IOnlineManager> OnlineMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IAxisGroupOnlineAccess> AxisGroupOnlineAccessProvider { get; private set; }

		/// <summary>
		/// A specific instance without Shared yields an ISingleInstanceProvider, which
		/// APEnvironment uses through Create instead of Value.
		/// </summary>
		[InjectSpecificInstance("{560CFF22-3AAB-4707-853D-91B6D702C666}")]
		public ISingleInstanceProvider<_3S.ElreVia.OnlineCommands.ILoginService> LoginServiceProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.LibManObject.ILibraryLoader3> LibraryLoaderProvider { get; private set; }
		
		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.LanguageModelUtilities.ILanguageModelUtilities> LanguageModelUtilitiesProvider { get; private set; }

		/// <summary>
		/// Combines a fixed implementation guid with Shared = true, so this one is exposed as a
		/// property reading Value, not through a Create method.
		/// </summary>
		[InjectSpecificInstance("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}", Shared = true)]
		public ISharedSingleInstanceProvider<IStaticSoftMotionEditor4> StaticSoftMotionEditorProvider { get; private set; }

		
		/// <summary>
		/// The four providers from here on are non-shared and guid-bound; each backs one
		/// APEnvironment.Create method.
		/// </summary>
		[InjectSpecificInstance("{ae1de277-a207-4a28-9efb-456c06bd52f3}")]
		public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<_3S.ElreVia.TaskConfig.ITaskConfigObject> TaskConfigObjectProvider { get; private set; }

		[InjectSpecificInstance("{98a2708a-9b18-4f31-82ed-a1465b24fa2d}")]
		public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<_3S.ElreVia.TaskConfig.ITaskObject> TaskObjectProvider { get; private set; }
	    
		[InjectSpecificInstance("{6f9dac99-8de1-4efc-8465-68ac443b7d08}")]
		public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<_3S.ElreVia.POUObject.IPOUObject> POUObjectProvider { get; private set; }

		[InjectSpecificInstance("{3b83b776-fb25-43b8-99f2-3c507c9143fc}")]
		public _3S.ElreVia.Core.ComponentModel.ISingleInstanceProvider<_3S.ElreVia.STObject.ISTImplementationObject> STImplementationObjectProvider { get; private set; }

		
		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.SoftMotion.ISoftMotionProfileMgr> SoftMotionProfileMgrProvider { get; private set; }
		
		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ITargetSettingsManager> TargetSettingsMgrProvider { get; private set; }

		/// <summary>
		/// Supplies the ITargetSettingsProvider service itself; it is unrelated to
		/// TargetSettingsMgrProvider above.
		/// </summary>
		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ITargetSettingsProvider> TargetSettingsProviderProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<_3S.ElreVia.SoftMotion.ISoftMotionPLCSettings> SoftMotionPLCSettingsProvider { get; private set; }
	}
}
