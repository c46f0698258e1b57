// Stand-in for the host IDE platform: the one-line IEC text editor: a text box (the IDE's completion list and text colouring are not rebuilt); Enter, Tab and Escape pass to the form unless the editor accepts them.
using System;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{caa263f7-7301-49c4-8777-36d1300afbb5}")]
    public class HostSingleLineIECTextEditor : ISingleLineIECTextEditor8
    {
        private readonly TextBox textBox = new TextBox { BorderStyle = BorderStyle.None };
        private IntelliSenseItemsCallback intelliSenseItemsCallback;

        public HostSingleLineIECTextEditor()
        {
            textBox.KeyDown += (s, e) =>
            {
                if ((e.KeyCode == Keys.Enter && !AcceptsEnter) || (e.KeyCode == Keys.Escape && !AcceptsEscape))
                {
                    e.SuppressKeyPress = true;
                }
            };
        }

        public Control Control => textBox;

        public string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        public event EventHandler TextChanged
        {
            add { textBox.TextChanged += value; }
            remove { textBox.TextChanged -= value; }
        }

        public bool ConsiderIntelliSenseOptions { get; set; }

        public bool AcceptsEnter { get; set; }

        public bool AcceptsTab
        {
            get { return textBox.AcceptsTab; }
            set { textBox.AcceptsTab = value; }
        }

        public bool AcceptsEscape { get; set; }

        public IInputAssistantCategory[] InputAssistantCategories { get; set; }

        public Font Font
        {
            get { return textBox.Font; }
            set { textBox.Font = value; }
        }

        public Color BackColor
        {
            get { return textBox.BackColor; }
            set { textBox.BackColor = value; }
        }

        public Color ForeColor
        {
            get { return textBox.ForeColor; }
            set { textBox.ForeColor = value; }
        }

        public string CueText { get; set; }

        public int SelectionStart => textBox.SelectionStart;

        public int SelectionLength => textBox.SelectionLength;

        public void Select(int nStart, int nLength)
        {
            textBox.Select(nStart, nLength);
        }

        /// <summary>
        /// The callback is stored but never asked for items here, because the IDE's completion list
        /// that it would feed is not rebuilt.
        /// </summary>
        public void SetIntelliSenseItemsCallback(IntelliSenseItemsCallback callback)
        {
            intelliSenseItemsCallback = callback;
        }
    }
}
