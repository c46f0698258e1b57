using System;
using System.Drawing;
using System.Resources;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMStartPage
{
	/// <summary>
	/// Factory class for the StartPageView
	/// </summary>
    [TypeGuid("{86B061D8-A4F4-4e58-9177-16ED9001C9AB}")]
    public class StartPageViewFactory : IViewFactory  
    {
        #region IViewFactory Members

		/// <summary>
		/// The GUID of the Factory
		/// </summary>
        public static Guid Guid 
        { 
            get 
            {
                // The Guid is read from the TypeGuid attribute on this class, so the attribute
                // must stay. Removing it makes index 0 throw IndexOutOfRangeException.
                return ((TypeGuidAttribute)typeof(StartPageViewFactory).GetCustomAttributes(typeof(TypeGuidAttribute), false)[0]).Guid;
            } 
        }

		/// <summary>
		/// The name of the view
		/// </summary>
        public string Name
        {
            get
            {
				return Resources.StartPageViewName;
            }
        }

		/// <summary>
		/// The description of the view
		/// </summary>
        public string Description
        {
            get 
            {                  
				return Resources.StartPageViewDes;
            }
        }

		/// <summary>
		/// Icon for this view
		/// </summary>
        public Icon SmallIcon
        {
            get 
            {
				return Resources.StartPageSmall;
            }
        }

		/// <summary>
		/// Icon for this view
		/// </summary>
        public Icon LargeIcon
        {
            get
            {
				// Both icon sizes come from the same small icon resource.
				return SmallIcon; //also small icon is  displayed
            }
        }

		/// <summary>
		/// Opens the view
		/// </summary>
        public static void ShowViewFactory()
        {
            // The view is opened by the factory Guid, so the framework resolves it to this factory
            // and calls Create. The null is passed straight through to OpenView.
            SystemInstances.Engine.Frame.OpenView(StartPageViewFactory.Guid, null);
        }

		/// <summary>
		/// Creates a new view
		/// </summary>
		/// <returns></returns>
        public IView Create()
        {
            // Every call builds a new StartPageView, and no instance is cached here.
            return new StartPageView();
        }

        #endregion
    }

    public class StartPageViewHelper
    {
        public static readonly string CMDLINEOPTIONPROJECT = "project";

        #region public enum AtStartupType
        public enum AtStartup
        {
            LoadLastLoadedProject,
            ShowOpenProjectDialogBox,
            ShowNewProjectDialogBox,
            ShowEmptyEnvironment,
        }
        /// <summary>
        /// AtStartup2 repeats AtStartup in the same order and adds ShowStartPage and None at the end. Keep
        /// the first four members aligned if the two enums are converted by numeric value.
        /// </summary>
        public enum AtStartup2
        {
            LoadLastLoadedProject,
            ShowOpenProjectDialogBox,
            ShowNewProjectDialogBox,
            ShowEmptyEnvironment,
            ShowStartPage,
            None,
        }
        #endregion

        /// <summary>
        /// コマンドラインオプションに-projectを指定した場合はShowEmptyEnvironmentを返す
        /// 　-project:filepath指定を無効にするため
        /// 上記以外はOptionsHelper.AtStartupを返す
        /// </summary>
        public static AtStartup2 GetEffectiveAtStartup()
        {
            // The direct cast throws InvalidCastException if the engine does not implement
            // IEngine9. GetOption returning non-null means the option is present, whatever its
            // value.
            IEngine9 iEngine9 = (IEngine9)SystemInstances.Engine;
            if (iEngine9.CommandLineManager.GetOption(CMDLINEOPTIONPROJECT) != null)
            {//コマンドラインオプションに"project"がある
                // A project given on the command line always suppresses the start page. The
                // startup option is not consulted at all, so ShowStartPage in the options is
                // ignored in that case.
                return StartPageViewHelper.AtStartup2.ShowEmptyEnvironment;
            }
            else
            {
                return OptionsHelper.AtStartup;
            }
        }
    }

	/// <summary>
	/// Customized command class for the StartPageViewCommand
	/// </summary>
    [TypeGuid("{71C806A7-BFAC-4E93-943B-831B6351976F}")]
    public class StartPageViewCommand : ICustomizedStandardCommand, ICustomizedCommand
    {
        #region ICustomizedStandardCommand members

        /// <summary>
        /// The guid of the original command
        /// </summary>
        public Guid OriginalCommandGuid
        {
            get
            {
                // This command customizes the standard command with this Guid. Every member below
                // except ExecuteBatch and AddedToUI forwards to that original command.
                return GMProgrammerGuidDefine.GUIDVIEWSTARTPAGECOMMAND; 
            }
        }

        /// <summary>
        /// The small icon of the customized command
        /// </summary>
        public Icon SmallIcon
        {
            get 
            {
                return Resources.StartPageSmall;
            }
        }

        /// <summary>
        /// The large icon of the customized command
        /// </summary>
        public Icon LargeIcon
        {
            get
            {
                // Both icon sizes come from the same small icon resource.
                return SmallIcon; //also small icon is redisplayed
            }
        }

        #endregion

        #region public methods    

        #region ICustomizedCommand members

        /// <summary>
        /// A custom arguments method for the batch optionparam in the engine commandline
        /// </summary>
        /// <param name="bInvokedByContextMenu">True if the command invoked by the context menu</param>
        /// <returns>The command arguments as string array</returns>
        public string[] CreateBatchArguments(bool bInvokedByContextMenu, IStandardCommand originalCommand)
        {
            // IStandardCommand2 takes the context-menu flag into account. A plain IStandardCommand
            // builds its arguments without it.
            if (originalCommand is IStandardCommand2)
            {
                return ((IStandardCommand2)originalCommand).CreateBatchArguments(bInvokedByContextMenu);
            }
            else //IStandardCommand
            {
                return originalCommand.CreateBatchArguments();
            }
        }

        /// <summary>
        /// Is called by the framework, when the command is added to a UI component (menu, toolbar, contextmenu)
        /// </summary>
        public void AddedToUI(ICommand originalCommand)
        {
			// The startup check is hooked to UIReady rather than run here, because the frame may
			// not exist yet. Every call adds another handler, so being added to several UI
			// components can open the view more than once when UIReady fires. No handler is
			// removed in RemovedFromUI.
			SystemInstances.Engine.UIReady += new EngineStateHandler(OnEngineUIReady);
        }

        /// <summary>
        /// Is called by the framework, when the command is removed from a UI component (menu, toolbar, contextmenu)
        /// </summary>
        public void RemovedFromUI(ICommand originalCommand)
        {
            originalCommand.RemovedFromUI();
        }

        /// <summary>
        /// Execution of a batch command
        /// </summary>
        /// <param name="arguments">The specific commandline arguments for the command</param>
        public void ExecuteBatch(string[] arguments, ICommand originalCommand)
        {
			// The arguments are ignored, so a batch call always just opens the start page view.
			StartPageViewFactory.ShowViewFactory();
        }

        public string[] GetBatchCommand(ICommand originalCommand)
        {
            return originalCommand.BatchCommand;
        }

        #endregion

        #region ICommand members

        public Guid GetCategory(ICommand originalCommand)
        {
            return originalCommand.Category;
        }

        public string GetDescription(ICommand originalCommand)
        {
            return originalCommand.Description;
        }

        public bool GetEnabled(ICommand originalCommand)
        {
            return originalCommand.Enabled;
        }

        public Icon GetLargeIcon(ICommand originalCommand)
        {
            return originalCommand.LargeIcon;
        }

        public string GetName(ICommand originalCommand)
        {
            return originalCommand.Name;
        }

        public Icon GetSmallIcon(ICommand originalCommand)
        {
            return originalCommand.SmallIcon;
        }

        public string GetToolTipText(ICommand originalCommand)
        {
            return originalCommand.ToolTipText;
        }

        public bool IsVisible(bool bContextMenu, ICommand originalCommand)
        {
            return originalCommand.IsVisible(bContextMenu);
        }

        #endregion

        #endregion

        #region CoDeSys UIReadyイベントに対するメソッド

        /// <summary>
        /// COdeSysの[環境=>オプション]の[全般]タブで、[起動時の環境]でStartPage表示が選択されていた場合に、StartPageを開く
        /// </summary>
        private void OnEngineUIReady()
        {
            // UIReady can fire without a main window, for example in a batch run. OpenView needs a
            // Frame, so this check must come before the startup option is evaluated.
            if (SystemInstances.Engine.Frame == null )
            {//ウィンドウがないとき（コマンドラインオプションで静かに終了させるときとか）は何もしない
                return;
            }

            //Optionsダイアログの[起動時の環境]で[StartPage表示]が選択されていたら、StartPage表示する。
            if (StartPageViewHelper.GetEffectiveAtStartup() == StartPageViewHelper.AtStartup2.ShowStartPage)
            {
                StartPageViewFactory.ShowViewFactory();
            }
        }

        #endregion

    }
}
