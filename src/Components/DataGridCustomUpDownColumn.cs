/*
 * Shows grid cells as numbers edited in a NumericUpDown whose Value property is bound. Minimum and
 * Maximum are kept in fields and also pushed to the hosted box. Each value written into the box is
 * first clamped to that range.
 */
using System;
using System.Windows.Forms;

namespace ObmeMex.Components
{
    /// <summary>A DataGrid column of numbers between Minimum and Maximum, edited in a numeric up-down box.</summary>
    public class DataGridCustomUpDownColumn : DataGridCustomColumnBase
    {
        private decimal _minimum;
        /// <summary>
        /// Defaults give a range of 0 to 100 until Minimum or Maximum is set.
        /// </summary>
        private decimal _maximum = 100;

        public decimal Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                UpDown.Minimum = value;
            }
        }

        public decimal Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                UpDown.Maximum = value;
            }
        }

        private NumericUpDown UpDown
        {
            get { return (NumericUpDown)HostedControl; }
        }

        protected override Control CreateHostedControl()
        {
            return new NumericUpDown { Minimum = _minimum, Maximum = _maximum };
        }

        protected override string GetBoundPropertyName()
        {
            return "Value";
        }

        protected override void SetHostedValue(object value)
        {
            // A missing value (null or DBNull) shows as the minimum instead of being left unset.
            if (value == null || value is DBNull) { UpDown.Value = _minimum; return; }
            // Clamps into range; with 0..100, a cell value of 250 shows as 100 and -5 shows as 0.
            UpDown.Value = Math.Max(_minimum, Math.Min(_maximum, Convert.ToDecimal(value)));
        }
    }
}
