using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia.InputAssistant;

namespace _3S.ElreVia.AlarmConfigurationEditors.Common
{
    /// <summary>
    /// A one-line box for an IEC expression; it completes the names of the input assistant's
    /// categories for the application as they are typed.
    /// </summary>
    internal sealed class SingleLineIECTextEditorControl : UserControl
    {
        private readonly TextBox _textBox = new TextBox { Dock = DockStyle.Fill };

        public SingleLineIECTextEditorControl()
        {
            Controls.Add(_textBox);
            Height = _textBox.PreferredHeight;
        }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        internal void InitializeIntellisense(int iProjectHandle, Guid applObjectGuid, IInputAssistantCategory[] inputAssistantCategories, IInputAssistantCategory[] intellisenseCategories, IAlarmObjectEditorModelListener alarmObjectEditorModelListener)
        {
            var names = new AutoCompleteStringCollection();
            foreach (IInputAssistantCategory category in (intellisenseCategories ?? new IInputAssistantCategory[0]).Concat(inputAssistantCategories ?? new IInputAssistantCategory[0]))
                names.AddRange((category.GetItems(false, iProjectHandle, applObjectGuid) ?? new IInputAssistantItem[0]).Select(i => i.Name).ToArray());
            _textBox.AutoCompleteCustomSource = names;
            _textBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            _textBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        internal void AttachEventHandler(EventHandler textChanged)
        {
            _textBox.TextChanged += textChanged;
        }

        internal void SetBounds(Rectangle bounds)
        {
            Bounds = bounds;
        }
    }

    /// <summary>The model of an alarm object editor, as its expression boxes are given it.</summary>
    internal interface IAlarmObjectEditorModelListener
    {
    }
}
