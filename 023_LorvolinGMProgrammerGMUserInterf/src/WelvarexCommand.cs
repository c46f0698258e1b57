/*
 * Defines a standard command that, when executed, launches GM.exe from the common folder with a
 * fixed profile argument. The remaining members give the host's command framework the command's
 * category, texts, icons and visibility.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Commands;
using GMDefine = Lorvolin.GMProgrammer.GMCommon.GMProgrammerDefine;
using GMResource = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;
using System.Diagnostics;
using GMGuidDefine = Lorvolin.GMProgrammer.GMCommon.GMProgrammerGuidDefine;

namespace Lorvolin.GMProgrammer.GMUserInterface
{
    [TypeGuid("{32E758FF-A5EE-4B48-A4DC-598F3FD04314}")]
    public class WelvarexCommand : IStandardCommand
    {
        public System.Guid Category
        {
            get { return GMGuidDefine.GMCATEGORY; }
        }

        public string Name
        {
            get { return GMResource.LBL_STD_COMMAND_WELVAREX; }
        }

        public string Description
        {
            get { return GMResource.WELVAREX_COMMAND_DESCRIPTION; }
        }

        public string ToolTipText
        {
            get { return Name; }
        }

        public System.Drawing.Icon SmallIcon
        {
            // A new 16 by 16 icon is created from the resource on every read, and LargeIcon
            // returns the same size.
            get { return new System.Drawing.Icon(GMResource.Ico_Welvarex, new System.Drawing.Size(16, 16)); }
        }

        public System.Drawing.Icon LargeIcon
        {
            get { return SmallIcon; }
        }

        public bool Enabled
        {
            get { return true; }
        }

        public string[] BatchCommand
        {
            get { return GMDefine.COMMANDWELVAREX; }
        }

        public void AddedToUI()
        {
        }

        public string[] CreateBatchArguments()
        {
            // No arguments are produced, and ExecuteBatch ignores whatever it receives.
            return new string[0];
        }

        public void ExecuteBatch(string[] arguments)
        {
            var commonFolder = ComponentManager.Singleton.CommonFolder;
            // The profile name is wrapped in quotes so its spaces stay a single argument.
            Process.Start(commonFolder + "/GM.exe", string.Format(" --profile=\"{0}\"", "WELVAREX Lite for GM V2.1.1.0"));
        }

        public bool IsVisible(bool bContextMenu)
        {
            // The command is hidden from context menus and visible wherever else it is queried.
            return !bContextMenu;
        }

        public void RemovedFromUI()
        {
        }
    }
}
