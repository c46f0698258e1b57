using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using _3S.ElreVia.BrowserCommands;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.OnlineHelp;
using static _3S.ElreVia.Core.SystemInstances;
using _3S.ElreVia.POUEditor;
using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMFunctionblockGuidance.FunctionBlockHelp
{
    /// <summary>
    /// Help command for the instruction or block under the cursor in a POU editor; it takes no
    /// batch arguments and needs an interactive frame.
    /// </summary>
    [TypeGuidAttribute("{A9670F41-1B16-4E18-80E1-97DC8D25BA27}")]
    public class FunctionBlockHelpDocumentCommand : IStandardCommand
    {
        private static readonly Guid CATEGORYHELP = new Guid("{ab91ad5b-a221-457b-b0a7-04dec62342cb}");
        private static readonly string[] BATCHCOMMAND = new string[] { };

        /// <summary>
        /// Cached on the first lookup and never refreshed, so HTML files added to the guidance
        /// folder later are not seen until a new command instance exists.
        /// </summary>
        private string[] FbGuidanceFiles { get; set; } = null;

        #region - Properties -
        /// <summary>
        /// Gets the text showing the tool-tip of the command.
        /// </summary>
        /// <value>
        /// The text showing the tool-tip of the command.
        /// </value>
        public string ToolTipText => Name;

        /// <summary>
        /// Determines whether the specified command is enabled. A command that is disabled does not support its function at the moment and cannot be executed. If a command is invisible, it should also be disabled therefore only this property has to be checked to decide if the command is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if the specified command is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled => IsVisible(true);

        /// <summary>
        /// Gets the category the command belongs to.
        /// </summary>
        /// <value>
        /// The category the command belongs to.
        /// </value>
        public Guid Category => CATEGORYHELP;

        /// <summary>
        /// Gets the icon shown on command buttons.
        /// </summary>
        /// <value>
        /// The icon shown on command buttons.
        /// </value>
        public Icon LargeIcon => SmallIcon;

        /// <summary>
        /// Gets the description  of the command.
        /// </summary>
        /// <value>
        /// The description of the command.
        /// </value>
        public string Description => GMCommon.Properties.Resources.FBHelpDocCommand_Description;

        /// <summary>
        /// Gets the name of the command which is shown to the user.
        /// </summary>
        /// <value>
        /// The name of the command which is shown to the user.
        /// </value>
        public string Name
        {
            // Re-reads the editor selection on every call, so the menu text follows the cursor; it
            // falls back to the description text when no expression object is found.
            get
            {
                IExpression6 ex;
                string expression;
                Guid id;
                IIdentifierInfo[] inf;

                GetSelection(out ex, out expression, out id, out inf);

                return (ex != null) ? string.Format(GMCommon.Properties.Resources.FBHelpDocCommand_Name, expression) : GMCommon.Properties.Resources.FBHelpDocCommand_Description;
            }
        }
        /// <summary>
        /// Gets the icon shown on command buttons.
        /// </summary>
        /// <value>
        /// The icon shown on command buttons.
        /// </value>
        public Icon SmallIcon => null;

        /// <summary>
        /// Gets the batch command.
        /// </summary>
        /// <value>
        /// The Batch Command.
        /// </value>
        public string[] BatchCommand => BATCHCOMMAND;

        /// <summary>
        /// Elementary type names used to recognise conversion operators of the form TYPE_TO_TYPE,
        /// such as INT_TO_REAL.
        /// </summary>
        private string[] TypeList
        {
            get
            {
                string[] fbTypeList =
                {
                    "BOOL",
                    "BYTE",
                    "WORD",
                    "DWORD",
                    "LWORD",
                    "SINT",
                    "USINT",
                    "INT",
                    "UINT",
                    "DINT",
                    "UDINT",
                    "LINT",
                    "ULINT",
                    "REAL",
                    "LREAL",
                    "TIME",
                    "LTIME",
                    "TOD",
                    "DATE",
                    "DT",
                    "STRING",
                    "WSTRING"
                };

                return fbTypeList;
            }
        }
        /// <summary>
        /// A new ResourceManager is built on each access; its keys map instruction names to help
        /// topic names.
        /// </summary>
        private ResourceManager ResourcesManager
        {
            get
            {
                return new ResourceManager("Lorvolin.GMProgrammer.GMFunctionblockGuidance.Properties.Resources",
                    Assembly.GetExecutingAssembly());
            }
        }

        #endregion

        #region - Public function -

        /// <summary>
        /// Determines whether the command or item associated with the command is visible. A command that is invisible is disabled too and cannot be executed.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the command is visible; otherwise, <c>false</c>.
        /// </returns>
        /// <param name="bContextMenu">if set to <c>true</c> the method is queriing for the context menu.</param>
        public bool IsVisible(bool bContextMenu)
        {
            // Outside the context menu the command is always shown; Enabled passes true, so
            // enabling always depends on the selection.
            if (!bContextMenu)
                return true;

            string expression;
            Guid selectedGuid;
            IExpression6 e;
            IIdentifierInfo[] identifierInfos;
            GetSelection(out e, out expression, out selectedGuid, out identifierInfos);

            var view = Engine.Frame.ActiveView;
            // Visible in the context menu only in a POU editor and when the selection resolves to
            // an object; an empty Guid means no selection.
            return (view is IPOUEditor) && (selectedGuid != Guid.Empty);
        }

        /// <summary>
        /// Create the batch arguments array.
        /// </summary>
        /// <returns>An empty array is created because the command has no arguments.</returns>
        public string[] CreateBatchArguments()
        {
            return new string[] { };
        }

        /// <summary>
        /// Opens the instruction help page for the selected expression.
        /// </summary>
        /// <param name="arguments">Editor arguments.</param>
        public void ExecuteBatch(string[] arguments)
        {
            if (arguments == null)
            {
                throw new ArgumentNullException(nameof(arguments));
            }
            if (arguments.Length != 0)
            {
                throw new BatchTooManyArgumentsException(BatchCommand, arguments.Length, 0);
            }
            // A missing frame means a non-interactive run, where a help window cannot open.
            if (null == Engine.Frame)
            {
                throw new BatchInteractiveException(BatchCommand);
            }

            string expression = string.Empty;
            IExpression6 ex;
            Guid id;
            IIdentifierInfo[] inf;
            GetSelection(out ex, out expression, out id, out inf);

            // Only inf[0] is checked, which GetSelection guarantees to exist whenever inf is not
            // null.
            if (inf != null && inf[0].Variable != null && inf[0].Type != null)
            {
                // When a variable is selected, its type name is used as the topic instead, so an
                // instance opens the help for its function block; the SMC_PI and ERROR names are
                // kept as typed.
                if (!expression.Equals(inf[0].Type.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    if (!(expression.Equals("SMC_PI") || expression.Equals("ERROR")))
                    {
                        expression = inf[0].Type.ToString();
                    }
                }
            }

            string language = "en";
            string filePath = string.Empty;

            // The help service's culture takes priority; the component manager's effective culture
            // is used only when the service reports none.
            IOnlineHelpService2 service = ComponentManager.Singleton.CreateInstance<IOnlineHelpService2>(GMProgrammerGuidDefine.GUIDONLINEHELPSERVICE);
            ComponentManager manager = ComponentManager.Singleton;
            System.Globalization.CultureInfo culInf = service.ActiveCulture;
            if (culInf == null)
            {
                culInf = manager.EffectiveCulture;
            }

            language = CultureUtil.GetLanguageName(culInf);

            // Instruction help file in the OnlineHelp/language folder
            string filePath1 = GetHelpPath(language);

            // Check the chm file.
            if (File.Exists(filePath1))
            {
                // Open the list of instructions page if no instructions name, otherwise open the instruction guide page.
                if (string.IsNullOrEmpty(expression))
                {
                    // With nothing selected, the list of instructions page is opened.
                    Help.ShowHelp(null, filePath1, HelpNavigator.Topic, string.Format("{0}.html", ResourcesManager.GetString("LIST OF INSTRUCTIONS")));
                }
                else
                {
                    // Folder which stored instructions guidances in "Online Help/FBGuidance" for Online help usage.
                    string filePath2 = ComponentManager.Singleton.RootFolder + "\\" + string.Format(@"Online Help\{0}\FBGuidance\", language);

                    if (FbGuidanceFiles == null)
                    {
                        // This throws if the FBGuidance folder for the language does not exist,
                        // even though the chm file itself was found.
                        FbGuidanceFiles = Directory.GetFiles(filePath2, "*.html");
                    }

                    // If Function block guidance(e.g. F_MOVE.html) existed, open it which has the high fidelity.
                    if (FbGuidanceFiles.Contains(filePath2 + expression + ".html", StringComparer.OrdinalIgnoreCase))
                    {
                        Help.ShowHelp(null, filePath1, HelpNavigator.Topic, string.Format("{0}.html", expression));
                    }
                    else
                    {
                        // check if the selected part is type Operator: e.g. int_to_real
                        string[] splitExpression = expression.Split(new char[]{'_'});
                        // For example, "int_to_real" splits into {"int","to","real"}; the middle
                        // part is not checked, so any TYPE_x_TYPE name opens the shared conversion
                        // page.
                        if (splitExpression.Length == 3 && TypeList.Contains(splitExpression[0], StringComparer.OrdinalIgnoreCase) && TypeList.Contains(splitExpression[2], StringComparer.OrdinalIgnoreCase))
                        {
                            Help.ShowHelp(null, filePath1, HelpNavigator.Topic, string.Format("{0}.html", ResourcesManager.GetString("XX_TO_XX")));
                        }
                        else
                        {
                            // Resource keys are looked up in upper case; a name with no resource
                            // entry falls back to the list of instructions page.
                            if (!string.IsNullOrEmpty(ResourcesManager.GetString(expression.ToUpper())))
                            {
                                Help.ShowHelp(null, filePath1, HelpNavigator.Topic, string.Format("{0}.html", ResourcesManager.GetString(expression.ToUpper())));
                            }
                            else
                            {
                                Help.ShowHelp(null, filePath1, HelpNavigator.Topic, string.Format("{0}.html", ResourcesManager.GetString("LIST OF INSTRUCTIONS")));
                            }
                        }
                    }
                }
            }
            else
            {
                Engine.MessageService.Error(GMCommon.Properties.Resources.FBHelpDocCommand_Error);
            }
        }

        /// <summary>
        /// This method is called after the command has been added to the user interface.
        /// </summary>
        public void AddedToUI()
        { }

        /// <summary>
        /// This method is called after the command has been removed from the user interface.
        /// </summary>
        public void RemovedFromUI()
        { }

        #endregion - Public function -

        #region - Internal function -

        /// <summary>
        /// Tries the IExpression lookup first and falls back to the older helper interface when
        /// that finds no expression. identifierInfo stays null unless at least one entry is found,
        /// and stringExpression is never null on return.
        /// </summary>
        internal static void GetSelection(out IExpression6 expFound, out string stringExpression, out Guid objectGuid, out IIdentifierInfo[] identifierInfo)
        {
            objectGuid = Guid.Empty;
            identifierInfo = null;
            IPreCompileContext precomp;
            IBrowserCommandHelper3 helper = ComponentManager.Singleton.CreateInstance<IBrowserCommandHelper3>(new Guid("{301CBE34-6A17-4DE8-B9A3-3E03E8C4CB9C}"));

            helper.GetCurrentSelection(WhatToFind.IExpression, out expFound, out stringExpression, out objectGuid, out precomp);
            if (expFound == null)
            {
                ((IBrowserCommandHelper)helper).GetCurrentSelection(WhatToFind.IExpression, out stringExpression, out objectGuid, out precomp);
                if (stringExpression == null)
                    stringExpression = string.Empty;
                if (precomp == null)
                {
                    // With no precompile context the text is cleared, so callers handle it like an
                    // empty selection.
                    stringExpression = string.Empty;
                    return;
                }

                IIdentifierInfo[] info = precomp.GetIdentifierInfo(objectGuid, stringExpression);
                if ((info == null) || (info.Length < 1))
                {
                    return;
                }

                identifierInfo = info;
            }
            else
            {
                if (precomp == null)
                {
                    return;
                }

                IIdentifierInfo[] info = precomp.GetIdentifierInfo(objectGuid, stringExpression);
                if ((info == null) || (info.Length < 1))
                {
                    return;
                }

                identifierInfo = info;
            }
        }

        private string GetHelpPath(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                language = "en";
            }

            // This uses forward slashes, while the guidance folder path uses backslashes; Windows
            // accepts both.
            return ComponentManager.Singleton.RootFolder + $@"/Online Help/{language}/GMProgrammer_instruction.chm";
        }
        #endregion
    }
}
