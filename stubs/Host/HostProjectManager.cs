// Stand-in for the host IDE platform: the open projects; one of them is primary; each is created with its hidden workspace and project information objects.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.Host
{
    public class HostProjectManager : IProjects
    {
        private readonly List<HostProject> projects = new List<HostProject>();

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
            IProject oldPrimary = PrimaryProject;
            if (bPrimary)
            {
                projects.ForEach(p => p.Primary = false);
            }
            var project = new HostProject(projects.Count == 0 ? 1 : projects.Max(p => p.Handle) + 1, stPath, bPrimary);
            project.Closing = p => { projects.Remove(p); if (p.Primary) SwitchPrimary(p, PrimaryProject); };
            projects.Add(project);
            ((HostObjectManager)SystemInstances.ObjectMgr).AddProjectObject(project.Handle, HostWorkspaceObject.WorkspaceObjectGuid, new HostWorkspaceObject(), "Workspace");
            ((HostObjectManager)SystemInstances.ObjectMgr).AddProjectObject(project.Handle, Guid.NewGuid(), new HostProjectInfoObject(), "Project Information");
            if (bPrimary)
            {
                SwitchPrimary(oldPrimary, project);
            }
            return project;
        }

        private void SwitchPrimary(IProject oldPrimary, IProject newPrimary)
        {
            PrimaryProjectSwitched?.Invoke(oldPrimary, newPrimary);
            AfterPrimaryProjectSwitched?.Invoke(oldPrimary, newPrimary);
        }
    }
}
