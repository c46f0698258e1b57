// Stand-in for the host IDE platform: the component manager: plug-in cache, profiles, cultures, instances by Guid and system instances.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using _3S.ElreVia.Core.Licensing;

namespace _3S.ElreVia.Core.Components
{
    public class ComponentManager
    {
        private static readonly string[] InstalledProfiles = { "GM Programmer V2.1.1.0", "WELVAREX Lite for GM V2.1.1.0" };
        private string activeProfileName;

        protected ComponentManager()
        {
            RootFolder = AppDomain.CurrentDomain.BaseDirectory;
            PlugInCache = new PlugInCache();
            InstanceFactory = new InstanceFactory(this);
            Singleton = this;
        }

        public static ComponentManager Singleton { get; private set; }

        public static bool ShadowCopyFiles { get; private set; }

        public event EventHandler AllSystemInstancesCreated;

        public string RootFolder { get; }

        public string CommonFolder => RootFolder;

        public PlugInCache PlugInCache { get; }

        public InstanceFactory InstanceFactory { get; }

        public CultureInfo CultureOverride { get; set; }

        public bool SameStartupCultureAsOS { get; set; } = true;

        public CultureInfo SpecificStartupCulture { get; set; } = CultureInfo.InstalledUICulture;

        public CultureInfo EffectiveCulture => CultureOverride ?? CultureInfo.CurrentUICulture;

        public string ActiveProfileName
        {
            get => activeProfileName;
            set
            {
                if (!InstalledProfiles.Contains(value))
                {
                    throw new ArgumentException("The profile is not installed: " + value);
                }
                activeProfileName = value;
            }
        }

        internal IEnumerable<Type> SystemInstanceTypes => PlugInCache.Types.Where(t => t.IsDefined(typeof(SystemInterfaceAttribute), false));

        public static void SetSetShadowCopyFiles(bool shadowCopyFiles)
        {
            ShadowCopyFiles = shadowCopyFiles;
        }

        public void InitializePlugInCache(string folder, ILicensingInitializationReporter reporter, out bool cachedPlugInsUpdated)
        {
            cachedPlugInsUpdated = false;
            if (!PlugInCache.Initialize(folder ?? RootFolder, reporter))
            {
                Environment.Exit(1);
            }
        }

        public void CreateSystemInstances(CreateSystemInstancesCallback callback)
        {
            var systemTypes = SystemInstanceTypes.ToList();
            for (int i = 0; i < systemTypes.Count; i++)
            {
                InstanceFactory.GetSystemInstance(systemTypes[i]);
                callback?.Invoke(new PlugInName(systemTypes[i].Assembly.GetName().Name), TypeGuidAttribute.FromType(systemTypes[i]).Guid, i + 1, systemTypes.Count);
            }
            foreach (var instance in InstanceFactory.SystemInstances.OfType<ISystemInstanceRequiresInitialization>().ToList())
            {
                instance.OnAllSystemInstancesAvailable();
            }
            AllSystemInstancesCreated?.Invoke(this, EventArgs.Empty);
        }

        public object CreateInstance(Guid typeGuid)
        {
            Type type = PlugInCache.GetType(typeGuid) ?? throw new ArgumentException("No plug-in type is registered for " + typeGuid);
            return type.IsDefined(typeof(SystemInterfaceAttribute), false) ? InstanceFactory.GetSystemInstance(type) : InstanceFactory.Create(type);
        }

        public T CreateInstance<T>(Guid typeGuid)
        {
            return (T)CreateInstance(typeGuid);
        }

        public T TryCreateInstance<T>(Guid typeGuid) where T : class
        {
            return PlugInCache.GetType(typeGuid) == null ? null : CreateInstance(typeGuid) as T;
        }

        public IEnumerable<T> CreateInstances<T>()
        {
            return PlugInCache.GetTypesFast(typeof(T).FullName, null).Select(g => CreateInstance(g)).OfType<T>().ToList();
        }

        public void NotifyUnhandledException(UnhandledExceptionEventArgs e)
        {
            Console.Error.WriteLine(e.ExceptionObject);
        }
    }
}
