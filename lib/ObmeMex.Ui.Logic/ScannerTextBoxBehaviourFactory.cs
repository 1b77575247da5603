/*
 * Creates a ScannerTextBoxBehaviour for each text box, so typed barcodes are told apart from
 * input.
 */
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    public class ScannerTextBoxBehaviourFactory : ITextBoxBehaviourFactory
    {
        public TextBoxBehaviour Create(TextBox textBox)
        {
            return new ScannerTextBoxBehaviour(textBox);
        }
    }
}
