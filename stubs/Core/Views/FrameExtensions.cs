// Stand-in for the host IDE platform: opens an editor view for an object known by its stub.
using System;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Core.Views
{
    public static class FrameExtensions
    {
        public static IEditorView OpenEditorView(this IFrame frame, IMetaObjectStub metaObjectStub, Guid factoryGuid, string stArguments = null)
        {
            return frame.OpenEditorView(SystemInstances.ObjectMgr.GetObjectToRead(metaObjectStub.ProjectHandle, metaObjectStub.ObjectGuid), factoryGuid, stArguments);
        }
    }
}
