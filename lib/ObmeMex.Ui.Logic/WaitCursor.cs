using System;
using System.Windows.Forms;

namespace ObmeMex.Ui.Logic
{
    /// <summary>Shows the wait cursor until disposed: using (new WaitCursor()) { ... }</summary>
    public class WaitCursor : IDisposable
    {
        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>Shows the normal cursor before disposal (e.g. before a message box).</summary>
        public void Stop()
        {
            Cursor.Current = Cursors.Default;
        }
    }
}
