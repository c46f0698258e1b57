// Stand-in for the host IDE platform: File > Print: prints the active view (in the device editor, its selected page) when it is printable, through the print painter it creates, into pages shown in a print preview.
// Mono's PrintDocument cannot print without an installed printer (its PrintPreviewDialog says "No printers are installed", and Print() reads the page settings' paper size, which throws then,
// whatever print controller is set), so the pages are painted here as PrintDocument would hand them to a PrintPage handler: a white page, its graphics in hundredths of an inch and its margin bounds.
using System;
using System.Collections.Generic;
using System.Drawing;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Printing;

namespace _3S.ElreVia.Host
{
    [TypeGuid("{93260271-7FF4-4433-8683-7803F0277988}")]
    public class HostPrintCommand : HostStandardCommand
    {
        /// <summary>An A4 page in hundredths of an inch, with PrintDocument's default margins of one inch.</summary>
        private static readonly Size PageSize = new Size(827, 1169);

        private static readonly Rectangle MarginBounds = new Rectangle(100, 100, PageSize.Width - 200, PageSize.Height - 200);

        public override Guid Category => CategoryOf(typeof(HostFileCategory));

        public override string Name => "Print...";

        public override bool Enabled => Printable != null;

        public override string[] BatchCommand => new[] { "file", "print" };

        /// <summary>The active view, or the device editor's selected page, if it is printable.</summary>
        private static object Printable
        {
            get
            {
                object view = SystemInstances.Engine.Frame?.ActiveView;
                object printable = view is HostDeviceEditor editor ? editor.SelectedPage : view;
                return printable is IPrintable || printable is IPrintableEx ? printable : null;
            }
        }

        public override void ExecuteBatch(string[] arguments)
        {
            object printable = Printable ?? throw new InvalidOperationException("The active view cannot be printed.");
            IPrintPainterEx painterEx = (printable as IPrintableEx)?.CreatePrintPainter(0, 0);
            IPrintPainter painter = painterEx == null ? (printable as IPrintable)?.CreatePrintPainter(0, 0) : null;
            if (painterEx == null && painter == null)
            {
                throw new InvalidOperationException("There is nothing to print.");
            }
            var pages = new List<Bitmap>();
            bool bMorePages = true;
            while (bMorePages)
            {
                var page = new Bitmap(PageSize.Width, PageSize.Height);
                page.SetResolution(100, 100);
                pages.Add(page);
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    bMorePages = painterEx != null ? painterEx.PrintPage(new HostPrintContext(graphics, MarginBounds), out int _) : painter.PrintPage(graphics, MarginBounds, out int _);
                }
            }
            using (var dialog = new HostPrintPreviewDialog(pages))
            {
                dialog.ShowDialog(SystemInstances.FrameForm);
            }
        }
    }
}
