using System;
using System.Windows.Forms;

namespace ObmeMex.Extensions
{
    /// <summary>
    /// Определяет методы расширения на контролы
    /// </summary>
    public static class ControlExtension
    {
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
