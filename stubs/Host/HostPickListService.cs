// Stand-in for the host IDE platform: the recently opened projects, newest first, with their pins, kept in the user's option tree (so they are kept between starts).
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.FileCommands;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{EDA9D1D2-2BAF-40C9-B325-3327731BE93F}"), SystemInterface("_3S.ElreVia.FileCommands.IPickListService")]
    public class HostPickListService : IPickListService2, ISystemInstanceRequiresInitialization
    {
        private const string PICKLISTKEY = "PickList";
        private const string PATHS = "Paths";
        private const string PINNEDPATHS = "PinnedPaths";

        private readonly List<string> paths = new List<string>();
        private readonly HashSet<string> pinnedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public int Version { get; private set; }

        public int Count => paths.Count;

        private static IOptionKey Key => SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey(PICKLISTKEY);

        public void OnAllSystemInstancesAvailable()
        {
            if (Key.HasValue(PATHS, typeof(string[])))
            {
                paths.AddRange((string[])Key[PATHS]);
                pinnedPaths.UnionWith((string[])Key[PINNEDPATHS]);
            }
            SystemInstances.Engine.Projects.PrimaryProjectSwitched += (oldProject, newProject) =>
            {
                if (newProject?.Path != null)
                {
                    paths.RemoveAll(p => string.Equals(p, newProject.Path, StringComparison.OrdinalIgnoreCase));
                    paths.Insert(0, newProject.Path);
                    Changed();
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
            Changed();
        }

        /// <summary>Removes every entry that is not pinned.</summary>
        internal void Clear()
        {
            paths.RemoveAll(p => !pinnedPaths.Contains(p));
            Changed();
        }

        /// <summary>Counts the change and keeps the list in the user's option tree.</summary>
        private void Changed()
        {
            Version++;
            Key[PATHS] = paths.ToArray();
            Key[PINNEDPATHS] = pinnedPaths.ToArray();
        }

        public void Remove(int nIndex)
        {
            pinnedPaths.Remove(paths[nIndex]);
            paths.RemoveAt(nIndex);
            Changed();
        }
    }
}
