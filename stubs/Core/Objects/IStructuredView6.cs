// Stand-in for the host IDE platform: the structured view with node-adding events, version 6.
using System;

namespace _3S.ElreVia.Core.Objects
{
    public interface IStructuredView6 : IStructuredView
    {
        event EventHandler<SVNodeAddingEventArgs> NodeAdding;

        event EventHandler<SVNodeEventArgs> NodeAdded;

        event EventHandler<SVNodeEventArgs> NodeAddedAndFolderSet;
    }
}
