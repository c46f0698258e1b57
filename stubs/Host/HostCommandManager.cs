// Stand-in for the host IDE platform: finds commands by Guid; a customised command takes the place of the one it replaces.
using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostCommandManager : ICommandManager9
    {
        public event EventHandler<CommandExecutingEventArgs> CommandExecuting;

        public event EventHandler<CommandExecutedEventArgs> CommandExecuted;

        public ICommand GetCommand(Guid commandGuid)
        {
            var customized = ComponentManager.Singleton.CreateInstances<ICustomizedStandardCommand>().FirstOrDefault(c => c.OriginalCommandGuid == commandGuid);
            ICommand command = ComponentManager.Singleton.TryCreateInstance<ICommand>(commandGuid);
            return customized != null && command is IStandardCommand original ? new HostCustomizedCommand(customized, original) : command;
        }

        public ICustomizedCommand GetCustomizedCommand(Guid commandGuid)
        {
            return ComponentManager.Singleton.CreateInstances<ICustomizedStandardCommand>().FirstOrDefault(c => c.OriginalCommandGuid == commandGuid);
        }

        public ICommandCategory GetCategory(Guid categoryGuid)
        {
            return ComponentManager.Singleton.TryCreateInstance<ICommandCategory>(categoryGuid);
        }

        public string GetCommandContextlessName(Guid commandGuid)
        {
            return GetCommand(commandGuid)?.Name;
        }

        public void ExecuteStandardCommand(Guid commandGuid, bool bInvokedByContextMenu)
        {
            ICommand command = GetCommand(commandGuid) ?? throw new ArgumentException("No command is registered for " + commandGuid);
            string[] arguments = command is IStandardCommand2 standardCommand2 ? standardCommand2.CreateBatchArguments(bInvokedByContextMenu) : (command as IStandardCommand)?.CreateBatchArguments() ?? (command as IToggleCommand)?.CreateBatchArguments();
            if (arguments != null)
            {
                ExecuteCommand(commandGuid, arguments);
            }
        }

        public void ExecuteListCommand(Guid listCommandGuid, int nIndex, bool bInvokedByContextMenu)
        {
            ICommand command = GetCommand(listCommandGuid) ?? throw new ArgumentException("No command is registered for " + listCommandGuid);
            string[] arguments = command is IListCommand listCommand ? listCommand.CreateBatchArguments(nIndex) : new[] { nIndex.ToString(System.Globalization.CultureInfo.InvariantCulture) };
            if (arguments != null)
            {
                ExecuteCommand(listCommandGuid, arguments);
            }
        }

        public void ExecuteCommand(Guid commandGuid, string[] arguments)
        {
            ICommand command = GetCommand(commandGuid) ?? throw new ArgumentException("No command is registered for " + commandGuid);
            bool bCancelled = true;
            CommandExecuting?.Invoke(this, new CommandExecutingEventArgs(commandGuid));
            try
            {
                command.ExecuteBatch(arguments);
                bCancelled = false;
            }
            finally
            {
                CommandExecuted?.Invoke(this, new CommandExecutedEventArgs(commandGuid, bCancelled));
            }
        }
    }
}
