/*
 * Sets the form's window state for the device (maximized outside Windows CE, normal and topmost on
 * Windows CE), then resizes it to the screen size while keeping anchors.
 */
using System.Windows.Forms;

namespace ObmeMex.Helpers
{
	public static class FormParams
	{
        public static void Adjust(this Form form)
		{
			if (!DeviceInfo.IsWinCe)
			{
                form.WindowState = FormWindowState.Maximized;
			}
			else
			{
                form.WindowState = FormWindowState.Normal;
                form.TopMost = true;
			}

			form.ResizeKeepingAnchors(DeviceInfo.ScreenSize);
		}
	}
}
