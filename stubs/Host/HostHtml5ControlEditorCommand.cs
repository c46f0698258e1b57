// Stand-in for the host IDE platform: Tools > HTML5 Control Editor: opens the stand-alone HTML5 control editor tool's window.
using System;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.VisualToolsUtilities;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{95F3BF5F-DF96-429D-8007-060469BA89A1}")]
    public class HostHtml5ControlEditorCommand : IStandardCommand
    {
        public Guid Category => TypeGuidAttribute.FromType(typeof(HostToolsCategory)).Guid;

        public string Name => "HTML5 Control Editor";

        public string Description => "Opens the editor of HTML5 control definitions.";

        public string ToolTipText => Name;

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public bool Enabled => true;

        public string[] BatchCommand => new[] { "tools", "html5controleditor" };

        public void AddedToUI()
        {
        }

        public void RemovedFromUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            new MainFormBase { Text = Name }.Show(SystemInstances.FrameForm);
        }

        public bool IsVisible(bool bContextMenu)
        {
            return !bContextMenu;
        }
    }
}
