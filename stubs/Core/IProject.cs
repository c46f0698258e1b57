// Stand-in for the host IDE platform: an open project.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core
{
    public interface IProject
    {
        int Handle { get; }

        string Path { get; }

        string ProjectName { get; }

        bool Primary { get; }

        string Id { get; }

        bool Library { get; }

        Guid ActiveApplication { get; set; }

        ISVNode[] SelectedSVNodes { get; }

        void SetDirty();

        bool HasAttribute(ProjectAttributes attribute);

        void Close();
    }
}
