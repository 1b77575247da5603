using System;
using System.Windows.Forms;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Класс, помогающий в рисовании элементов интерфейса.
    /// </summary>
    public static class PaintHelper
    {
        /// <summary>
        /// Скорректировать размеры элемента для рисования границ.
        /// </summary>
        /// <param name="parentControl">Родительский контрол.</param>
        /// <param name="borderedPanel">Панель для рисования границ.</param>
        public static void BorderSizeAdj(Control parentControl, BorderedPanel borderedPanel)
        {
            if (parentControl == null)
                throw new ArgumentNullException("parentControl");

            if (borderedPanel == null)
                throw new ArgumentNullException("borderedPanel");
            
            // The panel extends BorderWidth + 1 pixels past the control on every side. With
            // BorderWidth 2, a 100×30 control at (10,10) gets a 106×36 panel at (7,7).
            int dw = borderedPanel.BorderWidth + 1;
            borderedPanel.Left = parentControl.Location.X - dw;
            borderedPanel.Top = parentControl.Location.Y - dw;
            borderedPanel.Width = parentControl.Size.Width + dw * 2;
            borderedPanel.Height = parentControl.Size.Height + dw * 2;
        }
    }
}
