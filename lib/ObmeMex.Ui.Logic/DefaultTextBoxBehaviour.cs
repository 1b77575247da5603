using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>
    /// For a terminal whose scanner has a driver: barcodes arrive through the scanner's events, never as typed text,
    /// so the box is passed through as it is (every change the user makes is reported at once; text the view sets
    /// through Text is not).
    /// </summary>
    public class DefaultTextBoxBehaviour : TextBoxBehaviour
    {
        private bool _setting;

        public DefaultTextBoxBehaviour(TextBox textBox)
            : base(textBox)
        {
            TextBox.TextChanged += OnBoxTextChanged;
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set
            {
                _setting = true;
                TextBox.Text = value;
                _setting = false;
            }
        }

        private void OnBoxTextChanged(object sender, EventArgs e)
        {
            if (!_setting)
                OnTextChanged();
        }

        public override void Dispose()
        {
            TextBox.TextChanged -= OnBoxTextChanged;
            base.Dispose();
        }
    }
}
