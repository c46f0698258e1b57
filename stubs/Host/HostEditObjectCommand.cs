// Stand-in for the host IDE platform: Project > Edit Object: opens the selected object in its default editor.
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D8843B55-791D-4CDA-9277-498CBDD24173}")]
    public class HostEditObjectCommand : HostStandardCommand
    {
        public override Guid Category => CategoryOf(typeof(HostObjectsCategory));

        public override string Name => "Edit Object";

        public override bool Enabled => SelectedNode != null;

        public override string[] BatchCommand => new[] { "object", "edit" };

        public override string[] CreateBatchArguments()
        {
            return new[] { SelectedNode.ObjectGuid.ToString() };
        }

        public override void ExecuteBatch(string[] arguments)
        {
            CheckArguments(arguments, 1);
            int nProjectHandle = SystemInstances.Engine.Projects.PrimaryProject.Handle;
            IMetaObjectStub stub = SystemInstances.ObjectMgr.GetMetaObjectStub(nProjectHandle, new Guid(arguments[0]));
            Guid factoryGuid = SystemInstances.Engine.Frame.ViewFactoryManager.GetDefaultEditorViewFactory(stub.ObjectType, stub.EmbeddedObjectTypes);
            if (factoryGuid == Guid.Empty)
            {
                throw new InvalidOperationException("No editor is registered for " + stub.Name + ".");
            }
            SystemInstances.Engine.Frame.OpenEditorView(SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, stub.ObjectGuid), factoryGuid);
        }
    }
}
