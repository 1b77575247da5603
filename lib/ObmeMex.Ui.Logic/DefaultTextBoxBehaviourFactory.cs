/*
 * Creates a DefaultTextBoxBehaviour for each text box it is given, so typed text passes straight
 * through.
 */
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    public class DefaultTextBoxBehaviourFactory : ITextBoxBehaviourFactory
    {
        public TextBoxBehaviour Create(TextBox textBox)
        {
            return new DefaultTextBoxBehaviour(textBox);
        }
    }
}
