// Stand-in for the host IDE platform: the open projects; one of them is primary; each is created with its hidden workspace and project information objects, under a handle no other project has had. A project is created, or read from its plain file (which Save As writes), as a whole: its load and the load of its libraries are told once it is there. A primary project created or opened replaces the primary one open, as the frame does; a closed project's objects go with it.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostProjectManager : IProjects
    {
        private readonly List<HostProject> projects = new List<HostProject>();
        private int nLastHandle;

        public event PrimaryProjectSwitchedHandler PrimaryProjectSwitched;

        public event PrimaryProjectSwitchedHandler AfterPrimaryProjectSwitched;

        public IProject PrimaryProject => projects.FirstOrDefault(p => p.Primary);

        public IProject[] Projects => projects.ToArray();

        public IProject GetProjectByHandle(int nProjectHandle)
        {
            return projects.FirstOrDefault(p => p.Handle == nProjectHandle);
        }

        public IProject CreateProject(string stLocation, string stName, ProjectAttributes attributes, ProjectAttributes additionalAttributes)
        {
            string stPath = System.IO.Path.Combine(stLocation, System.IO.Path.HasExtension(stName) ? stName : stName + ".project");
            return CreateProject(stPath, ((attributes | additionalAttributes) & ProjectAttributes.Primary) != 0);
        }

        public IProject CreateProject(string stPath, bool bPrimary)
        {
            return CreateProject(stPath, bPrimary, null);
        }

        /// <summary>Opens the project saved in the file as the primary project, in place of the one open.</summary>
        public IProject OpenProject(string stPath)
        {
            return CreateProject(stPath, true, project => HostProjectFile.Load((HostObjectManager)SystemInstances.ObjectMgr, project.Handle, stPath));
        }

        /// <summary>Reads the project saved in the file beside the open ones, not primary: the reference of Project > Compare.</summary>
        public IProject OpenReferenceProject(string stPath)
        {
            return CreateProject(stPath, false, project => HostProjectFile.Load((HostObjectManager)SystemInstances.ObjectMgr, project.Handle, stPath));
        }

        /// <summary>Writes the project to the file, which is its path from then on.</summary>
        public void SaveProject(IProject project, string stPath)
        {
            var objectManager = (HostObjectManager)SystemInstances.ObjectMgr;
            HostProjectFile.Save(objectManager, project.Handle, stPath);
            ((HostProject)project).Path = stPath;
            objectManager.RaiseProjectSaved(project.Handle, stPath);
            if (project.Primary)
            {
                AfterPrimaryProjectSwitched?.Invoke(project, project);
            }
        }

        private IProject CreateProject(string stPath, bool bPrimary, Action<HostProject> load)
        {
            if (bPrimary)
            {
                PrimaryProject?.Close();
            }
            var objectManager = (HostObjectManager)SystemInstances.ObjectMgr;
            objectManager.RaiseProjectLoading(stPath);
            IProject oldPrimary = PrimaryProject;
            var project = new HostProject(++nLastHandle, stPath, false);
            project.Closing = p =>
            {
                objectManager.RaiseProjectClosing(p.Handle);
                projects.Remove(p);
                if (p.Primary)
                {
                    p.Primary = false;
                    SwitchPrimary(p, PrimaryProject);
                }
                objectManager.RemoveProject(p.Handle);
            };
            projects.Add(project);
            objectManager.AddProjectObject(project.Handle, HostWorkspaceObject.WorkspaceObjectGuid, new HostWorkspaceObject(), "Workspace");
            if (load == null)
            {
                objectManager.AddProjectObject(project.Handle, Guid.NewGuid(), new HostProjectInfoObject(), "Project Information");
            }
            load?.Invoke(project);
            if (bPrimary)
            {
                projects.ForEach(p => p.Primary = p == project);
                SwitchPrimary(oldPrimary, project);
            }
            objectManager.RaiseProjectLoaded(project.Handle);
            ComponentManager.Singleton.InstanceFactory.GetSystemInstance<HostLibraryLoader>()?.RaiseAfterLoadingAllLibraries(project.Handle);
            return project;
        }

        private void SwitchPrimary(IProject oldPrimary, IProject newPrimary)
        {
            PrimaryProjectSwitched?.Invoke(oldPrimary, newPrimary);
            AfterPrimaryProjectSwitched?.Invoke(oldPrimary, newPrimary);
        }
    }
}
