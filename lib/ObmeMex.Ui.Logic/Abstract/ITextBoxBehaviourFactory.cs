using System.Windows.Forms;

namespace ObmeMex.Ui.Logic.Abstract
{
    /// <summary>Gives a view's input text box (quantity, price, sum) the behaviour that suits the terminal's scanner.</summary>
    public interface ITextBoxBehaviourFactory
    {
        TextBoxBehaviour Create(TextBox textBox);
    }
}
