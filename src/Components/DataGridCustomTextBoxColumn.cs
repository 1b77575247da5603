using System.Windows.Forms;

namespace ObmeMex.Components
{
    /// <summary>A DataGrid column of text, edited in a text box.</summary>
    public class DataGridCustomTextBoxColumn : DataGridCustomColumnBase
    {
        protected override Control CreateHostedControl()
        {
            // No border, so the box blends into the cell it is laid over.
            return new TextBox { BorderStyle = BorderStyle.None };
        }

        protected override string GetBoundPropertyName()
        {
            // The row value is read from and written to Text.
            return "Text";
        }
    }
}
