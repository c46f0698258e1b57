using System;
using Lorvolin.GMProgrammer.GMCommon;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    public partial class GMExtendObjectManager
    {
        private void OnUIReady()
        {
            if (SystemInstances.Engine.Frame is IFrame4 frame)
            {
                frame.ViewOpening += Frame_ViewOpening;
            }
        }

        private void CustomTagToolBox(object sender, EventArgs e)
        {
            timer.Enabled = false;
            timer.Tick -= CustomTagToolBox;
        }

        private void StructuredView_NodeAdded(object sender, SVNodeEventArgs e)
        {
            // A node added inside a folder is shown at once: its folder is expanded in the
            // Devices navigator, as after a task is moved into its folder.
            if (SystemInstances.Engine.Frame != null && e.Node?.Parent != null && e.Node.Parent.IsFolder)
            {
                GMCommonUtil.ExpandFolder(e.Node.Parent.ObjectGuid);
            }
        }
    }
}
