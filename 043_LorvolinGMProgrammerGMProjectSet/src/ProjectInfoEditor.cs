using System;
using System.Windows.Forms;

using _3S.ElreVia.Controls.Common;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ProjectInfoObject;

using Lorvolin.GMProgrammer.GMCommon;

namespace Lorvolin.GMProgrammer.GMProjectSettings
{
    /// <summary>
    /// Modal editor of the project information: title, version, author, company and description.
    /// </summary>
    public class ProjectInfoEditor : Form, IModalEditorView, IEditor
    {
        /// <summary>
        /// The order sets the row order. GetText and SetText find a box by its index in this array,
        /// so a property not listed gives index -1 and throws.
        /// </summary>
        private static readonly string[] EDITEDPROPERTIES =
        {
            WellknownProperties.TITLE, WellknownProperties.VERSION, WellknownProperties.AUTHOR,
            WellknownProperties.COMPANY, WellknownProperties.DESCRIPTION
        };

        private readonly TextBox[] textBoxes = new TextBox[EDITEDPROPERTIES.Length];

        public ProjectInfoEditor()
        {
            Text = GMCommon.Properties.Resources.ProjectInfoEditorFactoryName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // 60 pixels plus 30 per row: five rows give a height of 210.
            ClientSize = new System.Drawing.Size(420, 60 + 30 * EDITEDPROPERTIES.Length);
            for (int i = 0; i < EDITEDPROPERTIES.Length; i++)
            {
                Controls.Add(new Label { Text = EDITEDPROPERTIES[i], Left = 12, Top = 15 + 30 * i, Width = 110 });
                textBoxes[i] = new TextBox { Name = EDITEDPROPERTIES[i], Left = 130, Top = 12 + 30 * i, Width = 275 };
                Controls.Add(textBoxes[i]);
            }
            // Buttons sit 38 pixels above the bottom, below the last row at Top 132.
            var okButton = new Button { Text = "OK", Left = 240, Top = ClientSize.Height - 38, DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", Left = 330, Top = ClientSize.Height - 38, DialogResult = DialogResult.Cancel };
            // Runs after the button has set the form's DialogResult to OK, so Save can reset it to
            // None and keep the dialog open.
            okButton.Click += (s, e) => Save();
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            // Enter acts as OK and saves; Escape closes without saving.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // The dialog state is stored on every close, whether OK or Cancel.
            FormClosed += (s, e) => DialogHelper.StoreState(this, GMProgrammerGuidDefine.STATEGUID);
        }

        public Form Form => this;

        public IEditor Editor => this;

        public int ProjectHandle { get; private set; }

        public Guid ObjectGuid { get; private set; }

        internal string GetText(string stProperty) => textBoxes[Array.IndexOf(EDITEDPROPERTIES, stProperty)].Text;

        internal void SetText(string stProperty, string stText) => textBoxes[Array.IndexOf(EDITEDPROPERTIES, stProperty)].Text = stText;

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            ProjectHandle = nProjectHandle;
            ObjectGuid = objectGuid;
            var pio = (IProjectInfoObject)SystemInstances.ObjectMgr.GetObjectToRead(nProjectHandle, objectGuid).Object;
            foreach (string stProperty in EDITEDPROPERTIES)
            {
                // The version is kept as a Version; every other property as a string.
                SetText(stProperty, stProperty == WellknownProperties.VERSION
                    ? pio.GetValueAsString<Version>(stProperty)
                    : pio.GetValueAsString<string>(stProperty));
            }
        }

        public void Reload()
        {
            // Rereads every text from the object, discarding edits not yet saved.
            SetObject(ProjectHandle, ObjectGuid);
        }

        /// <summary>
        /// Writes the texts back. A version that does not parse is refused and nothing is written.
        /// </summary>
        internal bool Save()
        {
            string stVersion = GetText(WellknownProperties.VERSION).Trim();
            Version version = null;
            // An empty version is allowed and is stored as null. Version.TryParse needs at least
            // major.minor, so "1.2" passes and "1" or "1.x" is refused.
            if (stVersion.Length != 0 && !Version.TryParse(stVersion, out version))
            {
                SystemInstances.MessageService.Error(Properties.Resources.InvalidVersion);
                DialogResult = DialogResult.None;
                return false;
            }

            IMetaObject mo = SystemInstances.ObjectMgr.GetObjectToModify(ProjectHandle, ObjectGuid);
            try
            {
                var pio = (IProjectInfoObject)mo.Object;
                foreach (string stProperty in EDITEDPROPERTIES)
                {
                    if (stProperty == WellknownProperties.VERSION)
                        pio.SetValue(stProperty, version);
                    else
                        pio.SetValue(stProperty, GetText(stProperty));
                }
            }
            finally
            {
                // In finally, so the object taken for modification is handed back even if a
                // SetValue throws.
                SystemInstances.ObjectMgr.SetObject(mo, true, this);
            }
            return true;
        }
    }
}
