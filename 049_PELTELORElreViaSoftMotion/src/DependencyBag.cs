/*
 * APEnvironment gives the SoftMotion code static access to platform services through one
 * DependencyBag, which is built by the Lazy field on the first read of any member. The bag's
 * constructor runs the component model's injection pass, which fills the attributed provider
 * properties. Each accessor then reads a provider's Value or calls its Create on every access. The
 * Lazy uses the default thread-safe mode, so concurrent first reads still build only one bag.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Engine;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.Core.TargetSettings;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceEditorSoftMotion;

namespace _3S.ElreVia.SoftMotion {
	//Zentrale Zugriffsfunktion auf ElreVia
	internal static class APEnvironment
	{
		//Injected dependencies
		private static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

		//IMPORTANT: Don't create providers until they are really needed! Otherwise you'll slow down the system!
		//You have to push this delay down to every client of your provider. Often this is not obvious because the dependency has passed through several clients such as in your case ObjectManager.
		public static ITargetSettingsManager TargetSettingsMgr => s_bag.Value.TargetSettingsMgrProvider.Value;

		public static ITargetSettingsProvider TargetSettingsProvider => s_bag.Value.TargetSettingsProviderProvider.Value;

		/// <summary>
		/// Unlike the other members, this one reads a profile object injected directly into the bag
		/// rather than through a provider, so the profile is fixed when the bag is built and is not
		/// fetched on each access.
		/// </summary>
		public static string ProfileName => s_bag.Value.ProfileInformation.ProfileName;

		public static IObjectManager8 ObjectMgr => s_bag.Value.ObjectMgrProvider.Value;

		public static IMessageStorage MessageStorage => s_bag.Value.MessageStorageProvider.Value;

		public static IEngine10 Engine => s_bag.Value.EngineProvider.Value;

		public static ICompilerVersionManager6 CompilerVersionMgr => s_bag.Value.CompilerVersionMgrProvider.Value;

		public static IOptionStorage OptionStorage => s_bag.Value.OptionStorageProvider.Value;


		/// <summary>
		/// This calls Create on every invocation instead of reading Value, so each call goes back
		/// to the provider rather than reusing a cached result.
		/// </summary>
		public static IStandardCommand CreateCleanAllCommand() => s_bag.Value.CleanAllCommandProvider.Create();

		/// <summary>
		/// The type GUID comes from the provider itself, so no command has to be created to read
		/// it.
		/// </summary>
		public static Guid CleanAllCommandTypeGuid => s_bag.Value.CleanAllCommandProvider.TypeGuid;

		public static ILibraryLoader12 LibraryLoader => s_bag.Value.LibraryLoaderProvider.Value;

		public static IDeviceManager DeviceMgr => s_bag.Value.DeviceMgrProvider.Value;

		public static ISoftMotionProfileMgr SoftMotionProfileMgr => s_bag.Value.SoftMotionProfileMgrProvider.Value;

		/// <summary>
		/// Hooks come from a multiple-instances provider requested with Optional = true, which no
		/// other member of the bag uses.
		/// </summary>
		public static IEnumerable<ISoftMotionDisableHook> SoftMotionDisableHooks => s_bag.Value.SoftMotionDisableHooksProvider.Value;

		public static IMessageServiceWithKeys MessageService => s_bag.Value.MessageServiceProvider.Value;

		/// <summary>
		/// As with the clean-all command, Create is called on every invocation.
		/// </summary>
		public static IDeviceObjectFactory CreateDeviceObjectFactory() => s_bag.Value.DeviceObjectFactoryProvider.Create();

		public static IStaticSoftMotionEditor4 StaticSoftMotionEditor => s_bag.Value.StaticSoftMotionEditorProvider.Value;

	}

	/// <summary>
	/// This class only holds injected providers. All its properties have private setters and are
	/// assigned only through the injection call in the constructor.
	/// </summary>
	internal class DependencyBag : IDependencyInjectable
	{
		public DependencyBag()
		{
			// The runtime type is passed so that the injector reads the attributes declared on
			// this class. Until this call returns, every provider property is still null, which is
			// why APEnvironment only reaches them through the Lazy.
			ComponentModel.Singleton.InjectDependencies(this, GetType());
		}

		/// <summary>
		/// This is required by IDependencyInjectable and does nothing once injection finishes.
		/// </summary>
		public void InjectionComplete() { }

		[InjectActiveProfile]
		public IProfileInformation ProfileInformation { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IObjectManager8> ObjectMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IMessageStorage> MessageStorageProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IEngine10> EngineProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ICompilerVersionManager6> CompilerVersionMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IOptionStorage> OptionStorageProvider { get; private set; }

		/// <summary>
		/// This is resolved by a specific instance id and, unlike most entries, is not marked
		/// Shared, so it uses the plain single-instance provider type.
		/// </summary>
		[InjectSpecificInstance("{024a0dc9-987d-42be-add4-5775c60d128a}")]
		public ISingleInstanceProvider<IStandardCommand> CleanAllCommandProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ILibraryLoader12> LibraryLoaderProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IDeviceManager> DeviceMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ISoftMotionProfileMgr> SoftMotionProfileMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ITargetSettingsManager> TargetSettingsMgrProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<ITargetSettingsProvider> TargetSettingsProviderProvider { get; private set; }

		[InjectMultipleInstances(Shared = true, Optional = true)]
		public ISharedMultipleInstancesProvider<ISoftMotionDisableHook> SoftMotionDisableHooksProvider { get; private set; }

		[InjectSingleInstance(Shared = true)]
		public ISharedSingleInstanceProvider<IMessageServiceWithKeys> MessageServiceProvider { get; private set; }

		[InjectSpecificInstance("{84d12aa5-3225-473b-9df6-18af40889bdf}")]
		public ISingleInstanceProvider<IDeviceObjectFactory> DeviceObjectFactoryProvider { get; private set; }

		/// <summary>
		/// This is the only entry that asks for a specific instance id and also sets Shared = true.
		/// </summary>
		[InjectSpecificInstance("{C3D82A8D-DB08-49bc-8EDB-B2381E391579}", Shared = true)]
		public ISharedSingleInstanceProvider<IStaticSoftMotionEditor4> StaticSoftMotionEditorProvider { get; private set; }

	}
}
