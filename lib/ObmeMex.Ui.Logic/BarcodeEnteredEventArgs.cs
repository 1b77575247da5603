using System;

namespace ObmeMex.Ui.Logic
{
    /// <summary>A barcode entered in a page's barcode field (or scanned into another field).</summary>
    public class BarcodeEnteredEventArgs : EventArgs
    {
        public BarcodeEnteredEventArgs(TimeSpan enterPeriod, string barcode)
        {
            EnterPeriod = enterPeriod;
            Barcode = barcode;
        }

        /// <summary>How long the entry took (a scanner types fast, a person slowly).</summary>
        public TimeSpan EnterPeriod { get; private set; }

        public string Barcode { get; private set; }

        /// <summary>Set by the presenter when the barcode was taken (the view then keeps it shown).</summary>
        public bool Handled { get; set; }
    }
}
