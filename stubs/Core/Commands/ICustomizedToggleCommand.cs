// Stand-in for the host IDE platform: a customisation of a toggle command.

using System;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedToggleCommand : ICustomizedCommand
    {
        Guid OriginalCommandGuid { get; }
    }
}
