/*
 * Grid column whose editing control is a short-format DateTimePicker. Cells bind through the
 * picker's Value property, and the column exposes the hosted control already cast to
 * DateTimePicker.
 */
using System.Windows.Forms;

namespace ObmeMex.Components
{
    public class DataGridCustomDateTimePickerColumn : DataGridCustomColumnBase
    {
        protected override Control CreateHostedControl()
        {
            return new DateTimePicker { Format = DateTimePickerFormat.Short };
        }

        protected override string GetBoundPropertyName()
        {
            return "Value";
        }

        public virtual DateTimePicker DateTimePicker
        {
            get
            {
                return HostedControl as DateTimePicker;
            }
        }
    }
}
