// Stand-in for the host IDE platform: a plug-in that adds its files when a boot application is created offline.
using System;

namespace _3S.ElreVia.OnlineCommands
{
    public interface IOfflineBootApplicationFilesProvider
    {
        void CreateOfflineBootApplicationFiles(int projectHandle, Guid applicationGuid, string path);
    }
}
