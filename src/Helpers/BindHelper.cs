/*
 * Creates WinForms bindings for display controls: money and quantity bindings turn decimals into
 * grouped strings with four or three decimal places and parse text back to decimal, while the
 * string binding passes values through unformatted. Each factory attaches its Format and Parse
 * handlers to a new Binding and returns it for the caller to add to a control.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Dtos.Conversion;

namespace ObmeMex.Helpers
{
    // Never: the labels bound here only show the item; under Mono a cleared binding still wrote their blanked text back.
    public static class BindHelper
    {
        public static Binding CreateMoneyBinding(string propertyName, object dataSource, string dataMember, object nullValue = null)
        {
            // nullValue is what the control property receives when the source value is DBNull.
            var b = new Binding(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.Never, nullValue);
            b.Format += DecimalToMoneyString;
            b.Parse += CurrencyStringToDecimal;
            return b;
        }

        public static Binding CreateQtyBinding(string propertyName, object dataSource, string dataMember, object nullValue = null)
        {
            var b = new Binding(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.Never, nullValue);
            b.Format += DecimalToQtyString;
            b.Parse += CurrencyStringToDecimal;
            return b;
        }

        public static Binding CreateStringBinding(string propertyName, object dataSource, string dataMember)
        {
            return new Binding(propertyName, dataSource, dataMember, false, DataSourceUpdateMode.Never);
        }

        private static void CurrencyStringToDecimal(object sender, ConvertEventArgs e)
        {
            decimal result;

            // Only a decimal target with text that DataConversion.TryConvert accepts is converted;
            // in every other case e.Value keeps the value it arrived with.
            if (ReferenceEquals(e.DesiredType, typeof (decimal))
                && DataConversion.TryConvert(Convert.ToString(e.Value), out result))
            {
                e.Value = result;
            }
        }

        private static void DecimalToMoneyString(object sender, ConvertEventArgs e)
        {
            if (ReferenceEquals(e.DesiredType, typeof (string)) && e.Value is decimal)
            {
                // N4 uses the current culture's separators; with a comma group separator, 1234.5m
                // is shown as 1,234.5000.
                e.Value = ((decimal) e.Value).ToString("N4");
            }
        }

        private static void DecimalToQtyString(object sender, ConvertEventArgs e)
        {
            if (ReferenceEquals(e.DesiredType, typeof (string)) && e.Value is decimal)
            {
                // Same as money but with three decimals, so 2.5m is shown as 2.500.
                e.Value = ((decimal) e.Value).ToString("N3");
            }
        }
    }
}
