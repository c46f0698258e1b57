// Stand-in for the host IDE platform: a customisation of a list command.

using System;

namespace _3S.ElreVia.Core.Commands
{
    public interface ICustomizedListCommand3 : ICustomizedCommand
    {
        Guid OriginalCommandGuid { get; }
    }
}
