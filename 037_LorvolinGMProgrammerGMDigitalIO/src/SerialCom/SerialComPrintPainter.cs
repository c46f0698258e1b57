/*
 * Prints a connector's parameter table, optionally followed by an image. The constructor walks the
 * connector's host parameters and turns each one into rows of text in printContent;
 * FormattingContent recurses into sub-elements and lets any active print factories rewrite each
 * cell. PrintPage, called once per page, measures column widths on its first call, draws rows
 * until the page is full, and keeps indexLineLast between calls so the next page resumes at the
 * first row that did not fit. When every row has been drawn, ContainerPrint is drawn below the
 * last row, scaled to fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using _3S.ElreVia.Core.Printing;
using _3S.ElreVia.Core.ComponentModel;
using _3S.ElreVia.DeviceEditor;
using _3S.ElreVia.DeviceObject;
using Lorvolin.GMProgrammer.GMCommon.Properties;

namespace Lorvolin.GMProgrammer.GMDigitalIO.SerialCom
{
	/// <summary>
	/// 印刷タスク
	/// </summary>
	internal class SerialComPrintPainter : IPrintPainterEx
	{
        /// <summary>
        /// 印刷内容格納場所
        /// </summary>
        private List<List<String>> printContent = new List<List<String>>();

        /// <summary>
        /// 列ごとの最大幅
        /// </summary>
        private List<double> widthMaxLine = new List<double>();

        /// <summary>
        /// 仕切り文字列
        /// </summary>
        private readonly string division = "   ";

        /// <summary>
        /// 最後の行の文字列インデックス
        /// </summary>
        private int indexLineLast = 0;

        /// <summary>
        /// ファクトリ
        /// </summary>
        private IEnumerable<IDeviceParameterPrintFactory> factorys = (new Lazy<DependencyBag>(() => new DependencyBag())).Value.ProviderFactoryParameterPrint?.Create();
		/// <summary>
		/// 印刷するコンテナイメージ
		/// </summary>
		internal Image ContainerPrint { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="instanceEditor_In">コネクタエディタからの呼び出し(HSC)</param>
		/// <param name="filter_In">HSCパラメータフィルタ</param>
		internal SerialComPrintPainter(IConnectorEditor instanceEditor_In, HideParameterDelegate filter_In)
		{
            // The connector is looked up through the editor frame; if it or its host parameter set
            // is missing, nothing is collected and PrintPage later prints nothing.
            IParameterSet paramSet = instanceEditor_In.ConnectorEditorFrame.GetConnector(instanceEditor_In.ConnectorId, false)?.HostParameterSet;

            if (paramSet == null)
            {
                return;
            }

            bool beCreateTitle = false;
            foreach (IParameter param in paramSet)
            {
                IDataElement2 subElementData;

                // The filter receives the parameter id as an int; a true result skips that
                // parameter.
                if (filter_In != null && filter_In(Convert.ToInt32(param.Id), null))
                {
                    continue;
                }

                // Only parameters without a channel type and with some access right are printed.
                if (param.ChannelType != ChannelType.None)
                {
                    continue;
                }
                if (param.GetAccessRight(false) == AccessRight.None)
                {
                    continue;
                }

                // The title row and the six-column header row are added once, just before the
                // first parameter that passes the checks, so a set with no printable parameters
                // yields no rows at all.
                if (!beCreateTitle)
                {
                    beCreateTitle = true;
                    printContent.Add(new List<String>() { Resources.Print_Parameters });
                    printContent.Add(new List<String>() { Resources.Print_Parameter_Name, Resources.Print_Parameter_TypeTab, Resources.Print_Parameter_ValueTab, Resources.Print_Parameter_DefaultValueTab, Resources.Print_Parameter_UnitTab,
					Resources.Print_Parameter_DescriptionTab });
                }

				subElementData = param as IDataElement2;

                // Parameters that are not IDataElement2 still trigger the header but add no row.
                if (subElementData != null)
                {
                    FormattingContent(instanceEditor_In, param, subElementData, string.Empty, paramSet);
                }
            }
		}

        /// <summary>
        /// 1始まりから0始まりへの変換
        /// </summary>
        /// <param name="indexOneIndexed_In">1始まり</param>
        /// <returns>0始まり</returns>
        private int ZeroIndexed(int indexOneIndexed_In)
        {
            // Throws OverflowException at int.MinValue instead of letting the subtraction wrap
            // around.
            int ret = 0;

            if (indexOneIndexed_In == int.MinValue)
            {
                throw new OverflowException();
            }

            ret = indexOneIndexed_In - 1;

            return ret;
        }

        /// <summary>
        /// 0始まりから1始まりへの変換
        /// </summary>
        /// <param name="indexZeroIndexed_In">0始まり</param>
        /// <returns>1始まり</returns>
        private int OneIndexed(int indexZeroIndexed_In)
        {
            // Throws OverflowException at int.MaxValue instead of letting the addition wrap
            // around.
            int ret = 0;

            if (indexZeroIndexed_In == int.MaxValue)
            {
                throw new OverflowException();
            }

            ret = indexZeroIndexed_In + 1;

            return ret;
        }

		/// <summary>
		/// 印刷する文字の整形
		/// </summary>
        /// <param name="instanceEditor_In">コネクタエディタからの呼び出し(HSC)</param>
        /// <param name="contentName_In">コンテンツ名</param>
        /// <param name="contentData_In">パラメータデータ</param>
        /// <param name="identifier_In">識別子</param>
        /// <param name="auxiliary_In">付属</param>
        internal void FormattingContent(IConnectorEditor instanceEditor_In, IParameter contentName_In, IDataElement2 contentData_In, string identifier_In, IParameterSet auxiliary_In)
		{
            string value = null;
            string defaultValue = null;
            String description;
            String unit;
            String visibleName;
            String newBaseType = null;

            // For enumerations, both the value and the default are shown by their visible names;
            // the default is looked up from its raw value, and an unknown default prints as an
            // empty cell.
            if (contentData_In.IsEnumeration)
            {
                value = contentData_In.EnumerationValue.VisibleName;

                int dummy = 0;
                IEnumerationValue enumeValue = ((IEnumerationDataElement)contentData_In).GetEnumerationValue(contentData_In.DefaultValue, out dummy);

                if (enumeValue == null)
                {
                    defaultValue = string.Empty;
                }
                else
                {
                    defaultValue = enumeValue.VisibleName;
                }
            }
            else
            {
                value = contentData_In.Value;
                defaultValue = contentData_In.DefaultValue;
            }

            description = contentData_In.Description;
            unit = contentData_In.Unit;
			// The name column starts out as the element's name; a factory may replace it.
			visibleName = contentData_In.VisibleName;

			// Factories are applied in order, and each receives the previous factory's result, so
			// a later factory can override an earlier one. Only factories that report true for
			// this device object and parameter set take part.
			if (factorys != null)
			{
				foreach (IDeviceParameterPrintFactory factory in factorys)
				{
					if (factory.ChangeDevicePrintParameters(instanceEditor_In.ConnectorEditorFrame.GetAssociatedDeviceObject(false), auxiliary_In))
					{
						value = factory.Value(contentName_In, contentData_In, value);
						visibleName = factory.VisibleName(contentName_In, contentData_In, visibleName);
						defaultValue = factory.DefaultValue(contentName_In, contentData_In, defaultValue);
						unit = factory.Unit(contentName_In, contentData_In, unit);
						description = factory.Description(contentName_In, contentData_In, description);
                        // A factory is asked for a base type only when the element has one.
                        if (contentData_In.HasBaseType)
                        {
                            newBaseType = factory.BaseType(contentName_In, contentData_In, contentData_In.BaseType);
                        }
					}
				}
			}

            List<string> stringLine;

			stringLine = new List<String>();
			// The row is added to printContent before its cells are filled, because
			// FormattingValue may append continuation rows for long values, and these must follow
			// this row.
			stringLine.Add(identifier_In + visibleName);
			printContent.Add(stringLine);
            if (contentData_In.HasBaseType)
            {
                // An empty or null base type from a factory falls back to the element's own base
                // type.
                if (String.IsNullOrEmpty(newBaseType))
                {
                    newBaseType = contentData_In.BaseType;
                }
                stringLine.Add(newBaseType);
            }
            else
            {
                stringLine.Add(string.Empty);
            }
            // The columns are name, type, value, default, unit and description, in the same order
            // as the header row.
            identifier_In = identifier_In + division;
            stringLine = FormattingValue(stringLine, value, contentData_In);
            stringLine = FormattingValue(stringLine, defaultValue, contentData_In);
            stringLine.Add(unit);
			stringLine.Add(description);

			// Sub-elements are printed after their parent, one level of indentation deeper,
			// recursively to any depth.
			if (!contentData_In.HasSubElements)
				return;

            String identifier;
            identifier = identifier_In + division;
			foreach (IDataElement2 dataItem in contentData_In.SubElements)
            {
                FormattingContent(instanceEditor_In, contentName_In, dataItem, identifier, auxiliary_In);
            }
        }

        /// <summary>
        /// ページの印刷
        /// </summary>
        /// <param name="content_In">印刷情報</param>
        /// <param name="heightConsumed_In_Out">出力</param>
        /// <returns>続きのページがあればtrue</returns>
        bool IPrintPainterEx.PrintPage(IPrintContext content_In, out int heightConsumed_In_Out)
        {
            // With no collected rows, the painter reports nothing drawn and no further page.
            heightConsumed_In_Out = 0;
            if (printContent.Count <= 0)
            {
                heightConsumed_In_Out = 0;
                return false;
            }
            using (Font defaultFont = new Font(FontFamily.GenericSansSerif, 8.25F))
            {
                using (Font headerFont = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold))
                {
                    Font fontParameter = defaultFont;
                    Boolean bChangeHeaderFont = false;

                    StringFormat stringFormat = new StringFormat();
                    Rectangle containerForString = content_In.ThisPageRect;
                    int itemOnceWidth = 0;
                    Size stringSize = new Size();
                    // Column widths are measured only on the first call, while indexLineLast is
                    // still 0, and are reused for every later page. Each column gets the widest
                    // text measured in it plus 10, and the list grows whenever a row has more
                    // cells than any row before.
                    if (indexLineLast == 0)
                    {
                        foreach (List<String> rowItems in printContent)
                        {
                            stringSize = new Size();
                            itemOnceWidth = 0;
                            foreach (String item in rowItems)
                            {
                                stringSize = content_In.Graphics.MeasureString(item, fontParameter, containerForString.Width, stringFormat).ToSize();
                                if (OneIndexed(itemOnceWidth) > widthMaxLine.Count)
                                {
                                    widthMaxLine.Add(0);
                                }
                                if (stringSize.Width + 10 > widthMaxLine[itemOnceWidth])
                                {
                                    widthMaxLine[itemOnceWidth] = stringSize.Width + 10;
                                }
                                itemOnceWidth++;
                            }
                        }
                        // When the columns are wider than the page, columns at or below an average
                        // width keep their size and the remaining width is split evenly among the
                        // wider ones. For example, on a 600-wide page with widths 100, 100, 100,
                        // 400, 300, the average is 600 / 4 = 150; the three narrow columns leave
                        // 300, so the two wide columns get 150 each, for a total of 600.
                        if (widthMaxLine.Sum() > containerForString.Width)
                        {
                            double newWidth = containerForString.Width;
                            int moreThanCount = 0;
                            itemOnceWidth = 0;
                            for (; OneIndexed(itemOnceWidth) <= widthMaxLine.Count; itemOnceWidth++)
                            {
                                double averageWidth = containerForString.Width / ZeroIndexed(widthMaxLine.Count);
                                if (widthMaxLine[itemOnceWidth] <= averageWidth)
                                {
                                    newWidth -= Convert.ToSingle(widthMaxLine[itemOnceWidth]);
                                }
                                else
                                {
                                    moreThanCount += 1;
                                }
                            }
                            double averageWidthNew = newWidth / moreThanCount;
                            itemOnceWidth = 0;
                            for (; OneIndexed(itemOnceWidth) <= widthMaxLine.Count; itemOnceWidth++)
                            {
                                double averageWidthOld = containerForString.Width / (widthMaxLine.Count - 1);
                                if (widthMaxLine[itemOnceWidth] > averageWidthOld)
                                {
                                    widthMaxLine[itemOnceWidth] = averageWidthNew;
                                }
                            }
                        }
                    }

                    int y = containerForString.Top;
                    int maxHeight = 0;
                    int totalWidth;
                    // Rows are drawn from indexLineLast onward; because the loop advances the
                    // field itself, returning early keeps the position of the row that did not fit
                    // for the next page.
                    for (; OneIndexed(indexLineLast) <= printContent.Count; indexLineLast++)
                    {
                        List<String> rowItems = printContent[indexLineLast];
                        int startPoint = 0;
                        int endPoint = 0;
                        stringSize = new Size();
                        #region pretreatment
                        maxHeight = 0;
                        itemOnceWidth = 0;
                        // Each cell's right edge is the running sum of the column widths; the last
                        // cell of a row and any cell at the left edge stretch to the page width,
                        // and no edge may go past it. Each cell is measured at its own width to
                        // find the row height.
                        foreach (String item in rowItems)
                        {
                            if (OneIndexed(itemOnceWidth) <= widthMaxLine.Count)
                            {
                                endPoint += Convert.ToInt32(widthMaxLine[itemOnceWidth]);
                            }
                            if (endPoint == 0 || OneIndexed(itemOnceWidth) == rowItems.Count)
                            {
                                endPoint = containerForString.Width;
                            }
                            if (endPoint > containerForString.Width)
                            {
                                endPoint = containerForString.Width;
                            }
                            stringSize = content_In.Graphics.MeasureString(item, fontParameter, endPoint - startPoint, stringFormat).ToSize();
                            // If any cell of the row would cross the page bottom, the whole row is
                            // left for the next page, and true reports that another page is
                            // needed.
                            if (y + stringSize.Height > containerForString.Bottom)
                            {
                                heightConsumed_In_Out = y - containerForString.Top;
                                return true;
                            }
                            if (stringSize.Height > maxHeight)
                            {
                                maxHeight = stringSize.Height;
                            }
                            itemOnceWidth++;
                            startPoint = endPoint;
                        }
                        #endregion

                        #region draw
                        totalWidth = 0;
                        itemOnceWidth = 0;
                        endPoint = 0;
                        foreach (String item in rowItems)
                        {
                            // Rows with a single cell, such as the title rows, are drawn in the
                            // bold header font; the font switches back for rows with more cells.
                            if (rowItems.Count == 1)
                            {
                                if (!bChangeHeaderFont)
                                {
                                    fontParameter = headerFont;
                                    bChangeHeaderFont = true;
                                }
                            }
                            else
                            {
                                if (bChangeHeaderFont)
                                {
                                    fontParameter = defaultFont;
                                    bChangeHeaderFont = false;
                                }
                            }
                            if (OneIndexed(itemOnceWidth) <= widthMaxLine.Count)
                            {
                                endPoint += Convert.ToInt32(widthMaxLine[itemOnceWidth]);
                            }
                            if (endPoint == 0 || OneIndexed(itemOnceWidth) == rowItems.Count)
                            {
                                endPoint = containerForString.Width;
                            }
                            if (endPoint > containerForString.Width)
                            {
                                endPoint = containerForString.Width;
                            }
                            // The cell rectangle runs from the previous cell's right edge to this
                            // one's and uses the row's tallest measured height, so cells in one
                            // row share a baseline height.
                            content_In.Graphics.DrawString(item, fontParameter, Brushes.Black, new Rectangle(containerForString.X + totalWidth, y, endPoint - totalWidth, maxHeight), stringFormat);
                            itemOnceWidth++;
                            totalWidth = endPoint;
                        }
                        #endregion

                        y += maxHeight;
                    }

                    // The image is drawn only after all rows have been drawn, directly below the
                    // last one.
                    if (printContent.Count == indexLineLast)
                    {
                        if (ContainerPrint != null)
                        {
                            Int32 heightPrint = ContainerPrint.Height;
                            Int32 widthPrint = ContainerPrint.Width;

                            // Compares against the bottom edge of the page. When
                            // it applies, the image shrinks to the remaining space with its aspect
                            // ratio kept; for example 400x200 with 100 left becomes 200x100.
                            if (heightPrint + y > containerForString.Bottom)
                            {
                                widthPrint = widthPrint * (containerForString.Bottom - y) / heightPrint;
                                heightPrint = (containerForString.Bottom - y);
                            }
                            // A second shrink keeps the image within the page width, again keeping
                            // the aspect ratio; for example 800x200 on a 600-wide page becomes
                            // 600x150.
                            if (widthPrint > containerForString.Width)
                            {
                                heightPrint = heightPrint * containerForString.Width / widthPrint;
                                widthPrint = containerForString.Width;
                            }
                            Rectangle pMemoryContainer = new Rectangle(containerForString.X, y, widthPrint, heightPrint);
                            content_In.Graphics.DrawImage(ContainerPrint, pMemoryContainer);

                            y += heightPrint;
                        }
                    }

                    heightConsumed_In_Out = y - containerForString.Top;
                    // False tells the caller there is no further page to print.
                    return false;
                }
            }
        }

        /// <summary>
        /// 値の整形
        /// </summary>
        /// <param name="page_In_Out">1行</param>
        /// <param name="value_In">値</param>
        /// <param name="auxiliary_In">データ要素</param>
        /// <returns>1行</returns>
        private List<string> FormattingValue(List<string> page_In_Out, string value_In, IDataElement2 auxiliary_In)
		{
			// A value is printed only for elements that have a base type, no sub-elements and a
			// non-empty value; any other case adds an empty cell so the later columns stay in
			// place.
			if (auxiliary_In.HasBaseType && !String.IsNullOrEmpty(value_In) && !auxiliary_In.HasSubElements)
			{
                // Values longer than 1000 characters are cut into pieces of at most 20 characters.
                // The first piece fills this row's cell, and each later piece becomes a new row
                // appended to printContent with the piece in the third column and the other cells
                // empty.
                if (value_In.Length > 1000)
				{
                    string defaultValue = null;
                    int skipCharacters = 0;
                    int takeCount = 0;
                    for (; OneIndexed(skipCharacters) < value_In.Length; skipCharacters += takeCount)
                    {
                        takeCount = value_In.Length - skipCharacters;

                        if (takeCount > 20)
                        {
                            takeCount = 20;
                        }
                        defaultValue = value_In.Substring(skipCharacters, takeCount);
                        if (skipCharacters == 0)
                        {
                            page_In_Out.Add(defaultValue);
                        }
                        else
                        {
                            printContent.Add(new List<string>() { string.Empty, string.Empty, defaultValue, string.Empty, string.Empty });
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

        /// <summary>
        /// 依存
        /// </summary>
        internal class DependencyBag : IDependencyInjectable
		{
			/// <summary>
			/// デフォルトコンストラクタ
			/// </summary>
			public DependencyBag()
			{
				// Fills the properties marked for injection; because the provider is optional, it
				// may stay null, and then the factory list in the outer class is null and no
				// factory is applied.
				ComponentModel.Singleton.InjectDependencies(this, this.GetType());
			}

			/// <summary>
			/// ファクトリープロパティ
			/// </summary>
			[InjectMultipleInstances(Optional = true)]
			public IMultipleInstancesProvider<IDeviceParameterPrintFactory> ProviderFactoryParameterPrint { get; private set; }

			/// <summary>
			/// Interface IDependencyInjectableの実装に対するDefault-Member
			/// </summary>
			void IDependencyInjectable.InjectionComplete()
			{
			}
		}
    }
}
