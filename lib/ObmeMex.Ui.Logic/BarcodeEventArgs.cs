using System;

namespace ObmeMex.Ui.Logic
{
    /// <summary>A barcode that a text-box behaviour recognised in the text typed into its box.</summary>
    public class BarcodeEventArgs : EventArgs
    {
        public BarcodeEventArgs(string barcode)
        {
            Barcode = barcode;
        }

        public string Barcode { get; private set; }
    }
}
