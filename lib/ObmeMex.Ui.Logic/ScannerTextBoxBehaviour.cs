using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>
    /// For a terminal without a scanner driver, whose scanner types the barcode into the focused box followed by
    /// Enter. What is typed is taken only when it is finished (Enter, or the box loses the focus), so that half a
    /// barcode never becomes a quantity or a price. Text finished that way which looks like a barcode (at least
    /// MinBarcodeLength letters and digits only, after the text the box held before unless the typing replaced it)
    /// is reported through Barcode at Enter's key-up, after the view's own Enter handling, and the box gets its
    /// previous text back; any other text is reported through TextChanged (text the view sets through Text is not).
    /// When a tap takes the focus, the text is taken after the tapped control's click; what the view has read
    /// through Text by then (a button that reads the box) is taken as it is, unreported, and it is taken (reported)
    /// before the view first reads or sets another box, or sets this one, as if Enter had been pressed.
    /// </summary>
    public class ScannerTextBoxBehaviour : TextBoxBehaviour
    {
        /// <summary>The shortest barcode (EAN-8); no quantity, price or sum is typed that long without a separator.</summary>
        public const int MinBarcodeLength = 8;

        private string _committed;
        private string _replaced; // the committed text, selected when the typing began, which it replaced
        private string _barcode;
        private static ScannerTextBoxBehaviour _tapped; // the box whose text waits for the tapped control's click

        public ScannerTextBoxBehaviour(TextBox textBox)
            : base(textBox)
        {
            _committed = TextBox.Text ?? string.Empty;
            TextBox.KeyDown += OnBoxKeyDown;
            TextBox.LostFocus += OnBoxLostFocus;
        }

        public override string Text
        {
            get
            {
                if (_tapped == this)
                    _tapped = null;
                TakeTapped();
                return _committed = TextBox.Text ?? string.Empty;
            }
            set
            {
                TakeTapped();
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
                Commit(true);
            else if (TextBox.Text == _committed && TextBox.SelectionLength > 0 && TextBox.SelectionLength == TextBox.TextLength)
                _replaced = _committed;
        }

        private void OnEnterKeyUp(object sender, KeyEventArgs e)
        {
            TextBox.KeyUp -= OnEnterKeyUp;
            OnBarcode(_barcode);
        }

        private void OnBoxLostFocus(object sender, EventArgs e)
        {
            TakeTapped();
            if (Control.MouseButtons == MouseButtons.None)
                Commit(false);
            else
            {
                _tapped = this;
                Application.Idle += OnIdleAfterTap;
            }
        }

        private void OnIdleAfterTap(object sender, EventArgs e)
        {
            if (Control.MouseButtons != MouseButtons.None)
                return;
            Application.Idle -= OnIdleAfterTap;
            if (_tapped == this)
                TakeTapped();
        }

        private static void TakeTapped()
        {
            var tapped = _tapped;
            _tapped = null;
            if (tapped != null)
                tapped.Commit(false);
        }

        private void Commit(bool atEnter)
        {
            var text = TextBox.Text ?? string.Empty;
            var replaced = _replaced == _committed;
            _replaced = null;
            if (text == _committed)
                return;

            var typed = !replaced && _committed.Length > 0 && text.StartsWith(_committed, StringComparison.Ordinal)
                            ? text.Substring(_committed.Length)
                            : text;
            if (IsBarcode(typed))
            {
                TextBox.Text = _committed;
                TextBox.SelectAll();
                if (atEnter)
                {
                    _barcode = typed;
                    TextBox.KeyUp += OnEnterKeyUp; // after the view's handlers, which were added first
                }
                else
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
            TextBox.KeyUp -= OnEnterKeyUp;
            Application.Idle -= OnIdleAfterTap;
            if (_tapped == this)
                _tapped = null;
            base.Dispose();
        }
    }
}
