using System;
using System.Windows.Forms;

namespace ObmeMex.Extensions
{
    /// <summary>
    /// Определяет методы расширения на контролы
    /// </summary>
    public static class ControlExtension
    {
        /// <summary>
        /// Invoke blocks the caller until the action has run on the owning thread, so the caller
        /// can rely on the action's effects once this returns.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            // За контрол без своего окна (скрытый) отвечает ближайший родитель с окном, как в .NET: в Mono InvokeRequired
            // такого контрола всегда false, и другой поток сам создавал и менял его окно.
            var owner = control;
            while (!owner.IsHandleCreated && owner.Parent != null)
                owner = owner.Parent;
            if (owner.InvokeRequired)
                owner.Invoke(action);
            else
                action();
        }
    }
}
