// Stand-in for the host IDE platform: the engine: frame, projects, messages, resources, commands, the primary thread.
using System;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Core
{
    public interface IEngine
    {
        IFrame Frame { get; set; }

        IMessageService MessageService { get; }

        IProjects Projects { get; }

        IResourceManager ResourceManager { get; }

        ICommandManager CommandManager { get; }

        event EngineStateHandler UIReady;

        event EngineStateHandler Exiting;

        void Initialize();

        object InvokeInPrimaryThread(Delegate method, object[] args, bool bAsync);

        IProgressCallback StartLengthyOperation();

        void Shutdown();

        IEditorManager EditorManager { get; }
    }
}
