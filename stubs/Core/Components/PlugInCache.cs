// Stand-in for the host IDE platform: loads every assembly of the program folder and indexes each class by its [TypeGuid]; a plug-in whose licence is not found stays out, and the start ends when the licensing reporter says so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using _3S.ElreVia.Core.Licensing;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Core.Components
{
    public class PlugInCache
    {
        private readonly Dictionary<Guid, Type> types = new Dictionary<Guid, Type>();
        private readonly Dictionary<PlugInName, PlugInInformation> plugIns = new Dictionary<PlugInName, PlugInInformation>();

        public event EventHandler<LicenseProgressEventArgs> LicenseCheckProgressChanged;

        public IEnumerable<Type> Types => types.Values;

        /// <summary>Loads the plug-ins of the folder; an unlicensed one is never loaded. False when the reporter, told of the
        /// missing licences, answers that the start is to end (the answer of a start that skips unlicensed plug-ins
        /// is that they stay out).</summary>
        public bool Initialize(string folder, ILicensingInitializationReporter reporter)
        {
            var files = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            var unlicensed = new List<PlugInInformation>();
            var loaded = new List<KeyValuePair<PlugInInformation, Assembly>>();
            for (int i = 0; i < files.Count; i++)
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(files[i]);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                var info = CreateInformation(assembly);
                LicenseCheckProgressChanged?.Invoke(this, new LicenseProgressEventArgs(info.Title, i + 1, files.Count));
                if (info.LicenseProtectionData.Length != 0 && (reporter == null || !reporter.CheckLicense(info)))
                {
                    unlicensed.Add(info);
                    continue;
                }
                loaded.Add(new KeyValuePair<PlugInInformation, Assembly>(info, assembly));
            }
            if (unlicensed.Count != 0 && reporter != null && !reporter.ReportMissingLicenses(unlicensed)
                && !new CommandLine().ContainsSwitch("skipunlicensedplugins"))
            {
                return false;
            }
            foreach (var pair in loaded)
            {
                plugIns[pair.Key.Name] = pair.Key;
                foreach (Type type in GetLoadableTypes(pair.Value))
                {
                    TypeGuidAttribute attribute = TypeGuidAttribute.FromType(type);
                    if (attribute != null && type.IsClass && !type.IsAbstract && !types.ContainsKey(attribute.Guid))
                    {
                        types.Add(attribute.Guid, type);
                    }
                }
            }
            return true;
        }

        public PlugInInformation GetPlugInInformation(PlugInName name)
        {
            return plugIns.TryGetValue(name, out PlugInInformation info) ? info : null;
        }

        public Type GetType(Guid typeGuid)
        {
            return types.TryGetValue(typeGuid, out Type type) ? type : null;
        }

        public IEnumerable<Guid> GetTypesFast(string interfaceFullName, string profileName)
        {
            return types.Where(t => t.Value.GetInterfaces().Any(i => i.FullName == interfaceFullName) || t.Value.FullName == interfaceFullName).Select(t => t.Key).ToList();
        }

        private static PlugInInformation CreateInformation(Assembly assembly)
        {
            var name = assembly.GetName().Name;
            var protection = assembly.GetCustomAttributes(typeof(LicenseProtectionAttribute), false).OfType<LicenseProtectionAttribute>().ToList();
            return new PlugInInformation
            {
                Name = new PlugInName(name),
                Title = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false).OfType<AssemblyTitleAttribute>().Select(a => a.Title).FirstOrDefault() ?? name,
                Description = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false).OfType<AssemblyDescriptionAttribute>().Select(a => a.Description).FirstOrDefault() ?? string.Empty,
                Company = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false).OfType<AssemblyCompanyAttribute>().Select(a => a.Company).FirstOrDefault() ?? string.Empty,
                LicenseProtectionData = protection.Count > 0 ? protection[0].Data : new string[0],
                AlternativeLicenseProtectionData = protection.Count > 1 ? protection[1].Data : null,
            };
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
