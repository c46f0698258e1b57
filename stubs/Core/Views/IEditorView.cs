// Stand-in for the host IDE platform: a view that edits one object of a project.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface IEditorView : IView
    {
        IEditor Editor { get; }

        void SetObject(int nProjectHandle, Guid objectGuid);
    }
}
