using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>
    /// For a terminal whose scanner has a driver: barcodes arrive through the scanner's events, never as typed text,
    /// so the box is passed through as it is (every change of its text is reported at once).
    /// </summary>
    public class DefaultTextBoxBehaviour : TextBoxBehaviour
    {
        public DefaultTextBoxBehaviour(TextBox textBox)
            : base(textBox)
        {
            TextBox.TextChanged += OnBoxTextChanged;
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }

        private void OnBoxTextChanged(object sender, EventArgs e)
        {
            OnTextChanged();
        }

        public override void Dispose()
        {
            TextBox.TextChanged -= OnBoxTextChanged;
            base.Dispose();
        }
    }
}
