/*
 * Builds a table of printable rows from a connector's parameter set and draws it page by page,
 * followed by an optional image. The constructor walks the visible parameters and calls
 * FormattingContent, which recurses through sub-elements and uses FormattingValue to fill the
 * value and default cells, all appending to printContent. PrintPage then consumes printContent
 * starting at indexLineLast, which persists between calls so each page resumes where the previous
 * one stopped. Column widths in widthMaxLine are measured once, on the first call, and reused for
 * every later page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMDigitalIO.AnalogPulseIO
{
    /// <summary>
    /// 印刷時のレイアウト
    /// </summary>
    public class AnalogPulseIOPrintPainter : IPrintPainterEx
    {
        /// <summary>
        /// divisionはprintContent_Innerリストにて、数行に分けるために使用する
        /// </summary>
        readonly string division = "   ";
        /// <summary>
        /// 印刷情報
        /// </summary>
        private List<List<string>> printContent = new List<List<string>>();
        /// <summary>
        /// <para>各列の最大幅(全ページに適応)</para>
        /// <para>画像、小さな変数は、印刷情報には入っていない。</para>
        /// </summary>
        private List<double> widthMaxLine = new List<double>();
        /// <summary>
        /// 最後に、印刷した情報のリストの番号
        /// </summary>
        int indexLineLast = 0;
        /// <summary>
        /// プロバイダ工場
        /// </summary>
        private IEnumerable<IDeviceParameterPrintFactory> factorys = new Lazy<DependencyBag>(() => new DependencyBag()).Value.ProviderFactoryParameterPrint?.Create();
        /// <summary>
        /// AnalogPulseIOPrintDocumentで使う、プロパティ(画像)
        /// </summary>
        internal Image ContainerPrint { get; set; }
        /// <summary>
        /// インスタンスエディタ情報から、印刷情報をリストに格納する
        /// </summary>
        /// <param name="instanceEditor_In">インスタンスエディタ情報</param>
        internal AnalogPulseIOPrintPainter(IConnectorEditor instanceEditor_In, HideParameterDelegate filter_In)
        {
            // Without a host parameter set for this connector, printContent stays empty, so
            // PrintPage prints nothing and reports no further pages.
            IParameterSet parameterSet = instanceEditor_In.ConnectorEditorFrame.GetConnector(instanceEditor_In.ConnectorId, false)?.HostParameterSet;
            if (parameterSet == null)
            {
                return;
            }
            // Set when the first printable parameter is reached, so the section heading and the
            // six column headers are added once, and only if at least one parameter passes the
            // checks below.
            bool parameterCount = false;
            foreach (IParameter parameter in parameterSet)
            {
                // A parameter is skipped when the filter delegate returns true for it, when it is
                // hidden, or when its channel type is anything but None. The delegate gets the id
                // as an int and a null second argument. Without a filter, the delegate check skips
                // nothing.
                if ((filter_In?.Invoke(Convert.ToInt32(parameter.Id), null) ?? false) ||
                    (parameter.GetAccessRight(false) == ParameterAccessrightType.Hidden) ||
                    (parameter.ChannelType != ChannelType.None))
                {
                    continue;
                }
                if (parameterCount == false)
                {
                    parameterCount = true;
                    // The heading is a one-cell row, which PrintPage draws in bold across the
                    // page. The header row has six cells, matching the columns FormattingContent
                    // produces.
                    printContent.Add(new List<string>() { Resources.Print_Parameters });
                    printContent.Add(new List<string>() { Resources.Print_Parameter_Name, Resources.Print_Parameter_TypeTab, Resources.Print_Parameter_ValueTab,
                        Resources.Print_Parameter_DefaultValueTab, Resources.Print_Parameter_UnitTab, Resources.Print_Parameter_DescriptionTab });
                }
                // The headings are added before this type check, so a first parameter that is not
                // an IDataElement2 still produces them while adding no row of its own.
                if (!(parameter is IDataElement2 contentData))
                {
                    continue;
                }
                // Top-level parameters start with no indentation. The parameter is also passed as
                // contentName_In to every nested row of its tree.
                FormattingContent(instanceEditor_In, parameter, contentData, string.Empty, parameterSet);

            }

        }
        /// <summary>
        /// AnalogPulseIOPrintDocumentで使う、印刷内容を1ページ分、印刷する処理
        /// </summary>
        /// <param name="content_In">印刷内容の情報が入っている</param>
        /// <param name="heightConsumed_In_Out">1ページ分のグラフィック印刷内容のy軸の最短部分</param>
        bool IPrintPainterEx.PrintPage(IPrintContext content_In, out int heightConsumed_In_Out)
        {
            heightConsumed_In_Out = 0;
            // An empty table means there is nothing to print and no further page; ContainerPrint
            // is not drawn in this case either.
            if (printContent.Count <= 0)
            {
                heightConsumed_In_Out = 0;
                return false;
            }
            // Both fonts are disposed at the end of each call. fontString switches between them
            // row by row while drawing.
            using (Font fontThis = new Font(FontFamily.GenericSansSerif, 8.25f))
            using (Font fontThick = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold))
            {
                // Column widths are measured with the regular font, because fontString only
                // switches to bold in the drawing loop.
                Font fontString = fontThis;
                bool sentenceBold = false;
                StringFormat format = new StringFormat();
                Rectangle rect = content_In.ThisPageRect;
                int index = 0;
                Size sizeFont = new Size();
                // 最大幅文字を計る
                if (indexLineLast == 0)
                {
                    // Runs only on the first call. Every cell of every row is measured with the
                    // page width as layout limit, and each column keeps its widest cell plus 10
                    // units of padding. A column is added the first time any row reaches that
                    // index, so widthMaxLine ends up as long as the longest row.
                    foreach (List<string> line in printContent)
                    {
                        sizeFont = new Size();
                        index = 0;
                        foreach (string str in line)
                        {
                            sizeFont = content_In.Graphics.MeasureString(str, fontString, rect.Width, format).ToSize();
                            if (OneIndexed(index) > widthMaxLine.Count)
                            {
                                widthMaxLine.Add(0);
                            }
                            if (sizeFont.Width + 10 > widthMaxLine[index])
                            {
                                widthMaxLine[index] = sizeFont.Width + 10;
                            }
                            ++index;
                        }
                    }
                    // 印刷する文章の横幅が、プリンターが用紙に印刷できる範囲を超えているとき
                    if (widthMaxLine.Sum() > rect.Width)
                    {
                        // 印刷できる横幅の変数
                        double widthCanPrint = rect.Width;
                        // カウント添字
                        int count = 0;
                        // widthMaxLine[index]の値が承認されたかどうかを決める
                        for (index = 0; OneIndexed(index) <= widthMaxLine.Count; ++index)
                        {
                            // 新しい合計幅 = リストの最大数x1列最大横幅
                            double widthNew = rect.Width / ZeroIndexed(widthMaxLine.Count);
                            // A column no wider than the page width divided by one less than the
                            // column count (integer division) keeps its width, which is subtracted
                            // from the space left. Wider columns are counted and later share the
                            // remaining space equally. For example, widths 100, 300 and 50 on a
                            // 400-wide page give a limit of 400 / 2 = 200. The 100 and 50 columns
                            // are kept, leaving 250, and the one wide column gets 250, giving 100,
                            // 250 and 50.
                            if (widthMaxLine[index] <= widthNew)
                            {
                                widthCanPrint -= Convert.ToSingle(widthMaxLine[index]);
                            }
                            else
                            {
                                ++count;
                            }
                        }
                        // 1列最大横幅
                        double widthMaxLineNew = widthCanPrint / count;
                        // リストの中身の値を上書きする
                        for (index = 0; OneIndexed(index) <= widthMaxLine.Count; ++index)
                        {
                            // 上書きする、リストの要素の値i
                            double widthMaxLineCurrent = rect.Width / (widthMaxLine.Count - 1);
                            // Uses the same limit as the first pass, so exactly the columns
                            // counted there are overwritten with the shared width.
                            if (widthMaxLine[index] > widthMaxLineCurrent)
                            {
                                widthMaxLine[index] = widthMaxLineNew;
                            }
                        }
                    }
                }
                // posHeight is the y coordinate of the next row, starting at the top of the
                // printable area.
                int posHeight = rect.Top;
                // indexLineLast is not reset, so when a call stops at a row that does not fit, the
                // next page starts again at that same row.
                for (; OneIndexed(indexLineLast) <= printContent.Count; ++indexLineLast)
                {
                    // 印刷する文字の情報のリストを取得
                    List<string> lines = printContent[indexLineLast];
                    // 貼り付ける前の末端横座標
                    int posWidth = 0;
                    // width is the running right edge of the current cell, relative to the page
                    // area's left side, built by adding column widths in order.
                    int width = 0;
                    int maxHeightLine = 0;
                    index = 0;
                    foreach (string line in lines)
                    {
                        if (OneIndexed(index) <= widthMaxLine.Count)
                        {
                            width += Convert.ToInt32(widthMaxLine[index]);
                        }
                        // 後ろ行はWidthとPosWidhが同じ値になる時_Width
                        if (width == 0 || OneIndexed(index) == lines.Count)
                        {
                            // The last cell of a row stretches to the right edge, as does any cell
                            // whose columns add up to zero. For example, a one-cell heading row
                            // spans the whole page rather than only the first column's width.
                            width = rect.Width;
                        }
                        if (width > rect.Width)
                        {
                            width = rect.Width;
                        }
                        // 次に印刷する画像の最大高さ
                        sizeFont = content_In.Graphics.MeasureString(line, fontString, width - posWidth, format).ToSize();
                        // This pass only measures. If any cell of the row would pass the page
                        // bottom, none of the row is drawn, the height used so far is reported and
                        // true asks for another page.
                        if ((posHeight + sizeFont.Height) > rect.Bottom)
                        {
                            heightConsumed_In_Out = posHeight - rect.Top;
                            return true;
                        }
                        // The row height is that of its tallest cell, and every cell of the row is
                        // drawn with it.
                        if (sizeFont.Height > maxHeightLine)
                        {
                            maxHeightLine = sizeFont.Height;
                        }
                        ++index;
                        posWidth = width;
                    }

                    // 1画像処理画像印刷(変数maxHeightLineはここから受け取る)
                    int posWidthSee = 0;
                    index = 0;
                    int widthOneImage = 0;
                    foreach (string line in lines)
                    {
                        // A one-cell row switches to bold and any wider row switches back to
                        // regular. sentenceBold avoids reassigning when the font is already right.
                        // The choice carries over to the following rows within the call.
                        if (lines.Count == 1)
                        {
                            if (sentenceBold == false)
                            {
                                fontString = fontThick;
                                sentenceBold = true;
                            }
                        }
                        else if (sentenceBold)
                        {
                            fontString = fontThis;
                            sentenceBold = false;
                        }
                        // Cell bounds are rebuilt with the same rules as the measuring pass, so
                        // each cell is drawn in the area it was measured for.
                        if (OneIndexed(index) <= widthMaxLine.Count)
                        {
                            widthOneImage += Convert.ToInt32(widthMaxLine[index]);
                        }
                        if (widthOneImage == 0 || OneIndexed(index) == lines.Count)
                        {
                            widthOneImage = rect.Width;
                        }
                        if (widthOneImage > rect.Width)
                        {
                            widthOneImage = rect.Width;
                        }
                        // Each cell runs from the previous cell's right edge to its own, using the
                        // row's common height.
                        content_In.Graphics.DrawString(line, fontString, Brushes.Black, new Rectangle(rect.X + posWidthSee,
                            posHeight, widthOneImage - posWidthSee, maxHeightLine), format);
                        ++index;
                        posWidthSee = widthOneImage;
                    }
                    // 1列処理終り
                    posHeight += maxHeightLine;
                }
                // 画像用処理
                if (printContent.Count == indexLineLast && ContainerPrint != null)
                {
                    // The image is drawn only after the last row, on the same page, and is scaled
                    // with its aspect ratio kept: first to the height left, then to the page
                    // width. For example, a 400 by 300 image with 150 units left becomes 200 by
                    // 150.
                    int imageHeight = ContainerPrint.Height;
                    int imageWidth = ContainerPrint.Width;
                    if (imageHeight + posHeight > rect.Bottom)
                    {
                        imageWidth = imageWidth * (rect.Bottom - posHeight) / imageHeight;
                        imageHeight = rect.Bottom - posHeight;
                    }
                    if (imageWidth > rect.Width)
                    {
                        imageHeight = imageHeight * rect.Width / imageWidth;
                        imageWidth = rect.Width;
                    }
                    Rectangle rectImage = new Rectangle(rect.X, posHeight, imageWidth, imageHeight);
                    content_In.Graphics.DrawImage(ContainerPrint, rectImage);
                    posHeight += imageHeight;
                }
                // 2-2　印刷終了
                heightConsumed_In_Out = posHeight - rect.Top;
                // Every row has been drawn at this point, so false tells the caller no further
                // page is needed.
                return false;
            }
        }
        /// <summary>
        /// 再起処理でインスタンスツリーを引っ張り印刷内容に格納する
        /// </summary>
        /// <param name="instanceEditor_In">インスタンスエディタ情報</param>
        /// <param name="contentName_In">最初始めに、格納したパラメータ情報（以降変わらない）</param>
        /// <param name="contentData_In">各インスタンス情報</param>
        /// <param name="identifier_In">インスタンスが子であれば、多い分だけ、空文字を足して、子ノードを表現する</param>
        internal void FormattingContent(IConnectorEditor instanceEditor_In, IParameter contentName_In, IDataElement2 contentData_In, string identifier_In, IParameterSet auxiliary_In)
        {
            string showValue = null;
            string showDefault = null;
            // For enumerations, the value and default are shown by their visible names. A default
            // that maps to no enumeration value prints as empty.
            if (contentData_In.IsEnumeration)
            {
                showValue = contentData_In.EnumerationValue.VisibleName;
                IEnumerationValue evls = ((IEnumerationDataElement)contentData_In).GetEnumerationValue(contentData_In.DefaultValue, out _);
                if (evls == null)
                {
                    showDefault = string.Empty;
                }
                else
                {
                    showDefault = evls.VisibleName;
                }
            }
            else
            {
                showValue = contentData_In.Value;
                showDefault = contentData_In.DefaultValue;
            }
            // The name column starts from the element's VisibleName and is replaced by the
            // factory's VisibleName when a print factory applies.
            string showType = contentData_In.VisibleName;
            string showUnit = contentData_In.Unit;
            string showDescription = contentData_In.Description;
            string showBaseType = null;
            // Every factory that accepts the associated device object and parameter set rewrites
            // the cells in turn, each receiving the text left by the previous one. With no
            // factories, the element's own texts are printed.
            if (factorys != null)
            {
                foreach (IDeviceParameterPrintFactory factory in factorys)
                {
                    if (factory.ChangeDevicePrintParameters(instanceEditor_In.ConnectorEditorFrame.GetAssociatedDeviceObject(false), auxiliary_In))
                    {
                        showValue = factory.Value(contentName_In, contentData_In, showValue);
                        showType = factory.VisibleName(contentName_In, contentData_In, showType);
                        showDefault = factory.DefaultValue(contentName_In, contentData_In, showDefault);
                        showUnit = factory.Unit(contentName_In, contentData_In, showUnit);
                        showDescription = factory.Description(contentName_In, contentData_In, showDescription);
                        // Each applying factory receives the element's own base type rather than
                        // an earlier factory's result, so the last applying factory decides it.
                        if (contentData_In.HasBaseType)
                        {
                            showBaseType = factory.BaseType(contentName_In, contentData_In, contentData_In.BaseType);
                        }
                    }
                }
            }
            // 大見出し
            List<string> listInner = new List<string>();
            // The row is added to printContent before its value cells are filled, so continuation
            // rows that FormattingValue adds for long texts follow it.
            listInner.Add(identifier_In + showType);
            printContent.Add(listInner);
            // データ型
            if (contentData_In.HasBaseType)
            {
                // An empty or missing factory base type falls back to the element's own. Rows
                // without a base type keep an empty type cell, so the later cells stay in their
                // columns.
                if (string.IsNullOrEmpty(showBaseType))
                {
                    showBaseType = contentData_In.BaseType;
                }
                listInner.Add(showBaseType);
            }
            else
            {
                listInner.Add(string.Empty);
            }
            // 変数名
            identifier_In += division;
            listInner = FormattingValue(listInner, showValue, contentData_In);
            // デフォルト値
            listInner = FormattingValue(listInner, showDefault, contentData_In);
            // Unit and description complete the six cells that line up with the header row.
            listInner.Add(showUnit);
            listInner.Add(showDescription);
            // 低層の再帰
            if (contentData_In.HasSubElements)
            {
                // Children are appended after the parent row and its continuation rows, depth
                // first, so the printed order follows the element tree.
                string newIdentifier = identifier_In + division;
                foreach (IDataElement2 subElement in contentData_In.SubElements)
                {
                    FormattingContent(instanceEditor_In, contentName_In, subElement, newIdentifier, auxiliary_In);
                }
            }
        }
        /// <summary>
        /// 現在ページと空行またはvalueの値を格納するメソッド
        /// </summary>
        /// <param name="page_In_Out">現在のページの印刷情報</param>
        /// <param name="value_In">挿入値</param>
        /// <param name="auxiliary_In">変数サイズ判定用</param>
        private List<string> FormattingValue(List<string> page_In_Out, string value_In, IDataElement2 auxiliary_In)
        {
            // Only leaf elements with a base type and non-empty text show it. Elements with
            // sub-elements or without a base type get an empty cell, which keeps the column
            // positions.
            if (auxiliary_In.HasBaseType && !string.IsNullOrEmpty(value_In) && !auxiliary_In.HasSubElements)
            {
                // Texts longer than 1000 characters are split into 20-character chunks. The first
                // chunk goes into this row, and each further chunk gets a row of its own with the
                // chunk in the third column. For example, 1050 characters give one chunk here and
                // 52 more rows, the last holding 10 characters.
                if (value_In.Length > 1000)
                {
                    string addValue = null;
                    for (int index = 0, length = 0; OneIndexed(index) <= value_In.Length; index += length)
                    {
                        length = value_In.Length - index;
                        if (length > 20)
                        {
                            length = 20;
                        }
                        addValue = value_In.Substring(index, length);
                        if (index == 0)
                        {
                            page_In_Out.Add(addValue);
                        }
                        else
                        {
                            // Continuation rows have five cells, so PrintPage stretches the last,
                            // empty one to the page edge.
                            printContent.Add(new List<string>() { string.Empty, string.Empty, addValue, string.Empty, string.Empty });
                        }
                    }
                }
                else
                {
                    page_In_Out.Add(value_In);
                }
            }
            else
            {
                page_In_Out.Add(string.Empty);
            }
            return page_In_Out;
        }
        #region otherMethod
        /// <summary>
        /// Adds one to a zero-based index and throws OverflowException at int.MaxValue instead of
        /// wrapping. The loops and count comparisons above are written with it.
        /// </summary>
        private int OneIndexed(int indexZeroIndexed_In)
        {
            int oneIndexed = 0;
            if (indexZeroIndexed_In == int.MaxValue)
            {
                throw new OverflowException();
            }
            else
            {
                oneIndexed = indexZeroIndexed_In + 1;
            }
            return oneIndexed;
        }
        /// <summary>
        /// Subtracts one and throws OverflowException at int.MinValue. PrintPage uses it for the
        /// column count minus one.
        /// </summary>
        private int ZeroIndexed(int indexOneIndexed_In)
        {
            int zeroIndexed = 0;
            if (indexOneIndexed_In == int.MinValue)
            {
                throw new OverflowException();
            }
            else
            {
                zeroIndexed = indexOneIndexed_In - 1;
            }
            return zeroIndexed;
        }
        /// <summary>
        /// Resolves the optional print factories through the component model. The factorys field
        /// initializer creates one per painter.
        /// </summary>
        internal class DependencyBag : IDependencyInjectable
        {
            public DependencyBag()
            {
                // Injection happens in the constructor. Since the provider is optional,
                // ProviderFactoryParameterPrint may be null, which the factorys initializer allows
                // for with a null-conditional call.
                ComponentModel.Singleton.InjectDependencies(this, GetType());
            }

            [InjectMultipleInstances(Optional = true)]
            public IMultipleInstancesProvider<IDeviceParameterPrintFactory> ProviderFactoryParameterPrint { get; private set; }

            void IDependencyInjectable.InjectionComplete()
            {
                // currently no specific implementation for complete injection is necessary
            }
        }
        #endregion
    }
}
