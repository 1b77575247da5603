using System;

namespace ObmeMex.Ui.Logic.Views
{
    public interface IDialogInputView : IDialog
    {
        string Message { get; set; }

        bool IsPassword { get; set; }

        /// <summary>The text entered (set beforehand to the beginning value).</summary>
        string Input { get; set; }

        /// <summary>Returns an error text for an input that may not be accepted, or null.</summary>
        Func<string, string> InputValidator { get; set; }

        /// <summary>True when the user confirmed the input.</summary>
        bool InputResult { get; }
    }
}
