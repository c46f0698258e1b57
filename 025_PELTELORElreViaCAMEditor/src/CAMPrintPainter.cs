using System.Drawing;
using _3S.ElreVia.Core.Printing;

namespace _3S.ElreVia.CAMEditor
{
	/// <summary>
	/// Prints the cam editor as it is shown, scaled to the page width, on one page.
	/// </summary>
	internal class CAMPrintPainter : IPrintPainterEx
	{
		private readonly CAMEditor _editor;

		public CAMPrintPainter(CAMEditor editor)
		{
			_editor = editor;
		}

		public bool PrintPage(IPrintContext ctx, out int nConsumedHeight)
		{
			Rectangle rPage = ctx.ThisPageRect;
			using (var bitmap = new Bitmap(_editor.Width, _editor.Height))
			{
				_editor.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				float fScale = System.Math.Min(1f, (float)rPage.Width / bitmap.Width);
				nConsumedHeight = (int)(bitmap.Height * fScale);
				ctx.Graphics.DrawImage(bitmap, rPage.X, rPage.Y, bitmap.Width * fScale, nConsumedHeight);
			}
			return false;
		}
	}
}
