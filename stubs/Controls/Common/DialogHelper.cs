// Stand-in for the host IDE platform: keeps the size and position of dialogs between their openings.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.Controls.Common
{
    public static class DialogHelper
    {
        private static readonly Dictionary<Guid, Rectangle> states = new Dictionary<Guid, Rectangle>();

        public static void RestoreStateWithPosition(Form form, Guid stateGuid)
        {
            if (states.TryGetValue(stateGuid, out Rectangle bounds))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
            }
        }

        public static void StoreState(Form form, Guid stateGuid)
        {
            states[stateGuid] = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
        }
    }
}
