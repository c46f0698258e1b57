// Stand-in for the host IDE platform: the engine: holds the frame, projects, messages, resources and commands, and runs work on the primary thread; once the frame (or the console) is ready it opens the project, runs the script and the command that the command line gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Utilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{95BFEFB9-881B-48B6-807A-73C73E96009D}"), SystemInterface("_3S.ElreVia.Core.IEngine")]
    public class HostEngine : IEngine10
    {
        private readonly List<Action> pendingInvokes = new List<Action>();
        private readonly HostCommandLineManager commandLineManager = new HostCommandLineManager(new CommandLine());
        private IFrame frame;
        private bool shutDown;
        private bool commandFailed;

        public event EngineStateHandler UIReady;

        public event EngineStateHandler Exiting;

        public IFrame Frame
        {
            get => frame;
            set
            {
                frame = value;
                if (frame?.Form != null)
                {
                    frame.Form.Shown += OnFrameShown;
                }
            }
        }

        public IMessageService MessageService { get; private set; } = new HostMessageService();

        public IProjects Projects { get; } = new HostProjectManager();

        public IResourceManager ResourceManager { get; } = new HostResourceManager();

        public ICommandManager CommandManager { get; } = new HostCommandManager();

        public IEditorManager EditorManager { get; } = new HostEditorManager();

        public IOEMCustomization OEMCustomization { get; } = new HostOEMCustomization();

        public Core.Engine.ITemporaryFileService TemporaryFileService { get; } = new HostTemporaryFileService();

        public ICommandLineManager CommandLineManager => commandLineManager;

        public void Initialize()
        {
        }

        public void Initialize(List<ICommandLineSwitchDescription> switchDescriptions, List<ICommandLineOptionDescription> optionDescriptions, List<string> subjectDescriptions)
        {
            commandLineManager.Register(switchDescriptions.Cast<ICommandLineDescription>().Concat(optionDescriptions));
        }

        public object InvokeInPrimaryThread(Delegate method, object[] args, bool bAsync)
        {
            Form form = frame?.Form;
            if (form == null || form.IsDisposed)
            {
                return method.DynamicInvoke(args);
            }
            if (!form.IsHandleCreated)
            {
                lock (pendingInvokes)
                {
                    pendingInvokes.Add(() => method.DynamicInvoke(args));
                }
                return null;
            }
            if (bAsync)
            {
                form.BeginInvoke(method, args);
                return null;
            }
            return form.InvokeRequired ? form.Invoke(method, args) : method.DynamicInvoke(args);
        }

        public IProgressCallback StartLengthyOperation()
        {
            return new HostProgressCallback();
        }

        public void SetMessageService(IMessageService messageService)
        {
            MessageService = messageService;
        }

        public void UpdateLanguageModel(int nProjectHandle, Guid objectGuid)
        {
        }

        public void ReportConsoleReady()
        {
            SystemInstances.MessageStorage.AddMessage(HostMessageCategory.Instance, new HostMessage(_3S.ElreVia.Core.Messages.Severity.Information,
                "Console ready: profile " + ComponentManager.Singleton.ActiveProfileName + ", " + ComponentManager.Singleton.PlugInCache.Types.Count() + " plug-in types"));
            RunCommandLine();
        }

        /// <summary>
        /// Opens the project given with --project (as File > Open Project does), then runs the script given with
        /// --runscript and the command given with --executecommand: the registered command whose batch command words
        /// lead the value, the rest being its arguments. A command that is not found or that fails (opening the project
        /// too: then nothing else runs) is reported as a message, and the program ends with exit code 1.
        /// </summary>
        private void RunCommandLine()
        {
            string stProject = commandLineManager.GetOption("project");
            if (stProject != null && !ExecuteCommand("Open Project " + stProject, TypeGuidAttribute.FromType(typeof(HostFileOpenCommand)).Guid, new[] { stProject }))
            {
                return;
            }
            RunScript();
            string stCommand = commandLineManager.GetOption("executecommand");
            if (stCommand != null)
            {
                string[] words = stCommand.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Guid commandGuid = ((HostCommandManager)CommandManager).FindBatchCommand(words, out int nWords);
                if (commandGuid == Guid.Empty)
                {
                    commandFailed = true;
                    SystemInstances.MessageStorage.AddMessage(HostMessageCategory.Instance, new HostMessage(_3S.ElreVia.Core.Messages.Severity.Error, "No command is registered for \"" + stCommand + "\"."));
                    return;
                }
                ExecuteCommand(stCommand, commandGuid, words.Skip(nWords).ToArray());
            }
        }

        private bool ExecuteCommand(string stCommand, Guid commandGuid, string[] arguments)
        {
            try
            {
                ((ICommandManager2)CommandManager).ExecuteCommand(commandGuid, arguments);
                return true;
            }
            catch (Exception exception)
            {
                commandFailed = true;
                SystemInstances.MessageStorage.AddMessage(HostMessageCategory.Instance, new HostMessage(_3S.ElreVia.Core.Messages.Severity.Error, "\"" + stCommand + "\" failed: " + exception.Message));
                return false;
            }
        }

        /// <summary>
        /// Runs the script given with --runscript, if any; its failure is reported as a message.
        /// </summary>
        private void RunScript()
        {
            string stScript = commandLineManager.GetOption("runscript");
            if (stScript == null)
            {
                return;
            }
            try
            {
                HostScriptExecutor.RunScript(stScript);
            }
            catch (Exception exception)
            {
                SystemInstances.MessageStorage.AddMessage(HostMessageCategory.Instance, new HostMessage(_3S.ElreVia.Core.Messages.Severity.Error, "The script " + stScript + " failed: " + exception));
            }
        }

        public void Shutdown()
        {
            if (shutDown)
            {
                return;
            }
            shutDown = true;
            Exiting?.Invoke();
            if (commandFailed)
            {
                Environment.Exit(1);
            }
        }

        private void OnFrameShown(object sender, EventArgs e)
        {
            List<Action> actions;
            lock (pendingInvokes)
            {
                actions = pendingInvokes.ToList();
                pendingInvokes.Clear();
            }
            actions.ForEach(a => a());
            UIReady?.Invoke();
            RunCommandLine();
        }
    }
}
