using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>
    /// Stands between a view and one of its input text boxes: the view reads and writes the box's text and hears of
    /// its changes only through the behaviour, and hears through Barcode of a barcode that landed in the box.
    /// </summary>
    public abstract class TextBoxBehaviour : IDisposable
    {
        protected TextBoxBehaviour(TextBox textBox)
        {
            if (textBox == null)
                throw new ArgumentNullException("textBox");
            TextBox = textBox;
        }

        protected TextBox TextBox { get; private set; }

        public abstract string Text { get; set; }

        /// <summary>The user has changed the text of the box to a value the view should take (not raised by setting Text).</summary>
        public event EventHandler TextChanged;

        /// <summary>A barcode was typed into the box (the box keeps its previous text).</summary>
        public event EventHandler<BarcodeEventArgs> Barcode;

        protected void OnTextChanged()
        {
            var handler = TextChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected void OnBarcode(string barcode)
        {
            var handler = Barcode;
            if (handler != null)
                handler(this, new BarcodeEventArgs(barcode));
        }

        public virtual void Dispose()
        {
            TextChanged = null;
            Barcode = null;
        }
    }
}
