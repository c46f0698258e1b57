// Stand-in for the host IDE platform: finds commands by Guid; a customised command takes the place of the one it replaces.
using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.Host
{
    public class HostCommandManager : ICommandManager2
    {
        public ICommand GetCommand(Guid commandGuid)
        {
            var customized = ComponentManager.Singleton.CreateInstances<ICustomizedStandardCommand>().FirstOrDefault(c => c.OriginalCommandGuid == commandGuid);
            return customized as ICommand ?? ComponentManager.Singleton.TryCreateInstance<ICommand>(commandGuid);
        }

        public void ExecuteCommand(Guid commandGuid, string[] arguments)
        {
            ICommand command = GetCommand(commandGuid) ?? throw new ArgumentException("No command is registered for " + commandGuid);
            command.ExecuteBatch(arguments);
        }
    }
}
