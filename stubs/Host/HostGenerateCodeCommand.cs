// Stand-in for the host IDE platform: Build > Generate Code, a plain stand-in for the build: no compiler, no IEC parsing, no libraries. For the active application of the primary project it raises the language-model manager's BeforeCompile, puts the language model of every object below the application that provides one, asks each provider put for its code and reports the messages of that code, then one summary line (objects, errors) in the message area.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{D538B5EE-95EA-4AB8-9420-09AB008C5413}")]
    public class HostGenerateCodeCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostBuildCategory)).Guid;

        public string Name => "Generate Code";

        public string Description => "Generates the code of the active application's objects and reports its messages.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => (SystemInstances.Engine.Projects.PrimaryProject?.ActiveApplication ?? Guid.Empty) != Guid.Empty;

        public string[] BatchCommand => new[] { "build", "generatecode" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            IProject project = SystemInstances.Engine.Projects.PrimaryProject ?? throw new InvalidOperationException("No project is open.");
            IObjectManager objectManager = SystemInstances.ObjectMgr;
            IMessageStorage storage = SystemInstances.MessageStorage;
            var objects = new List<ILanguageModelProvider>();
            AddProviders(objectManager, project.Handle, objectManager.GetMetaObjectStub(project.Handle, project.ActiveApplication).SubObjectGuids, objects);
            int nErrors = 0;
            MessageAddedEventHandler countErrors = (category, message) => nErrors += message.Severity >= Severity.Error ? 1 : 0;
            storage.ClearMessages(HostBuildMessageCategory.Instance);
            storage.MessageAdded += countErrors;
            try
            {
                foreach (IMessage message in ((HostLanguageModelManager)SystemInstances.LanguageModelMgr).Compile(project.ActiveApplication, objects))
                {
                    storage.AddMessage(HostBuildMessageCategory.Instance, message);
                }
            }
            finally
            {
                storage.MessageAdded -= countErrors;
            }
            storage.AddMessage(HostBuildMessageCategory.Instance, new HostMessage(nErrors > 0 ? Severity.Error : Severity.Information,
                string.Format("Generate code of {0}: {1} object(s), {2} error(s)", objectManager.GetMetaObjectStub(project.Handle, project.ActiveApplication).Name, objects.Count, nErrors)));
        }

        private static void AddProviders(IObjectManager objectManager, int nProjectHandle, IEnumerable<Guid> objectGuids, List<ILanguageModelProvider> providers)
        {
            foreach (IMetaObjectStub stub in objectGuids.Select(g => objectManager.GetMetaObjectStub(nProjectHandle, g)))
            {
                if (typeof(ILanguageModelProvider).IsAssignableFrom(stub.ObjectType))
                {
                    providers.Add((ILanguageModelProvider)objectManager.GetObjectToRead(nProjectHandle, stub.ObjectGuid).Object);
                }
                AddProviders(objectManager, nProjectHandle, stub.SubObjectGuids, providers);
            }
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
