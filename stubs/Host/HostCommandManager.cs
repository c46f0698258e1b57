// Stand-in for the host IDE platform: finds commands by Guid (or by their batch command words); a customised command takes the place of the one it replaces.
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
            ICustomizedCommand customized = GetCustomizedCommand(commandGuid);
            ICommand command = ComponentManager.Singleton.TryCreateInstance<ICommand>(commandGuid);
            if (customized is ICustomizedStandardCommand customizedStandard && command is IStandardCommand original)
            {
                return new HostCustomizedCommand(customizedStandard, original);
            }
            if (customized is ICustomizedListCommand3 customizedList && command is IListCommand originalList)
            {
                return new HostCustomizedListCommand(customizedList, originalList);
            }
            return customized is ICustomizedToggleCommand customizedToggle && command is IToggleCommand originalToggle
                ? new HostCustomizedToggleCommand(customizedToggle, originalToggle)
                : command;
        }

        // A standard, list or toggle command's customisation, by the Guid of the command it customises.
        public ICustomizedCommand GetCustomizedCommand(Guid commandGuid)
        {
            return ComponentManager.Singleton.CreateInstances<ICustomizedCommand>().FirstOrDefault(c =>
                ((c as ICustomizedStandardCommand)?.OriginalCommandGuid ?? (c as ICustomizedListCommand3)?.OriginalCommandGuid ?? (c as ICustomizedToggleCommand)?.OriginalCommandGuid) == commandGuid);
        }

        /// <summary>The registered command whose batch command words (those of the command, not of its customisation) lead the words given (the longest such) and the number of its words; Guid.Empty if there is none.</summary>
        public Guid FindBatchCommand(string[] words, out int nWords)
        {
            PlugInCache cache = ComponentManager.Singleton.PlugInCache;
            var found = cache.GetTypesFast(typeof(ICommand).FullName, null)
                .Where(g => !typeof(ICustomizedCommand).IsAssignableFrom(cache.GetType(g)))
                .Select(g => new { Guid = g, Words = ComponentManager.Singleton.TryCreateInstance<ICommand>(g)?.BatchCommand })
                .Where(c => c.Words != null && c.Words.Length > 0 && c.Words.SequenceEqual(words.Take(c.Words.Length), StringComparer.OrdinalIgnoreCase))
                .OrderByDescending(c => c.Words.Length)
                .FirstOrDefault();
            nWords = found?.Words.Length ?? 0;
            return found?.Guid ?? Guid.Empty;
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
