using System;

namespace ObmeMex.Ui.Logic.Views
{
    /// <summary>A view asks for a text to be edited in the text-edit dialog; resultAction takes the new text.</summary>
    public class TextEditEventArgs : EventArgs
    {
        public TextEditEventArgs(string title, string editText, Action<string> resultAction)
        {
            Title = title;
            EditText = editText;
            ResultAction = resultAction;
        }

        public string Title { get; private set; }

        public string EditText { get; private set; }

        public Action<string> ResultAction { get; private set; }
    }
}
