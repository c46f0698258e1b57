/*
 * Defines a read-only grid column whose cells draw an optional 16×16 icon followed by text, both
 * read from a CellValue object stored as the cell's Value. The column installs
 * DataGridViewIconTextCell as its cell template. When painting, the cell lets the base text-box
 * cell draw the background and borders with empty text, then draws the icon and the string itself,
 * shifted right by CellValue.Tabs pixels. Font and colours come from the owning column's inherited
 * style, not from the cell style passed to Paint.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
    
namespace Lorvolin.GMProgrammer.GMRTEX.Commissioning.Column
{
    [ComVisible(true)]
    public class DataGridViewIconTextColumn : DataGridViewColumn
    {
        public DataGridViewIconTextColumn() : base()
        {
            // New rows copy this template, so every cell added under this column is a
            // DataGridViewIconTextCell that expects a CellValue as its Value.
            this.CellTemplate = new DataGridViewIconTextCell();
            this.ReadOnly = true;
        }
    }
    
    /// <summary>
    /// Value object a DataGridViewIconTextCell paints: Icon is optional, and a null TextValue is
    /// drawn as empty text.
    /// </summary>
    internal class CellValue
    {
        private string textValue = null;
        private Image icon = null;
        /// <summary>
        /// Horizontal pixel offset added to the cell's left edge before the icon or text is drawn.
        /// </summary>
        private int tabs = 0;
        public CellValue()
        {
                
        }
        
        public string TextValue
        {
            get 
            { 
                return textValue; 
            }
            set 
            { 
                textValue = value; 
            }
        }
        
        public System.Drawing.Image Icon
        {
            get 
            { 
                return icon; 
            }
            set 
            { 
                icon = value; 
            }
        }
        
        public int Tabs
        {
            get
            {
                return tabs;
            }
            set
            {
                tabs = value;
            }
        }

    }
        
    [ComVisible(false)]
    public class DataGridViewIconTextCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState, 
            object value, object formattedValue, string errorText, 
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, 
            DataGridViewPaintParts paintParts)
        {
            // A null Value paints nothing at all, not even the background and borders, because
            // base.Paint is skipped.
            if (value == null) return;
                
            // The direct cast throws if Value holds anything other than a CellValue.
            CellValue cellValue = (CellValue)value;
            DataGridViewIconTextColumn column = this.OwningColumn as DataGridViewIconTextColumn;
                
            // The formatted value is replaced by an empty string so the base cell draws the
            // background, borders and selection highlight without its own text, which would
            // overlap the text drawn below.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value,
                string.Empty, errorText, cellStyle, advancedBorderStyle,paintParts);
                
            int x = cellBounds.X + cellValue.Tabs ;
            // With an icon, the text shifts 25 pixels: a 5-pixel margin, then the 16-pixel icon,
            // then a gap. For example, with X=100 and Tabs=0, the icon is drawn at 105 and the
            // text at 125, and in a 22-pixel-high cell the icon top sits at Y+3.
            if (cellValue.Icon != null)
            {
                x += 5;
                graphics.DrawImage(cellValue.Icon, x,
                    cellBounds.Y + (cellBounds.Height - 16) / 2, 16, 16);
                x += 20;
            }

            // The text is drawn only when the owning column is a DataGridViewIconTextColumn,
            // because the font and colours are read from that column's InheritedStyle.
            if (column != null)
            {
                Font font = column.InheritedStyle.Font;
                string str = cellValue.TextValue;
                if (str == null)
                {
                    str = string.Empty;
                }
                SizeF size = graphics.MeasureString(str, font);
                // Y is relative to the cell top, so it centres the measured text height and has
                // cellBounds.Y added when drawing.
                PointF point = new PointF(x, ((float) cellBounds.Height - size.Height) / 2);
                Color color = column.InheritedStyle.ForeColor;
                // Selected cells use the column's selection fore colour so the text stays readable
                // on the selection background.
                if ((cellState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    color = column.InheritedStyle.SelectionForeColor;
                }
                using (var foreground = new SolidBrush(color))
                {
                    graphics.DrawString(str, font, foreground,
                                        point.X, cellBounds.Y + point.Y);
                }
            }
        }
    }
}
