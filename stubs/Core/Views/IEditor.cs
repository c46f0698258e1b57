// Stand-in for the host IDE platform: an editor of one object.
using System;

namespace _3S.ElreVia.Core.Views
{
    public interface IEditor
    {
        int ProjectHandle { get; }

        Guid ObjectGuid { get; }

        void SetObject(int nProjectHandle, Guid objectGuid);

        void Reload();
    }
}
