using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Options;

namespace _3S.ElreVia.VisualEditor.WebBased
{
    /// <summary>
    /// The user option page that turns the web-based editor on or off.
    /// </summary>
    [TypeGuid("{D0EB2DB0-152C-4C65-9365-A7F4B628A743}")]
    public class WebBasedEditorOptionEditor : IOptionEditor
    {
        public OptionRoot OptionRoot => OptionRoot.User;

        public string Name => "Visual Editor";

        public string Description => "Settings of the visual editor";

        public Icon SmallIcon => null;

        public Icon LargeIcon => null;

        public Control CreateControl()
        {
            var panel = new Panel();
            // Save finds the box by the name "_chkWebBased", so both places must use the same
            // name.
            panel.Controls.Add(new CheckBox { Name = "_chkWebBased", Text = "Web-based editor (needs the WebView2 runtime)", AutoSize = true, Location = new Point(12, 12), Checked = WebBasedEditorState.IsActive });
            return panel;
        }

        public bool Save(Control control, ref string stMessage, ref Control failedControl)
        {
            // The setting goes straight to WebBasedEditorState; this page never rejects input and
            // always returns true.
            WebBasedEditorState.IsActive = ((CheckBox)control.Controls["_chkWebBased"]).Checked;
            return true;
        }
    }
}
