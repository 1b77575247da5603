/*
 * Edits a bool cell in a CheckBox bound through its Checked property. When the cell is not being
 * edited, a check box is painted instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObmeMex.Components
{
    /// <summary>A DataGrid column of bool values, shown and edited as a check box.</summary>
    public class DataGridCustomCheckBoxColumn : DataGridCustomColumnBase
    {
        protected override Control CreateHostedControl()
        {
            return new CheckBox { CheckAlign = ContentAlignment.MiddleCenter };
        }

        protected override string GetBoundPropertyName()
        {
            return "Checked";
        }

        protected override void PaintValue(Graphics g, Rectangle bounds, object value, Brush foreBrush)
        {
            // Null and DBNull fall back to the base drawing, which shows the column's NullText.
            if (value == null || value is DBNull)
            {
                base.PaintValue(g, bounds, value, foreBrush);
                return;
            }
            // The box side is at most 13 pixels and leaves a margin; for example, a 40x18 cell
            // gives min(13, 18-2) = 13.
            var size = Math.Min(13, Math.Min(bounds.Width, bounds.Height) - 2);
            var x = Alignment == HorizontalAlignment.Center ? bounds.X + (bounds.Width - size) / 2
                : Alignment == HorizontalAlignment.Right ? bounds.Right - size - 1 : bounds.X + 1;
            // Convert.ToBoolean also accepts other convertible values, so 1 draws a checked box
            // and 0 an empty one.
            ControlPaint.DrawCheckBox(g, x, bounds.Y + (bounds.Height - size) / 2, size, size,
                Convert.ToBoolean(value) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }
}
