/*
 * Reuses the 240x320 start page and, in its constructor, resizes it to 480x600 and gives its
 * version and build labels larger fonts and new bounds, stacking its four buttons 471 wide and 75
 * high.
 */
using System.Drawing;

namespace ObmeMex.Views.Resolution480x640
{
    /// <summary>
    /// The start screen: the same page as at 240x320, laid out for 480x640.
    /// </summary>
    public sealed class PageStart : Resolution240x320.PageStart
    {
        public PageStart()
        {
            Size = new Size(480, 600);
            labelVersion.Font = new Font("Tahoma", 14F, FontStyle.Bold);
            labelVersion.Bounds = new Rectangle(5, 10, 470, 30);
            labelBuild.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            labelBuild.Bounds = new Rectangle(5, 45, 470, 26);
            // Start, settings and exit are stacked 10 pixels apart: start ends at 90+75=165,
            // settings begins at 175 and ends at 250, and exit begins at 260.
            buttonStart.Bounds = new Rectangle(5, 90, 471, 75);
            buttonSettings.Bounds = new Rectangle(5, 175, 471, 75);
            buttonExit.Bounds = new Rectangle(5, 260, 471, 75);
            // The update button sits apart from the other three: exit ends at 260+75=335, so there
            // are 105 pixels of space above update, which ends at 515 within the page's height of
            // 600.
            buttonUpdate.Bounds = new Rectangle(5, 440, 471, 75);
        }
    }
}
