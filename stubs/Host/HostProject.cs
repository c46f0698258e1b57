// Stand-in for the host IDE platform: a project held in memory by the stand-in's object manager.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    public class HostProject : IProject
    {
        public HostProject(int handle, string path, bool primary)
        {
            Handle = handle;
            Path = path;
            Primary = primary;
        }

        public int Handle { get; }

        public string Path { get; internal set; }

        public string ProjectName => System.IO.Path.GetFileNameWithoutExtension(Path);

        public bool Primary { get; internal set; }

        public string Id => ProjectName;

        public bool Library => !Primary;

        public Guid ActiveApplication { get; set; }

        public ISVNode[] SelectedSVNodes { get; set; } = new ISVNode[0];

        public bool Dirty { get; private set; }

        internal Action<HostProject> Closing { get; set; }

        public void Close()
        {
            Closing?.Invoke(this);
        }

        // The primary project is the one whose code is compiled.
        public bool HasAttribute(ProjectAttributes attribute)
        {
            ProjectAttributes attributes = Primary ? ProjectAttributes.Primary | ProjectAttributes.ProvidesLanguageModel : ProjectAttributes.None;
            return (attributes & attribute) == attribute;
        }

        public void SetDirty()
        {
            Dirty = true;
        }
    }
}
