/*
 * Turns a connector's parameters into a text table and prints it page by page, followed by an
 * optional image. The constructor walks the host parameter set once and, through FormattingContent
 * and FormattingValue, fills printContent with a title row, a six-column header row and one row
 * per data element, with nested elements indented beneath their parent. PrintPage is then called
 * repeatedly: its first call fixes the column widths from every cell, and indexLineLast keeps its
 * place so each later call resumes at the first unprinted row. Injected print factories may
 * rewrite the text of each cell before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;

using UnitProperties = Lorvolin.GMProgrammer.GMCommon.Properties.Resources;

namespace Lorvolin.GMProgrammer.GMMainUnit.HSC
{
    /// <summary>
    /// 印刷プレビューのペインター
    /// </summary>
    public class HSCPrintPainter : IPrintPainterEx
    {
        /// <summary>区切り文字</summary>
        private readonly string division = "   ";

        /// <summary>パラメーターマネージャーの依存性の注入口</summary>
        internal class DependencyBag : IDependencyInjectable
        {
            /// <summary>
            /// Dependencies are resolved through the component model singleton as soon as the bag
            /// is built, and each painter builds its own bag when its factorys field is
            /// initialised.
            /// </summary>
            public DependencyBag()
            {
                ComponentModel.Singleton.InjectDependencies(this, this.GetType());
            }

            #region 依存性の注入

            /// <summary>
            /// This is optional, so the property can stay null, and factorys then becomes null
            /// through the null-conditional Create call, which makes FormattingContent skip plugin
            /// handling.
            /// </summary>
            [InjectMultipleInstances(Optional = true)]
            public IMultipleInstancesProvider<IDeviceParameterPrintFactory> ProviderFactoryParameterPrint
            {
                get;
                private set;
            }

            #endregion

            /// <summary>
            /// 依存性の注入が完了した時の処理
            /// </summary>
            void IDependencyInjectable.InjectionComplete()
            {
            }
        }

        /// <summary>印刷内容</summary>
        private List<List<string>> printContent = new List<List<string>>();

        /// <summary>行毎に一番文字列の長い値</summary>
        private List<double> widthMaxLine = new List<double>();

        /// <summary>コンテンツのインデックス</summary>
        private int indexLineLast = 0;

        /// <summary>印刷用コンテナ画像</summary>
        internal Image ContainerPrint { get; set; }

        /// <summary>印刷拡張(DevePlugin)のファクトリ</summary>
        private IEnumerable<IDeviceParameterPrintFactory> factorys = new Lazy<HSCPrintPainter.DependencyBag>(() => new HSCPrintPainter.DependencyBag()).Value.ProviderFactoryParameterPrint?.Create();

        /// <summary>
        /// コネクタのパラメータから印刷内容を作成する
        /// </summary>
        /// <param name="instanceEditor_In">インスタンスのエディタ</param>
        /// <param name="filter_In">パラメータのフィルタ</param>
        internal HSCPrintPainter(IConnectorEditor instanceEditor_In, HideParameterDelegate filter_In)
        {
            // When GetConnector returns null, the null-conditional yields null, printContent stays
            // empty and PrintPage later prints nothing.
            IParameterSet parameterSet = instanceEditor_In.ConnectorEditorFrame.GetConnector(instanceEditor_In.ConnectorId, false)?.HostParameterSet;
            if (parameterSet == null)
            {
                return;
            }

            // The header rows are added lazily, so a set whose parameters are all filtered out
            // produces no rows at all.
            bool isHeaderAdded = false;
            foreach (IParameter parameter in parameterSet)
            {
                // A parameter is printed only if the filter, when present, does not hide its id
                // (converted to int), its channel type is None and its access right is anything
                // but None.
                if ((filter_In == null || !filter_In(Convert.ToInt32(parameter.Id), null)) &&
                    parameter.ChannelType == ChannelType.None &&
                    parameter.GetAccessRight(false) != AccessRight.None)
                {
                    //ヘッダー
                    if (!isHeaderAdded)
                    {
                        isHeaderAdded = true;
                        // This one-cell title row is the row PrintPage draws bold, and the six
                        // labels of the next row fix the column order used by every data row.
                        this.printContent.Add(new List<string> { UnitProperties.Print_Parameters });
                        this.printContent.Add(new List<string>
                        {
                            UnitProperties.Print_Parameter_Name,
                            UnitProperties.Print_Parameter_TypeTab,
                            UnitProperties.Print_Parameter_ValueTab,
                            UnitProperties.Print_Parameter_DefaultValueTab,
                            UnitProperties.Print_Parameter_UnitTab,
                            UnitProperties.Print_Parameter_DescriptionTab
                        });
                    }

                    // Parameters that are not IDataElement2 are skipped, although they may still
                    // have caused the header to be added.
                    IDataElement2 dataElement = parameter as IDataElement2;
                    if (dataElement != null)
                    {
                        this.FormattingContent(instanceEditor_In, parameter, dataElement, string.Empty, parameterSet);
                    }
                }
            }
        }

        /// <summary>
        /// 1ページ分を印刷する
        /// </summary>
        /// <param name="content_In">印刷コンテキスト</param>
        /// <param name="heightConsumed_In_Out">使用した高さ</param>
        /// <returns>次ページがある場合 true</returns>
        bool IPrintPainterEx.PrintPage(IPrintContext content_In, out int heightConsumed_In_Out)
        {
            heightConsumed_In_Out = 0;

            if (this.printContent.Count > 0)
            {
                // Both fonts live only for this call, and fontToUse switches between them row by
                // row, starting as the regular font.
                using (Font font = new Font(FontFamily.GenericSansSerif, 8.25f))
                {
                    using (Font fontBold = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Bold))
                    {
                        Font fontToUse = font;
                        bool isBold = false;
                        StringFormat format = new StringFormat { Trimming = StringTrimming.Word };
                        // Cell left and right edges are kept relative to bounds.X, while vertical
                        // positions are absolute and start at bounds.Top.
                        Rectangle bounds = content_In.ThisPageRect;
                        int column = 0;
                        Size contentSize = default(Size);

                        //初回のみ列幅を計算する
                        if (this.indexLineLast == 0)
                        {
                            // This block runs only on the first call, while indexLineLast is still
                            // 0, so the widths stay fixed across pages. Each column gets its
                            // widest measured cell plus 10 units of padding.
                            foreach (List<string> line in this.printContent)
                            {
                                column = 0;
                                foreach (string cell in line)
                                {
                                    contentSize = content_In.Graphics.MeasureString(cell, fontToUse, bounds.Width, format).ToSize();
                                    // A column not yet in widthMaxLine gets a 0 entry first, so
                                    // the list grows to the longest row's cell count.
                                    if (this.OneIndexed(column) > this.widthMaxLine.Count)
                                    {
                                        this.widthMaxLine.Add(0d);
                                    }
                                    if (contentSize.Width + 10 > this.widthMaxLine[column])
                                    {
                                        this.widthMaxLine[column] = contentSize.Width + 10;
                                    }
                                    column++;
                                }
                            }

                            //ページ幅を超える場合は幅の広い列に残りの幅を割り当てる
                            if (this.widthMaxLine.Sum() > bounds.Width)
                            {
                                // Columns are shrunk to fit the page. The threshold is the page
                                // width divided by one less than the column count, using integer
                                // division. Columns at or below the threshold keep their width and
                                // use up part of the page, and the wider columns share what is
                                // left equally. For example, a 600-wide page with widths 200, 80,
                                // 300, 60, 50 and 250 (sum 940) gives a threshold of 120, which
                                // leaves 410 for the three wide columns, about 136.7 each.
                                double widthRemaining = bounds.Width;
                                int wideColumnCount = 0;
                                for (column = 0; this.OneIndexed(column) <= this.widthMaxLine.Count; column++)
                                {
                                    double widthAverage = bounds.Width / this.ZeroIndexed(this.widthMaxLine.Count);
                                    if (this.widthMaxLine[column] <= widthAverage)
                                    {
                                        widthRemaining -= Convert.ToSingle(this.widthMaxLine[column]);
                                    }
                                    else
                                    {
                                        wideColumnCount++;
                                    }
                                }

                                // This is a double division, so the shared width keeps its
                                // fraction, and it is rounded only when converted to int during
                                // layout.
                                double widthWideColumn = widthRemaining / wideColumnCount;
                                for (column = 0; this.OneIndexed(column) <= this.widthMaxLine.Count; column++)
                                {
                                    // This uses the same threshold as the first loop, so exactly
                                    // the columns counted as wide there are replaced here.
                                    double widthAverage = bounds.Width / (this.widthMaxLine.Count - 1);
                                    if (this.widthMaxLine[column] > widthAverage)
                                    {
                                        this.widthMaxLine[column] = widthWideColumn;
                                    }
                                }
                            }
                        }

                        int heightCurrent = bounds.Top;
                        // The loop continues from indexLineLast, which survives between calls, so
                        // each page starts at the first unprinted row.
                        for (; this.OneIndexed(this.indexLineLast) <= this.printContent.Count; this.indexLineLast++)
                        {
                            List<string> line = this.printContent[this.indexLineLast];

                            //行の高さを求める
                            int left = 0;
                            // This first pass only measures. right accumulates the column widths,
                            // the last cell of a row stretches to the page width and no cell
                            // extends past it, so the one-cell title row spans the whole page.
                            int right = 0;
                            int heightLine = 0;
                            column = 0;
                            foreach (string cell in line)
                            {
                                if (this.OneIndexed(column) <= this.widthMaxLine.Count)
                                {
                                    right += Convert.ToInt32(this.widthMaxLine[column]);
                                }
                                if (right == 0 || this.OneIndexed(column) == line.Count)
                                {
                                    right = bounds.Width;
                                }
                                if (right > bounds.Width)
                                {
                                    right = bounds.Width;
                                }

                                contentSize = content_In.Graphics.MeasureString(cell, fontToUse, right - left, format).ToSize();
                                // If any cell would cross the bottom, the method stops before
                                // drawing the row, so a row is never split. indexLineLast is not
                                // advanced, and the next call starts with this same row.
                                if (heightCurrent + contentSize.Height > bounds.Bottom)
                                {//次ページへ
                                    heightConsumed_In_Out = heightCurrent - bounds.Top;
                                    return true;
                                }
                                // A row is as tall as its tallest cell, and every cell is later
                                // drawn in a rectangle of that height.
                                if (contentSize.Height > heightLine)
                                {
                                    heightLine = contentSize.Height;
                                }
                                column++;
                                left = right;
                            }

                            //描画
                            left = 0;
                            right = 0;
                            column = 0;
                            // The drawing pass repeats the column geometry of the measuring pass,
                            // so cells land where they were measured. Single-cell rows, such as
                            // the title row, switch to the bold font, and the next multi-cell row
                            // switches back.
                            foreach (string cell in line)
                            {
                                //1要素だけの行は太字にする
                                if (line.Count == 1)
                                {
                                    if (!isBold)
                                    {
                                        fontToUse = fontBold;
                                        isBold = true;
                                    }
                                }
                                else if (isBold)
                                {
                                    fontToUse = font;
                                    isBold = false;
                                }

                                if (this.OneIndexed(column) <= this.widthMaxLine.Count)
                                {
                                    right += Convert.ToInt32(this.widthMaxLine[column]);
                                }
                                if (right == 0 || this.OneIndexed(column) == line.Count)
                                {
                                    right = bounds.Width;
                                }
                                if (right > bounds.Width)
                                {
                                    right = bounds.Width;
                                }

                                // Each cell is offset from bounds.X by its accumulated left edge
                                // and wraps by word inside its column.
                                content_In.Graphics.DrawString(cell, fontToUse, Brushes.Black,
                                    new Rectangle(bounds.X + left, heightCurrent, right - left, heightLine), format);
                                column++;
                                left = right;
                            }

                            heightCurrent += heightLine;
                        }

                        //コンテナ画像の印刷
                        if (this.printContent.Count == this.indexLineLast && this.ContainerPrint != null)
                        {
                            int heightImage = this.ContainerPrint.Height;
                            int widthImage = this.ContainerPrint.Width;
                            // The image is scaled down first to the remaining height and then to
                            // the page width, keeping the aspect ratio approximately in integer
                            // arithmetic. For example, a 400 by 300 image with 150 units left
                            // becomes 200 by 150, and if that were still wider than the page, both
                            // sides would be scaled again.
                            if (heightImage + heightCurrent > bounds.Bottom)
                            {//縦方向が出力ページの外にある時
                                widthImage = widthImage * (bounds.Bottom - heightCurrent) / heightImage;
                                heightImage = bounds.Bottom - heightCurrent;
                            }
                            if (widthImage > bounds.Width)
                            {//横方向が出力ページの外にある時
                                heightImage = heightImage * bounds.Width / widthImage;
                                widthImage = bounds.Width;
                            }

                            Rectangle imageRect = new Rectangle(bounds.X, heightCurrent, widthImage, heightImage);
                            content_In.Graphics.DrawImage(this.ContainerPrint, imageRect);
                            heightCurrent += heightImage;
                        }

                        // The image is shrunk rather than moved to another page, so once the last
                        // row is printed this call reports no further page.
                        heightConsumed_In_Out = heightCurrent - bounds.Top;
                        return false;
                    }
                }
            }

            // With no content nothing is drawn and no further page is requested.
            heightConsumed_In_Out = 0;
            return false;
        }

        /// <summary>
        /// ノードを再帰的に印刷用データへ変換する処理
        /// </summary>
        /// <param name="instanceEditor_In">インスタンスのエディタ</param>
        /// <param name="contentName_In">データ要素名</param>
        /// <param name="contentData_In">印刷用データ</param>
        /// <param name="identifier_In">識別子</param>
        /// <param name="auxiliary_In">IParameterSet(補助データ)</param>
        internal void FormattingContent(IConnectorEditor instanceEditor_In, IParameter contentName_In, IDataElement2 contentData_In, string identifier_In, IParameterSet auxiliary_In)
        {
            //印刷データ
            string printValue = contentData_In.Value;
            string printName = contentData_In.VisibleName;
            string printDefaultValue = contentData_In.DefaultValue;
            string printUnit = contentData_In.Unit;
            string printDescription = contentData_In.Description;

            // This stays null unless a plugin supplies a base type, and the type cell below then
            // falls back to the element's own type.
            string printBaseType = null;

            //印刷拡張(DevePlugin)がある場合
            if (this.factorys != null)
            {
                // Each factory that accepts the device and parameter set rewrites the cell texts
                // in turn, receiving the previous factory's result, so the changes chain. The base
                // type instead always starts from the element's own BaseType, so the last
                // accepting factory decides it.
                foreach (IDeviceParameterPrintFactory pluginObj in this.factorys)
                {
                    if (pluginObj.ChangeDevicePrintParameters(instanceEditor_In.ConnectorEditorFrame.GetAssociatedDeviceObject(false), auxiliary_In))
                    {
                        printValue = pluginObj.Value(contentName_In, contentData_In, printValue);
                        printName = pluginObj.VisibleName(contentName_In, contentData_In, printName);
                        printDefaultValue = pluginObj.DefaultValue(contentName_In, contentData_In, printDefaultValue);
                        printUnit = pluginObj.Unit(contentName_In, contentData_In, printUnit);
                        printDescription = pluginObj.Description(contentName_In, contentData_In, printDescription);

                        if (contentData_In.HasBaseType)
                        {
                            printBaseType = pluginObj.BaseType(contentName_In, contentData_In, contentData_In.BaseType);
                        }
                    }
                }
            }

            List<string> pageLine = new List<string>();

            //名称
            pageLine.Add(identifier_In + printName);
            // The row is stored before its remaining cells are added, and later additions go into
            // the same list. Any continuation rows that FormattingValue appends therefore come
            // after this row and print below it.
            this.printContent.Add(pageLine);

            //型
            if (contentData_In.HasBaseType)
            {
                // A null or empty type from a plugin falls back to the element's BaseType.
                if (string.IsNullOrEmpty(printBaseType))
                {
                    printBaseType = contentData_In.BaseType;
                }

                pageLine.Add(printBaseType);
            }
            else
            {
                // Untyped elements still get an empty type cell, so the later cells stay in their
                // columns.
                pageLine.Add(string.Empty);
            }

            //連結する識別子を更新
            identifier_In = identifier_In + this.division;

            //値
            pageLine = this.FormattingValue(pageLine, printValue, contentData_In);
            //初期値
            pageLine = this.FormattingValue(pageLine, printDefaultValue, contentData_In);

            //単位
            pageLine.Add(printUnit);
            //説明
            pageLine.Add(printDescription);

            // A leaf ends here with six cells: name, type, value, default value, unit and
            // description.
            if (!contentData_In.HasSubElements) //下層がない場合
            {
                return;
            }

            //連結する識別子を更新
            string addIdentifier = identifier_In + this.division;

            //下層へ
            foreach (IDataElement2 data in contentData_In.SubElements)
            {
                // Children are indented by two more separators than their parent, six spaces per
                // level: a top-level name has no prefix, its children have 6 spaces and theirs
                // have 12. Every child keeps the same top-level IParameter, and that is what the
                // plugins receive.
                this.FormattingContent(instanceEditor_In, contentName_In, data, addIdentifier, auxiliary_In);
            }
        }

        /// <summary>
        /// 値を処理する
        /// </summary>
        /// <param name="page_In_Out">ページの一行分</param>
        /// <param name="value_In">値</param>
        /// <param name="auxiliary_In">IDataElement(補助データ)</param>
        private List<string> FormattingValue(List<string> page_In_Out, string value_In, IDataElement2 auxiliary_In)
        {
            // Only a typed leaf with a non-empty value prints it, and anything else gets an empty
            // cell so the row keeps six cells.
            if (auxiliary_In.HasBaseType && !string.IsNullOrEmpty(value_In) && !auxiliary_In.HasSubElements)
            {
                // Values over 1000 characters are cut into 20-character pieces. The first piece
                // goes into this row, and each further piece gets its own row in the same column.
                // For example, 1005 characters make 51 pieces: 1 inline and 50 extra rows.
                if (value_In.Length > 1000)
                {//1000超過

                    //変数
                    string valueSubstring = null;
                    int loopnumber = 0;
                    int length = 0;

                    //Substringのループ
                    for (int i = 0; this.OneIndexed(i) <= value_In.Length; i += loopnumber)
                    {
                        // The loop runs while i is below the length. Each step takes the remaining
                        // count capped at 20, so the last piece is shorter, for example 5
                        // characters at i = 1000 for a 1005-character value.
                        length = value_In.Length - i;

                        if (length > 20)
                        {//20超過
                            loopnumber = 20;
                        }
                        else
                        {//20以下
                            loopnumber = length;
                        }

                        //Substring 実施
                        valueSubstring = value_In.Substring(i, loopnumber);

                        //先頭は値欄へ定義
                        if (i == 0)
                        {
                            // The first piece is added before any continuation row is built,
                            // because those rows place their piece at index page_In_Out.Count - 1,
                            // which is then this piece's column: 2 for the value call and 3 for
                            // the default value call.
                            page_In_Out.Add(valueSubstring);
                        }
                        //後続は...
                        else
                        {
                            //次行へ
                            this.printContent.Add(Enumerable.Range(0, 6).Select(n => n == page_In_Out.Count - 1 ? valueSubstring : string.Empty).ToList());
                        }
                    }
                }
                else
                {//1000以下
                    // Up to 1000 characters the value stays whole, and its cell wraps when
                    // printed.
                    page_In_Out.Add(value_In);
                }
            }
            else
            {
                page_In_Out.Add(string.Empty);
            }

            // The list that was passed in is returned, with exactly one cell added to it.
            return page_In_Out;
        }

        /// <summary>
        /// インデックスを0始まりから1始まりへ変換します
        /// </summary>
        /// <param name="indexZeroIndexed_In">0始まりのインデックス</param>
        /// <returns>1始まりのインデックス</returns>
        private int OneIndexed(int indexZeroIndexed_In)
        {
            //変数
            int indexOneIndexed = 0;

            //終了判定
            if (indexZeroIndexed_In == int.MaxValue)
            {//表現限界
                // This throws instead of letting int.MaxValue wrap around to a negative index.
                throw new OverflowException();
            }

            //変換
            indexOneIndexed = indexZeroIndexed_In + 1;

            return indexOneIndexed;
        }

        /// <summary>
        /// インデックスを1始まりから0始まりへ変換します
        /// </summary>
        /// <param name="indexOneIndexed_In">1始まりのインデックス</param>
        /// <returns>0始まりのインデックス</returns>
        private int ZeroIndexed(int indexOneIndexed_In)
        {
            //変数
            int indexZeroIndexed = 0;

            //終了判定
            if (indexOneIndexed_In == int.MinValue)
            {//表現限界
                // This throws instead of letting int.MinValue wrap around to int.MaxValue.
                throw new OverflowException();
            }

            //変換
            indexZeroIndexed = indexOneIndexed_In - 1;

            return indexZeroIndexed;
        }
    }
}
