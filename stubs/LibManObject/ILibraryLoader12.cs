// Stand-in for the host IDE platform: loads the libraries of a project, version 12 (system placeholder libraries of an application).
using System;

namespace _3S.ElreVia.LibManObject
{
    public interface ILibraryLoader12 : ILibraryLoader10
    {
        Guid DefaultPlaceholderResolverTypeGuid { get; }

        void LoadSystemPlaceholderLibrary(string stPlaceholder, string stRedirectedResolution, int nProjectHandle, Guid applicationGuid, Guid resolverTypeGuid);

        void UnloadSystemPlaceholderLibrary(string stPlaceholder, int nProjectHandle, Guid applicationGuid, Guid resolverTypeGuid);
    }
}
