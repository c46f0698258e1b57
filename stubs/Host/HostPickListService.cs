// Stand-in for the host IDE platform: the recently opened projects, newest first, held in memory.
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.FileCommands;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{EDA9D1D2-2BAF-40C9-B325-3327731BE93F}"), SystemInterface("_3S.ElreVia.FileCommands.IPickListService")]
    public class HostPickListService : IPickListService2, ISystemInstanceRequiresInitialization
    {
        private readonly List<string> paths = new List<string>();
        private readonly HashSet<string> pinnedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public int Version { get; private set; }

        public int Count => paths.Count;

        public void OnAllSystemInstancesAvailable()
        {
            SystemInstances.Engine.Projects.PrimaryProjectSwitched += (oldProject, newProject) =>
            {
                if (newProject?.Path != null)
                {
                    paths.RemoveAll(p => string.Equals(p, newProject.Path, StringComparison.OrdinalIgnoreCase));
                    paths.Insert(0, newProject.Path);
                    Version++;
                }
            };
        }

        public string GetPath(int nIndex)
        {
            return paths[nIndex];
        }

        public bool IsPinned(int nIndex)
        {
            return pinnedPaths.Contains(paths[nIndex]);
        }

        public void SetPin(int nIndex, bool bPinned)
        {
            if (bPinned)
            {
                pinnedPaths.Add(paths[nIndex]);
            }
            else
            {
                pinnedPaths.Remove(paths[nIndex]);
            }
            Version++;
        }

        /// <summary>Removes every entry that is not pinned.</summary>
        internal void Clear()
        {
            paths.RemoveAll(p => !pinnedPaths.Contains(p));
            Version++;
        }

        public void Remove(int nIndex)
        {
            pinnedPaths.Remove(paths[nIndex]);
            paths.RemoveAt(nIndex);
            Version++;
        }
    }
}
