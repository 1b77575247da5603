using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObmeMex.Helpers
{
    public static class ControlHelper
    {
        /// <summary>Sets the size of a control's font, keeping its family and style.</summary>
        public static void SetFont(this Control control, float size)
        {
            if (control == null) throw new ArgumentNullException("control");
            if (size <= 0 || control.Font.Size == size) return;

            control.Font = new Font(control.Font.FontFamily, size, control.Font.Style);
        }

        /// <summary>
        /// Makes the edit button of a text box open the text editor: onEdit gets the label's text as the title, the
        /// text box's text and the action that puts the edited text back into the text box.
        /// </summary>
        public static void AttachEditTextEvents(this ButtonImg button, TextBox textBox, Label label,
                                                Action<string, string, Action<string>> onEdit)
        {
            if (button == null) throw new ArgumentNullException("button");
            if (textBox == null) throw new ArgumentNullException("textBox");
            if (onEdit == null) throw new ArgumentNullException("onEdit");

            button.Click += (s, e) => onEdit(label != null ? label.Text : string.Empty, textBox.Text, text => textBox.Text = text);
        }
    }
}
