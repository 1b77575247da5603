using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>
    /// For a terminal without a scanner driver, whose scanner types the barcode into the focused box followed by
    /// Enter. What is typed is taken only when it is finished (Enter, or the box loses the focus), so that half a
    /// barcode never becomes a quantity or a price. Text finished that way which looks like a barcode (at least
    /// MinBarcodeLength letters and digits only, after the text the box held before) is reported through Barcode
    /// and the box gets its previous text back; any other text is reported through TextChanged (text the view sets
    /// through Text is not).
    /// </summary>
    public class ScannerTextBoxBehaviour : TextBoxBehaviour
    {
        /// <summary>The shortest barcode (EAN-8); no quantity, price or sum is typed that long without a separator.</summary>
        public const int MinBarcodeLength = 8;

        private string _committed;

        public ScannerTextBoxBehaviour(TextBox textBox)
            : base(textBox)
        {
            _committed = TextBox.Text ?? string.Empty;
            TextBox.KeyDown += OnBoxKeyDown;
            TextBox.LostFocus += OnBoxLostFocus;
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set
            {
                _committed = value ?? string.Empty;
                TextBox.Text = _committed;
            }
        }

        public static bool IsBarcode(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Length < MinBarcodeLength)
                return false;
            foreach (var c in text)
            {
                if (!char.IsLetterOrDigit(c))
                    return false;
            }
            return true;
        }

        private void OnBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                Commit();
        }

        private void OnBoxLostFocus(object sender, EventArgs e)
        {
            Commit();
        }

        private void Commit()
        {
            var text = TextBox.Text ?? string.Empty;
            if (text == _committed)
                return;

            var typed = _committed.Length > 0 && text.StartsWith(_committed, StringComparison.Ordinal)
                            ? text.Substring(_committed.Length)
                            : text;
            if (IsBarcode(typed))
            {
                TextBox.Text = _committed;
                TextBox.SelectAll();
                OnBarcode(typed);
                return;
            }

            _committed = text;
            OnTextChanged();
        }

        public override void Dispose()
        {
            TextBox.KeyDown -= OnBoxKeyDown;
            TextBox.LostFocus -= OnBoxLostFocus;
            base.Dispose();
        }
    }
}
