// Stand-in for the KeyHook library (a low-level keyboard hook of Windows CE): it reports the key messages of the
// program's own windows, taken from the WinForms message loop, so the scan-trigger key still reaches ScannerHelper.
using System;
using System.Windows.Forms;

namespace KeyHook
{
    public class KeyboardHook : IDisposable, IMessageFilter
    {
        public event EventHandler<HookEventArgs> HookEvent;

        private Form _form;

        public KeyboardHook(Form form)
        {
            if (form == null) throw new ArgumentNullException("form");
            _form = form;
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            switch ((WindowsMessages.WM_MESG)m.Msg)
            {
                case WindowsMessages.WM_MESG.WM_KEYDOWN:
                case WindowsMessages.WM_MESG.WM_KEYUP:
                case WindowsMessages.WM_MESG.WM_SYSKEYDOWN:
                case WindowsMessages.WM_MESG.WM_SYSKEYUP:
                    var handler = HookEvent;
                    if (handler != null && _form != null)
                    {
                        var hookstruct = new KBDLLHOOKSTRUCT
                            {
                                vkCode = (int)((long)m.WParam & 0xFF),
                                scanCode = (int)(((long)m.LParam >> 16) & 0xFF),
                                time = Environment.TickCount
                            };
                        handler(this, new HookEventArgs(new IntPtr(m.Msg), hookstruct));
                    }
                    break;
            }
            // A hook passes every key on.
            return false;
        }

        public void Dispose()
        {
            if (_form == null) return;
            Application.RemoveMessageFilter(this);
            _form = null;
        }

        public struct KBDLLHOOKSTRUCT
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        public class HookEventArgs : EventArgs
        {
            public HookEventArgs(IntPtr wParam, KBDLLHOOKSTRUCT hookstruct)
            {
                this.wParam = wParam;
                this.hookstruct = hookstruct;
            }

            /// <summary>The key message (WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP).</summary>
            public IntPtr wParam;

            /// <summary>The key: vkCode is the virtual-key code.</summary>
            public KBDLLHOOKSTRUCT hookstruct;
        }
    }
}
