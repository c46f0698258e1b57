// Stand-in for the host IDE platform: the "projects" of a script: the primary project, and a new one.
using _3S.ElreVia.Core;

namespace _3S.ElreVia.Host
{
    public class HostScriptProjects
    {
        private readonly HostScriptExecutor executor;

        internal HostScriptProjects(HostScriptExecutor executor)
        {
            this.executor = executor;
        }

        public HostScriptTreeObject primary
        {
            get
            {
                IProject project = SystemInstances.Engine.Projects.PrimaryProject;
                return project == null ? null : new HostScriptTreeObject(executor, project.Handle, System.Guid.Empty);
            }
        }

        public HostScriptTreeObject create(string path)
        {
            return new HostScriptTreeObject(executor, SystemInstances.Engine.Projects.CreateProject(path, true).Handle, System.Guid.Empty);
        }
    }
}
