/*
 * Draws cells of the alarm instance table. Columns 1 and 2 show the adapter's icon followed by its
 * truncated name, and then the problem indicator. The other columns go straight to
 * DrawCellProblemIndicating. ExistsProblem decides per column whether the indicator applies and,
 * for column 2, whether the icon is drawn. For column 1 it reports true when the row offers two or
 * more template alternatives.
 */
using System.Collections.Generic;
using _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Adapter;
using _3S.ElreVia.AlarmConfigurationEditors.Common.Renderer;
using _3S.ElreVia.Controls.Controls;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.AlarmConfigurationEditors.AlarmManager.Renderer
{
    #region AlarmGroupTreeTableViewRenderer

    internal sealed class AlarmGroupTreeTableViewRenderer : ProblemIndicatingTreeTableViewRenderer
    {
        #region Constructors

        internal AlarmGroupTreeTableViewRenderer(int iMinWidth, bool bDisabled) : base(iMinWidth, bDisabled) { }

        internal AlarmGroupTreeTableViewRenderer(int iMinWidth, bool bDisabled, Bitmap icon) : base(iMinWidth, bDisabled, icon) { }

        #endregion

        #region Methods

        protected override bool ExistsProblem(TreeTableViewNode node, int nColumnIndex)
        {
            if (nColumnIndex == 2)
            {
                // A column-2 value that is not an IAlarmGroupAdapter counts as a problem, as does
                // an adapter whose Available is false.
                if (!(node.CellValues[nColumnIndex] is IAlarmGroupAdapter agt))
                    return true;
                return !agt.Available;
            }
            else if(nColumnIndex == 1)
            {
                // Show ProblemIndikator, if alarmgroupTemplate is editable.
                List<IMetaObjectStub> listProperty = ((node.View.GetModelNode(node)) as InstanceAlarmNodeBase).OptionalAlarmGroupTemplates;
                if (listProperty == null || listProperty.Count <= 1)
                {
                    return false;
                }

                return true;
            }
            else
                return true;
        }

        public override void DrawCell(TreeTableViewNode node, int nColumnIndex, Graphics g)
        {
            if (nColumnIndex == 2)
            {
                TreeTableView view = node == null ? null : node.View;
                if (view != null && g != null)
                {
                    this.DrawCellAlarmGroup(node, nColumnIndex, g, view, false);
                }
            }
            else if (nColumnIndex == 1)
            {
                TreeTableView view = node == null ? null : node.View;
                if (view != null && g != null)
                {
                    this.DrawCellAlarmGroup(node, nColumnIndex, g, view, true);
                }
            }
            else
                this.DrawCellProblemIndicating(node, nColumnIndex, g);

        }

        /// <summary>
        /// A cell whose value is not an IAlarmGroupAdapter gets only the problem indicator, without
        /// icon or text.
        /// </summary>
        private void DrawCellAlarmGroup(TreeTableViewNode node, int nModelColumnIndex, Graphics g, TreeTableView view, bool iconAtProblem)
        {
            if (node.CellValues[nModelColumnIndex] is IAlarmGroupAdapter value)
            {
                var r = node.GetBounds(nModelColumnIndex, CellBoundsPortion.Content);

                Icon icon = null;
                // Column 1 passes iconAtProblem true and always gets its icon; column 2 loses its
                // icon while ExistsProblem is true, and its text then starts at the left edge.
                if (iconAtProblem || !this.ExistsProblem(node, nModelColumnIndex))
                {
                    icon = value.Icon;
                }

                // The brush is disposed when drawing ends, so one is created for every cell drawn.
                using (var brushForeColor = this.GetForeColorBrush(node, nModelColumnIndex))
                {
                    var strText = this.GetTruncatedText(view, node, nModelColumnIndex, r.Width);

                    if (icon == null)
                    {
                        g.DrawString(strText, view.Font, brushForeColor, r.Left, r.Top);
                    }
                    else
                    {
                        g.DrawIcon(icon, r.Left, r.Top);
                        // The text is shifted right by the icon's width; with a 16-pixel icon it
                        // starts at r.Left + 16.
                        g.DrawString(strText, view.Font, brushForeColor, r.Left + icon.Size.Width, r.Top);
                    }
                }
                // The indicator is drawn after the icon and text, so it lies on top of them.
                DrawCellProblemIndicating(node, nModelColumnIndex, g);
            }
            else
            {
                DrawCellProblemIndicating(node, nModelColumnIndex, g);
            }
        }

        protected override string ConvertToString(object value)
        {
            if (!(value is IAlarmGroupAdapter))
                return base.ConvertToString(value);
            // Adapter values are shown by their Name; all other values use the base conversion.
            return ((IAlarmGroupAdapter)value).Name;
        }

        protected override Brush GetForeColorBrush(TreeTableViewNode node, int nColumnIndex)
        {
            if (nColumnIndex == 1)
            {
                // Column 1 always uses the normal fore color, even though ExistsProblem reports
                // true for it whenever the template is editable.
                return GetForeColorBrushNormal(node, nColumnIndex);
            }
            else
            {
                return base.GetForeColorBrush(node, nColumnIndex);
            }
            
        }

        #endregion
    }

    #endregion
}
