/*
 * Creates a library project from a template file picked in a dialog. Execute checks the name and
 * location and asks LibraryWizardForm for a template path. CreateProjectTemplate then copies that
 * template to the location under the given name with a ".library" extension and opens the copy as
 * the primary, language-model-providing project. After a successful open the undo history is
 * cleared. A cancelled dialog, a declined overwrite or any exception all end in a null result.
 */
using System;

using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.Utilities;

using System.IO;
using System.Windows.Forms;
using Resources = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;


namespace Lorvolin.GMProgrammer.GMObjectManagement
{
    [TypeGuid("{B060734E-0027-4867-9621-C6FA5E78E1C9}")]
    public class LibraryWizard : IProjectWizard
    {
        public IProject Execute(string stProjectName, string stProjectLocation)
        {
            try
            {
                // Null or empty inputs return null at once, before any dialog is shown.
                if (string.IsNullOrEmpty(stProjectName) || string.IsNullOrEmpty(stProjectLocation))
                    return null;

                LibraryWizardForm form = FormReady();
                if (form == null)
                    return null;

                IProject project = CreateProjectTemplate(stProjectName, stProjectLocation, form.TemplateAbsolutePath);
                if (project == null)
                    return null;
                
                SystemInstances.ObjectMgr.GetUndoManager(project.Handle).Clear();
                return project;

            }
            catch (Exception e)
            {
                // Any exception ends here: a non-empty message is shown as a warning, and the
                // caller gets null just as it would for a cancel.
                if(e.Message != string.Empty)
                    SystemInstances.Engine.MessageService.Warning(e.Message);
                return null;
            }
        }

        /// <summary>
        /// ウィザード画面を表示して、Library 情報を取得
        /// </summary>
        /// <returns>Library 情報</returns>
        private LibraryWizardForm FormReady()
        {
            LibraryWizardForm frm = new LibraryWizardForm();
            // Any result other than OK counts as a cancel, and an OK without a template path is
            // treated the same way.
            if (frm.ShowDialog(SystemInstances.FrameForm) != DialogResult.OK)
                return null;

            if (string.IsNullOrEmpty(frm.TemplateAbsolutePath))
                return null;

            return frm;
        }

        /// <summary>
        /// プロジェクトをテンプレート化
        /// </summary>
        /// <param name="stProjectLocation">プロジェクトフォルダ</param>
        /// <param name="stProjectName">プロジェクト名</param>
        /// <param name="stTemplatePath">テンプレートリソース</param>
        private IProject CreateProjectTemplate(string stProjectName, string stProjectLocation, string stTemplatePath)
        {
            if (string.IsNullOrEmpty(stProjectName) ||
                string.IsNullOrEmpty(stProjectLocation) ||
                string.IsNullOrEmpty(stTemplatePath))
                return null;

            string fileName = Path.Combine(stProjectLocation, stProjectName);
            // ChangeExtension replaces an existing extension, so location "C:\Work" with name
            // "Lib.v2" gives "C:\Work\Lib.library", not "Lib.v2.library".
            fileName = Path.ChangeExtension(fileName, ".library");

            // If the target file exists, the user must answer Yes to a prompt whose default is No;
            // any other answer aborts with null.
            if (AuthFile.Exists(fileName) &&
                SystemInstances.Engine.MessageService.Prompt(
                Resources.MSG_PROMPT_PROJECT_EXIST,
                PromptChoice.YesNo,
                PromptResult.No) != PromptResult.Yes)
            {
                return null;
            }

            string stCurrentDir = Environment.CurrentDirectory;

            try
            {
                // This changes the process-wide current directory for the copy and open. The
                // finally block restores it even if either step throws.
                Environment.CurrentDirectory = Path.GetDirectoryName(stProjectLocation);
                AuthFile.Copy(stTemplatePath, fileName, true);
                // Clears only the read-only bit and keeps the template's other attributes, so the
                // copied file is writable.
                AuthFile.SetAttributes(fileName, AuthFile.GetAttributes(fileName) & ~FileAttributes.ReadOnly);
                return ((IProjects4)SystemInstances.Engine.Projects).OpenProject(
                    fileName,
                    true,
                    ProjectAttributes.Primary,
                    ProjectAttributes.ProvidesLanguageModel);
            }
            finally
            {
                Environment.CurrentDirectory = stCurrentDir;
            }
        }
    }
}
