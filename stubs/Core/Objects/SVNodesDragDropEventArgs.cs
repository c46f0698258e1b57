// Stand-in for the host IDE platform: asks whether nodes are dropped into a structured view.
using System;
using System.Windows.Forms;

namespace _3S.ElreVia.Core.Objects
{
    public class SVNodesDragDropEventArgs : EventArgs
    {
        public SVNodesDragDropEventArgs(Guid destinationGuid, IDataObject dataObject, DragDropEffects effects)
        {
            DestinationGuid = destinationGuid;
            DataObject = dataObject;
            Effects = effects;
        }

        public Guid DestinationGuid { get; }

        public IDataObject DataObject { get; }

        public DragDropEffects Effects { get; set; }
    }
}
