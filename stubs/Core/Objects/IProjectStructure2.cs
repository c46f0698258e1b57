// Stand-in for the host IDE platform: the project structure, second version: its changes, one by one and per transaction.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IProjectStructure2
    {
        event EventHandler<PSChangedEventArgs> Changed;

        event EventHandler<PSChangedEventArgs> TransactionCompleted;
    }
}
