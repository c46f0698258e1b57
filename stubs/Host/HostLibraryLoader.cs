// Stand-in for the host IDE platform: loads the libraries of a project; the stand-in has no library repository, so it opens no library, reports the libraries of a project loaded as soon as the project is, and never reports a changed library set; the system placeholder libraries asked for each application are kept as a list of placeholders and their resolutions.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.LibManObject;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{A4C3E1D7-2B86-4F05-9E1A-7D53C0B2F916}"), SystemInterface("_3S.ElreVia.LibManObject.ILibraryLoader16")]
    public class HostLibraryLoader : ILibraryLoader16
    {
        private readonly Dictionary<Tuple<int, Guid>, Dictionary<string, string>> systemPlaceholderLibraries = new Dictionary<Tuple<int, Guid>, Dictionary<string, string>>();

        public event EventHandler<LoadLibrariesEventArgs> AfterLoadingAllLibraries;

        public event EventHandler<LibrarySetChangedEventArgs> LibrarySetChanged;

        // The stand-in opens no library, so the libraries of a project are all loaded once it is.
        internal void RaiseAfterLoadingAllLibraries(int nProjectHandle)
        {
            AfterLoadingAllLibraries?.Invoke(this, new LoadLibrariesEventArgs(nProjectHandle));
        }

        public Guid DefaultPlaceholderResolverTypeGuid { get; } = new Guid("{6D1F0C8A-3B27-4E59-A0C4-8E2B7F15D903}");

        public void LoadSystemPlaceholderLibrary(string stPlaceholder, string stRedirectedResolution, int nProjectHandle, Guid applicationGuid, Guid resolverTypeGuid)
        {
            var key = Tuple.Create(nProjectHandle, applicationGuid);
            if (!systemPlaceholderLibraries.TryGetValue(key, out var libraries))
            {
                systemPlaceholderLibraries[key] = libraries = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            }
            libraries[stPlaceholder] = stRedirectedResolution;
        }

        public void UnloadSystemPlaceholderLibrary(string stPlaceholder, int nProjectHandle, Guid applicationGuid, Guid resolverTypeGuid)
        {
            if (systemPlaceholderLibraries.TryGetValue(Tuple.Create(nProjectHandle, applicationGuid), out var libraries))
            {
                libraries.Remove(stPlaceholder);
            }
        }

        /// <summary>
        /// Splits a library display name of the form "Title, Version (Company)".
        /// </summary>
        public bool ParseDisplayName(string stDisplayName, out string stTitle, out string stVersion, out string stCompany)
        {
            var match = System.Text.RegularExpressions.Regex.Match(stDisplayName ?? "", @"^\s*(.+?)\s*,\s*(\S+)\s*\((.*)\)\s*$");
            stTitle = match.Success ? match.Groups[1].Value : null;
            stVersion = match.Success ? match.Groups[2].Value : null;
            stCompany = match.Success ? match.Groups[3].Value : null;
            return match.Success;
        }

        /// <summary>
        /// The system placeholder libraries of an application, with the resolution each was loaded with.
        /// </summary>
        public IDictionary<string, string> GetSystemPlaceholderLibraries(int nProjectHandle, Guid applicationGuid)
        {
            return systemPlaceholderLibraries.TryGetValue(Tuple.Create(nProjectHandle, applicationGuid), out var libraries) ? new Dictionary<string, string>(libraries) : new Dictionary<string, string>();
        }
    }
}
