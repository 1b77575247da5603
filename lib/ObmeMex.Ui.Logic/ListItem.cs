/*
 * Holds an immutable list entry of shown text and value; ToString returns the text for list
 * controls.
 */
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Ui.Logic
{
    public class ListItem<T> : IListItem<T>
    {
        public ListItem(string text, T value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }

        public T Value { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
