// Stand-in for the host IDE platform: the project structure, second version.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IProjectStructure2
    {
        event EventHandler<PSChangedEventArgs> TransactionCompleted;
    }
}
