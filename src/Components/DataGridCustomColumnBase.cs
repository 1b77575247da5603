/*
 * Lets a DataGrid column edit its cells in a real control. The grid calls Edit, which places the
 * lazily created hosted control over the cell and loads the row's value into the property named by
 * GetBoundPropertyName. Commit reads that property back, converts it to the bound property's type
 * and writes it to the row; Abort and ConcedeFocus only hide the control. _editRow ties a commit
 * to the row opened for editing. Cells are painted by the column itself, so the control is visible
 * only during an edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObmeMex.Components
{
    /// <summary>
    /// A DataGrid column that edits its cell in a hosted control (a check box, a numeric up-down, ...): the control
    /// is laid over the cell being edited, and its bound property is written back to the row on commit.
    /// </summary>
    public abstract class DataGridCustomColumnBase : DataGridColumnStyle
    {
        /// <summary>
        /// Created on first use of HostedControl and reused for every row; Edit adds it to the
        /// grid.
        /// </summary>
        private Control _hostedControl;
        /// <summary>
        /// The row being edited, or -1 when no edit is open; Commit writes back only for this row.
        /// </summary>
        private int _editRow = -1;

        /// <summary>The grid that shows the hosted control.</summary>
        public DataGrid Owner { get; set; }

        /// <summary>The format of the values shown (for IFormattable values).</summary>
        public string Format { get; set; }

        protected Control HostedControl
        {
            get
            {
                if (_hostedControl == null)
                {
                    // It starts hidden, so adding it to the grid shows nothing until Edit
                    // positions it.
                    _hostedControl = CreateHostedControl();
                    _hostedControl.Visible = false;
                }
                return _hostedControl;
            }
        }

        protected abstract Control CreateHostedControl();

        /// <summary>The property of the hosted control that holds the cell's value.</summary>
        protected abstract string GetBoundPropertyName();

        protected virtual string GetText(object value)
        {
            if (value == null || value is DBNull) return NullText;
            var formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(Format)) return formattable.ToString(Format, null);
            return value.ToString();
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            // A read-only column, a read-only cell or an off-screen cell opens no editor and
            // leaves _editRow untouched.
            if (ReadOnly || readOnly || !cellIsVisible) return;
            // Owner, when set, takes precedence over the table style's grid; with neither, there
            // is nowhere to host the control.
            var grid = Owner ?? (DataGridTableStyle == null ? null : DataGridTableStyle.DataGrid);
            if (grid == null) return;

            var control = HostedControl;
            if (control.Parent != grid) grid.Controls.Add(control);
            // The value is loaded before the control becomes visible, so the previous row's value
            // never shows.
            SetHostedValue(GetColumnValueAtRow(source, rowNum));
            control.Bounds = bounds;
            control.Visible = true;
            control.BringToFront();
            control.Focus();
            _editRow = rowNum;
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // A commit for a row not opened here, or after the edit closed, reports success
            // without touching the data.
            if (_editRow < 0 || _editRow != rowNum) return true;
            try
            {
                var value = GetHostedValue();
                var property = PropertyDescriptor;
                // Converts only when the types differ, and targets the underlying type of a
                // nullable property; for example, a decimal into an int? property becomes an int.
                if (property != null && value != null && !property.PropertyType.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
                SetColumnValueAtRow(dataSource, rowNum, value);
            }
            catch (Exception)
            {
                // Any failure to convert or write returns false and leaves the control shown with
                // _editRow set, so the value can be corrected.
                return false;
            }
            HideHostedControl();
            Invalidate();
            return true;
        }

        protected override void Abort(int rowNum)
        {
            HideHostedControl();
            Invalidate();
        }

        protected override void ConcedeFocus()
        {
            // Hiding also clears _editRow, so a later Commit for that row writes nothing back.
            HideHostedControl();
            base.ConcedeFocus();
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // Adds 4 pixels each way to the measured text; for example, 30.2x13.1 rounds up to
            // 31x14 and becomes 35x18.
            var size = Size.Ceiling(g.MeasureString(GetText(value), DataGridTableStyle.DataGrid.Font));
            return new Size(size.Width + 4, size.Height + 4);
        }

        protected override int GetMinimumHeight()
        {
            // Font height plus 4, using the default font while the column is not attached to a
            // grid.
            return (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null ? DataGridTableStyle.DataGrid.Font.Height : Control.DefaultFont.Height) + 4;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return GetMinimumHeight();
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            // The brushes are made from the table style's colours on each paint and disposed right
            // after.
            using (var back = new SolidBrush(DataGridTableStyle.BackColor))
            using (var fore = new SolidBrush(DataGridTableStyle.ForeColor))
            {
                Paint(g, bounds, source, rowNum, back, fore, alignToRight);
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // The background is filled first, so the value is drawn over a cleared cell.
            g.FillRectangle(backBrush, bounds);
            PaintValue(g, bounds, GetColumnValueAtRow(source, rowNum), foreBrush);
        }

        /// <summary>Draws the value of a cell; the text of the value unless overridden.</summary>
        protected virtual void PaintValue(Graphics g, Rectangle bounds, object value, Brush foreBrush)
        {
            var font = DataGridTableStyle.DataGrid != null ? DataGridTableStyle.DataGrid.Font : Control.DefaultFont;
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                format.Alignment = Alignment == HorizontalAlignment.Center ? StringAlignment.Center
                    : Alignment == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                g.DrawString(GetText(value), font, foreBrush, bounds, format);
            }
        }

        protected virtual object GetHostedValue()
        {
            // Reads the bound property by name through TypeDescriptor, so a subclass only supplies
            // the name.
            return TypeDescriptor.GetProperties(HostedControl)[GetBoundPropertyName()].GetValue(HostedControl);
        }

        protected virtual void SetHostedValue(object value)
        {
            var property = TypeDescriptor.GetProperties(HostedControl)[GetBoundPropertyName()];
            // Null or DBNull resets the property where supported; otherwise it sets the type's
            // default, such as false for Checked.
            if (value == null || value is DBNull)
            {
                if (property.CanResetValue(HostedControl)) property.ResetValue(HostedControl);
                else property.SetValue(HostedControl, property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null);
                return;
            }
            // Other types are converted to the property's type; for example, an int 1 set into
            // Checked becomes true.
            if (!property.PropertyType.IsInstanceOfType(value))
                value = Convert.ChangeType(value, property.PropertyType);
            property.SetValue(HostedControl, value);
        }

        private void HideHostedControl()
        {
            // _editRow is cleared even when the control was never created or is already hidden.
            _editRow = -1;
            if (_hostedControl != null && _hostedControl.Visible)
                _hostedControl.Visible = false;
        }
    }
}
