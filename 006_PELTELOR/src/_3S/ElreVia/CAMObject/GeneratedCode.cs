using System.Drawing;
using System.Windows.Forms;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Dialog that shows generated IEC code read-only.
	/// </summary>
	public class GeneratedCode : Form
	{
		public GeneratedCode(string stCode)
		{
			Text = APEnvironment.Engine.ResourceManager.GetString(typeof(Strings), "DisplayGeneratedCode");
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(700, 500);
			MinimizeBox = false;
			ShowInTaskbar = false;

			var btClose = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			var tbCode = new TextBox
			{
				Multiline = true,
				ReadOnly = true,
				ScrollBars = ScrollBars.Both,
				WordWrap = false,
				Dock = DockStyle.Fill,
				Font = new Font(FontFamily.GenericMonospace, 9f),
				// The generator ends its lines with "\n" alone; the text box breaks lines at "\r\n".
				Text = stCode.Replace("\r\n", "\n").Replace("\n", "\r\n")
			};
			Controls.Add(tbCode);
			Controls.Add(btClose);
			AcceptButton = btClose;
			CancelButton = btClose;
		}
	}
}
