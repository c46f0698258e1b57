using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using Lorvolin.GMProgrammer.GM.Main;
using Lorvolin.GMProgrammer.GMCommon;
using Lorvolin.GMProgrammer.GMCommon.Properties;
using Lorvolin.GMProgrammer.GMVersionHelp.AP;
using Xunit;

namespace GMProgrammer.Tests
{
    public class GMVersionHelpTests
    {
        [Fact]
        public void VersionInformationIsInTheHelpMenuAndIsTheCommandTheStartPageRuns()
        {
            using (GMMainForm frame = MainWindowTests.StartHost())
            {
                // Matched by the literal text "Help", not by a resource.
                var help = frame.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(m => m.Text == "Help");

                Assert.Contains(help.DropDownItems.Cast<ToolStripItem>(), i => i.Text == Resources.VersionInfo_CMD);
                Assert.IsType<VersionInfoCommand>(SystemInstances.Engine.CommandManager.GetCommand(GMProgrammerGuidDefine.GUIDVERSIONINFOCOMMAND));
            }
        }

        [Fact]
        public void DialogShowsTheProgramVersionAndTheEmbeddedAndSuppliedLicenceTexts()
        {
            using (MainWindowTests.StartHost())
            using (var dialog = new VersionInfoDialog())
            {
                Assert.Equal(Resources.COMMON_PRODUCT_NAME, dialog.productLabel.Text);
                // Falls back to the command's assembly when there is no entry assembly, as can
                // happen under a test runner.
                Assert.Equal("Version " + (Assembly.GetEntryAssembly() ?? typeof(VersionInfoCommand).Assembly).GetName().Version, dialog.versionLabel.Text);
                Assert.Contains("MIT License", dialog.licenseText.Text);

                // Selects the supplied entry by title, so the text box must switch from the
                // embedded licence to this one.
                dialog.licenseList.SelectedIndex = dialog.licenseList.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(TestLicenseSupplier.Title);

                Assert.Equal(TestLicenseSupplier.Text, dialog.licenseText.Text);
            }
        }

        [Fact]
        public void ProductNameFollowsTheWelvarexProfile()
        {
            using (MainWindowTests.StartHost())
            {
                // Only the profile name changes, yet the product name must follow it.
                ComponentManager.Singleton.ActiveProfileName = "WELVAREX Lite for GM V2.1.1.0";

                Assert.Equal(Resources.COMMON_PRODUCT_NAME_WELVAREX, VersionInfoDialog.GetProductName());
            }
        }
    }

    /// <summary>
    /// The TypeGuid lets the component manager find this class as a licence supplier.
    /// </summary>
    [TypeGuid("{350105A2-C38F-401B-BE31-C9EC35E45DAD}")]
    public class TestLicenseSupplier : IAdditionalLicenseAgreementSupplier, IAdditionalLicenseAgreementInformation
    {
        internal const string Title = "Supplied component";
        internal const string Text = "Supplied licence text";

        public IEnumerable<IAdditionalLicenseAgreementInformation> AdditionalLicenseAgreements => new[] { this };

        /// <summary>
        /// Implemented explicitly because the class already has a constant named Title.
        /// </summary>
        string IAdditionalLicenseAgreementInformation.Title => Title;

        public string LicenseText => Text;
    }
}
