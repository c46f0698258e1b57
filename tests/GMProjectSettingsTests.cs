using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Options;
using _3S.ElreVia.Host;
using _3S.ElreVia.ProjectInfoObject;
using _3S.ElreVia.WorkspaceObject;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMProjectSettings;
using Lorvolin.GMProgrammer.GMProjectSettings.SoftMotionOptionEditor;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMProjectSettingsTests
    {
        /// <summary>
        /// Single throws unless exactly one control of that name exists anywhere below.
        /// </summary>
        private static T Find<T>(Control control, string name) where T : Control => (T)control.Controls.Find(name, true).Single();

        /// <summary>Selects the page of Tools > Options, which creates its control.</summary>
        private static Control OpenPage(Form dialog, string pageName)
        {
            TabControl pages = dialog.Controls.OfType<TabControl>().Single();
            pages.SelectedTab = pages.TabPages.Cast<TabPage>().Single(p => p.Text == pageName);
            // The page's control is the tab's first child.
            return pages.SelectedTab.Controls[0];
        }

        private static void ClickOk(Form dialog) => dialog.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();

        private static IProject NewProject() => SystemInstances.Engine.Projects.CreateProject("Machine.project", true);

        [Fact]
        public void SecurityPageEncryptsTheProjectWithTheConfirmedPassword()
        {
            using (MainWindowTests.StartHost())
            using (Form dialog = HostOptionsCommand.CreateDialog())
            {
                IProject project = NewProject();
                dialog.Show();
                Control page = OpenPage(dialog, Resources.SecurityOptionEditorName);
                Find<CheckBox>(page, "passwordCheckBox1").Checked = true;
                Find<TextBox>(page, "newPasswordTextBox").Text = "secret";
                Find<TextBox>(page, "confirmNewPasswordTextBox").Text = "secret";
                // Password and confirmation match, so OK goes through, the project is encrypted
                // and it is marked dirty.
                ClickOk(dialog);

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("secret", ((IObjectManager2)SystemInstances.ObjectMgr).GetEncryptionPassword(project.Handle));
                Assert.True(((HostProject)project).Dirty);
            }
        }

        [Fact]
        public void OptionsWithoutAProjectShowTheSecurityPageDisabledAndCapsLockIsRead()
        {
            using (MainWindowTests.StartHost())
            using (Form dialog = HostOptionsCommand.CreateDialog())
            {
                dialog.Show();
                Control page = OpenPage(dialog, Resources.SecurityOptionEditorName);
                // With no project open the page is disabled, yet OK still closes the dialog with
                // OK.
                Assert.False(page.Enabled);
                ClickOk(dialog);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.False(PasswordEncryptionControl.CapsLockStatus);
            }
        }

        [Fact]
        public void PasswordChangeNeedsTheCurrentPasswordAndAConfirmedNewOneAndUntickingDecrypts()
        {
            using (MainWindowTests.StartHost())
            using (var form = new Form())
            {
                IProject project = NewProject();
                var objectManager = (IObjectManager2)SystemInstances.ObjectMgr;
                // Encryption is set before the control is created, so the box starts ticked.
                objectManager.EnableEncryption(project.Handle, "secret");
                // Created directly, outside the options dialog, so Save can be called and its
                // result read.
                var editor = ComponentManager.Singleton.CreateInstances<IOptionEditor>().OfType<SecurityOptionEditor>().Single();
                Control control = editor.CreateControl();
                form.Controls.Add(control);
                form.Show();
                Assert.True(Find<CheckBox>(control, "passwordCheckBox1").Checked);

                // Save must fail and point at failedName. The editor's message is returned for
                // comparing.
                string Refused(string current, string newPassword, string confirmation, string failedName)
                {
                    Find<TextBox>(control, "currentPasswordTextBox").Text = current;
                    Find<TextBox>(control, "newPasswordTextBox").Text = newPassword;
                    Find<TextBox>(control, "confirmNewPasswordTextBox").Text = confirmation;
                    string message = null;
                    Control failed = null;
                    Assert.False(editor.Save(control, ref message, ref failed));
                    Assert.Equal(failedName, failed.Name);
                    return message;
                }
                // Each case breaks one rule: a wrong current password, an empty new one, or a
                // confirmation that differs.
                Assert.Equal(Resources.CurrentPasswordNotCorrect, Refused("wrong", "new", "new", "currentPasswordTextBox"));
                Assert.Equal(Resources.EmptyPasswordNotAllowed, Refused("secret", "", "", "newPasswordTextBox"));
                Assert.Equal(Resources.PasswordConfirmationMismatch, Refused("secret", "new", "neu", "confirmNewPasswordTextBox"));
                // A refused save leaves the stored password as it was.
                Assert.Equal("secret", objectManager.GetEncryptionPassword(project.Handle));

                // Unticking removes the encryption, and the empty password fields do not stop this
                // save.
                Find<CheckBox>(control, "passwordCheckBox1").Checked = false;
                string stMessage = null;
                Control failedControl = null;
                Assert.True(editor.Save(control, ref stMessage, ref failedControl));
                Assert.Null(objectManager.GetEncryptionPassword(project.Handle));
            }
        }

        [Fact]
        public void SourceDownloadPageStoresTheChosenTiming()
        {
            using (MainWindowTests.StartHost())
            using (Form dialog = HostOptionsCommand.CreateDialog())
            {
                NewProject();
                dialog.Show();
                Control page = OpenPage(dialog, Resources.SourceDownloadOptionName);
                // Default choice for a new project.
                Assert.True(Find<RadioButton>(page, "_implicitlyAtCreatingBootprojectRB").Checked);
                Find<RadioButton>(page, "_onlyOnDemandRB").Checked = true;
                ClickOk(dialog);

                // Same options key as in the next test.
                IOptionKey key = SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).OpenSubKey("{FE9F63D4-9E34-43ce-9322-D46747A00F33}");
                // The chosen timing is written to both keys, 4 in each.
                Assert.Equal(4, key["SourceDownloadTiming2"]);
                Assert.Equal(4, key["SourceDownloadTiming"]);
            }
        }

        [Fact]
        public void SourceDownloadTimingFallsBackToTheLegacyValueAndKeepsItWithinItsRange()
        {
            using (MainWindowTests.StartHost())
            {
                IOptionKey key = SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey("{FE9F63D4-9E34-43ce-9322-D46747A00F33}");
                // Only the legacy value is set, so SourceDownloadTiming2 falls back to it.
                key["SourceDownloadTiming"] = 4;
                Assert.Equal(4, ProjectOptionsHelper.SourceDownloadTiming2);

                // 5 is written as is to the new key but as 2 to the legacy one.
                ProjectOptionsHelper.SourceDownloadTiming2 = 5;
                Assert.Equal(5, key["SourceDownloadTiming2"]);
                Assert.Equal(2, key["SourceDownloadTiming"]);
            }
        }

        [Fact]
        public void SoftMotionPageClearsTheVersionSavesTheProjectOptionsAndCleansAll()
        {
            using (MainWindowTests.StartHost())
            using (Form dialog = HostOptionsCommand.CreateDialog())
            {
                IProject project = NewProject();
                // A stored version that no installed profile has.
                SystemInstances.OptionStorage.GetRootKey(OptionRoot.User).CreateSubKey("{ADFBE88D-1C5C-459C-A64E-48BAB890FAA0}")["SoftMotionVersion"] = "3.5.1.0";
                SoftMotionVersionChangeEventArgs changed = null;
                EventHandler<SoftMotionVersionChangeEventArgs> onChanged = (s, e) => changed = e;
                // Records the last command executed, to see the clean-all run after OK.
                Guid executed = Guid.Empty;
                ((ICommandManager3)SystemInstances.Engine.CommandManager).CommandExecuted += (s, e) => executed = e.CommandGuid;
                // Removed in finally, so a failed assert does not leave the handler attached after
                // the test.
                SoftMotionVersion.VersionChanged += onChanged;
                try
                {
                    dialog.Show();
                    var versions = Find<ComboBox>(OpenPage(dialog, Resources.SoftMotionSettingsName), "versionComboBox");
                    // The installed SoftMotion profile is offered; the stored version no profile has is kept as not available.
                    Assert.Equal(new[] { Resources.VersionNotSet, "4.18.0.0", "3.5.1.0 (" + Resources.InfoVersionNotAvailable + ")" }, versions.Items.Cast<object>().Select(i => i.ToString()));
                    // The stored version stays selected, though it is marked as not available.
                    Assert.Equal(2, versions.SelectedIndex);
                    // Index 0 is "not set", so OK clears the stored version.
                    versions.SelectedIndex = 0;
                    ClickOk(dialog);
                }
                finally
                {
                    SoftMotionVersion.VersionChanged -= onChanged;
                }

                Assert.Null(SoftMotionVersion.GetVersion());
                // The event carries the old version and a null new one.
                Assert.Equal(new Version(3, 5, 1, 0), changed.Old);
                Assert.Null(changed.New);
                // After OK the workspace object holds the project's option data.
                Assert.NotNull(((IWorkspaceObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, GMProgrammerGuidDefine.GUIDWORKSPACEOBJECT).Object).OptionData);
                Assert.Equal(APEnvironment.CleanAllCommandTypeGuid, executed);
            }
        }

        [Fact]
        public void ProjectInformationCommandOfTheGMMenuOpensAndSavesTheInformationThatComesWithTheProject()
        {
            using (var frame = MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                // Registered before the click, since the editor opens on it and the handler fills
                // in and accepts it.
                MainWindowTests.WhenShown<ProjectInfoEditor>(editor =>
                {
                    editor.SetText(WellknownProperties.TITLE, "Press line");
                    editor.AcceptButton.PerformClick();
                });

                frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == Resources.GMCategoryText)
                    .DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Resources.ProjectInfoEditorFactoryName).PerformClick();

                // A new project already holds exactly one project information object; Single fails
                // otherwise.
                IProjectInfoObject info = SystemInstances.ObjectMgr.GetAllObjects(project.Handle)
                    .Select(g => SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, g).Object).OfType<IProjectInfoObject>().Single();
                Assert.Equal("Press line", info.GetValue(WellknownProperties.TITLE));
            }
        }

        [Fact]
        public void ProjectInfoEditorLoadsAndWritesTheInformationAndRefusesABadVersion()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = NewProject();
                var info = new HostProjectInfoObject();
                info.SetValue(WellknownProperties.TITLE, "Press line");
                info.SetValue(WellknownProperties.VERSION, new Version(1, 2));
                // Added by hand so its guid is known for opening the editor on it.
                Guid infoGuid = SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, Guid.NewGuid(), info, "Project Information", -1);

                var editor = Assert.IsType<ProjectInfoEditor>(CustomizedProjectInfoCommand.CreateEditor(SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, infoGuid)));
                editor.Editor.SetObject(project.Handle, infoGuid);
                Assert.Equal("Press line", editor.GetText(WellknownProperties.TITLE));
                // A Version is shown as its text, and a property never set shows as empty.
                Assert.Equal("1.2", editor.GetText(WellknownProperties.VERSION));
                Assert.Equal(string.Empty, editor.GetText(WellknownProperties.AUTHOR));

                editor.SetText(WellknownProperties.AUTHOR, "Line team");
                // "2.0.1" is stored as Version 2.0.1, not as text.
                editor.SetText(WellknownProperties.VERSION, "2.0.1");
                Assert.True(editor.Save());
                IProjectInfoObject saved = (IProjectInfoObject)SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, infoGuid).Object;
                Assert.Equal("Line team", saved.GetValue(WellknownProperties.AUTHOR));
                Assert.Equal(new Version(2, 0, 1), saved.GetValue(WellknownProperties.VERSION));

                editor.SetText(WellknownProperties.TITLE, "Other");
                // A version that does not parse makes the whole save fail, so the title change is
                // not written either.
                editor.SetText(WellknownProperties.VERSION, "two");
                Assert.False(editor.Save());
                Assert.Equal("Press line", saved.GetValue(WellknownProperties.TITLE));
                editor.Dispose();
            }
        }

        [Fact]
        public void SelectorLeavesTheProjectInformationItsOwnEditorWhenNoOtherRemains()
        {
            var factories = new List<Guid>();
            new ProjectInfoEditorViewFactorySelector().EditEditorViewFactoryList(factories, typeof(HostProjectInfoObject), null);
            // For the project information type, an empty list gets the project info editor's
            // factory.
            Assert.Equal(new[] { TypeGuidAttribute.FromType(typeof(ProjectInfoEditorFactory)).Guid }, factories);

            // The list already holding that entry is passed for another type and must come back
            // with one entry.
            new ProjectInfoEditorViewFactorySelector().EditEditorViewFactoryList(factories, typeof(HostWorkspaceObject), null);
            Assert.Single(factories);
        }
    }
}
