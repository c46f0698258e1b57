using System;
using System.Collections.Generic;
using System.Drawing;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMFTP.PLCParameter
{
    /// <summary>
    /// 印刷タスク
    /// </summary>
    internal class PLCParameterPrintPainter : IPrintPainterEx
    {
        /// <summary>
        /// A row with one cell is printed as a bold, full-width header; every other row is printed
        /// in six columns.
        /// </summary>
        private readonly List<string[]> printContent = new List<string[]>();
        private readonly string division = "   ";
        /// <summary>
        /// Index of the next row to print. It is kept across PrintPage calls, so each page resumes
        /// where the previous one stopped.
        /// </summary>
        private int indexLineLast = 0;

        internal PLCParameterPrintPainter(IConnectorEditor instanceEditor_In, HideParameterDelegate filter_In)
        {
            // With no connector or parameter set the content stays empty, so PrintPage prints
            // nothing and returns false.
            IParameterSet paramSet = instanceEditor_In.ConnectorEditorFrame.GetConnector(instanceEditor_In.ConnectorId, false)?.HostParameterSet;
            if (paramSet == null)
            {
                return;
            }

            foreach (IParameter param in paramSet)
            {
                // Parameters the filter hides, and those with no access right, are left out.
                if (filter_In != null && filter_In(Convert.ToInt32(param.Id), null))
                {
                    continue;
                }
                if (param.GetAccessRight(false) == AccessRight.None)
                {
                    continue;
                }
                // The headings are added only with the first printed parameter, so an all-filtered
                // set prints nothing at all.
                if (printContent.Count == 0)
                {
                    printContent.Add(new[] { Resources.Print_Parameters });
                    printContent.Add(new[] { Resources.Print_Parameter_Name, Resources.Print_Parameter_TypeTab, Resources.Print_Parameter_ValueTab,
                        Resources.Print_Parameter_DefaultValueTab, Resources.Print_Parameter_UnitTab, Resources.Print_Parameter_DescriptionTab });
                }
                FormattingContent(param, string.Empty);
            }
        }

        private void FormattingContent(IDataElement element_In, string indent_In)
        {
            string value = FormattingValue(element_In, element_In.Value);
            string defaultValue = FormattingValue(element_In, element_In.DefaultValue);
            // An enumeration shows the visible name of its current value; the default value keeps
            // its raw text.
            if (element_In.IsEnumeration && element_In is IDataElement2 enumElement && enumElement.EnumerationValue != null)
            {
                value = enumElement.EnumerationValue.VisibleName;
            }
            // Six cells per row, to match the six columns PrintPage divides the page into.
            printContent.Add(new[] { indent_In + element_In.VisibleName, element_In.HasBaseType ? element_In.BaseType : string.Empty, value, defaultValue, element_In.Unit, element_In.Description });

            if (element_In.HasSubElements)
            {
                foreach (IDataElement subElement in element_In.SubElements)
                {
                    // Sub-elements follow their parent, each level indented by three more spaces.
                    FormattingContent(subElement, indent_In + division);
                }
            }
        }

        private static string FormattingValue(IDataElement element_In, string value_In)
        {
            if (element_In.HasSubElements || String.IsNullOrEmpty(value_In))
            {
                return string.Empty;
            }
            // STRING values lose their surrounding single quotes, so 'abc' prints as abc.
            string value = element_In.HasBaseType && element_In.BaseType.Equals("STRING") ? value_In.Trim('\'') : value_In;
            if (element_In.Identifier.Equals(PLCParameterConstants.PASSWORD) || element_In.Identifier.Equals(PLCParameterConstants.SSLTLSPASSWORD))
            {
                // Passwords print as one ● per character, so only the length shows.
                return new string('●', value.Length);
            }
            return value;
        }

        /// <summary>
        /// ページの印刷
        /// </summary>
        bool IPrintPainterEx.PrintPage(IPrintContext content_In, out int heightConsumed_In_Out)
        {
            heightConsumed_In_Out = 0;
            if (printContent.Count <= 0)
            {
                return false;
            }
            Rectangle container = content_In.ThisPageRect;
            // Six equal columns: a width of 600 gives 100 each, and any remainder stays unused.
            int columnWidth = container.Width / 6;
            int y = container.Top;
            using (Font defaultFont = new Font(FontFamily.GenericSansSerif, 8.25F))
            using (Font headerFont = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold))
            {
                for (; indexLineLast < printContent.Count; indexLineLast++)
                {
                    string[] rowItems = printContent[indexLineLast];
                    Font font = rowItems.Length == 1 ? headerFont : defaultFont;
                    int width = rowItems.Length == 1 ? container.Width : columnWidth;
                    int maxHeight = 0;
                    foreach (string item in rowItems)
                    {
                        // The row height is that of the tallest cell once it is wrapped to its
                        // width.
                        maxHeight = Math.Max(maxHeight, content_In.Graphics.MeasureString(item ?? string.Empty, font, width).ToSize().Height);
                    }
                    // A row that does not fit moves to the next page, unless it is the first row
                    // on this page. That row is drawn anyway, so an oversized row cannot ask for
                    // pages forever.
                    if (y + maxHeight > container.Bottom && y > container.Top)
                    {
                        heightConsumed_In_Out = y - container.Top;
                        // True asks for another page; indexLineLast is not advanced, so this row
                        // is printed first there.
                        return true;
                    }
                    for (int i = 0; i < rowItems.Length; i++)
                    {
                        content_In.Graphics.DrawString(rowItems[i] ?? string.Empty, font, Brushes.Black, new Rectangle(container.X + i * columnWidth, y, width, maxHeight));
                    }
                    y += maxHeight;
                }
            }
            heightConsumed_In_Out = y - container.Top;
            // False: all rows have been printed.
            return false;
        }
    }
}
