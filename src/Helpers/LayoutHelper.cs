using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Resizes a form designed at one size to another so that its anchored controls follow as they do on Windows.
    /// Mono's layout goes wrong in three ways here: with AutoScroll on, anchors follow the scrolled area instead of
    /// the window; controls hidden at the time are not moved at all (not even when shown later); and a multiline
    /// TextBox takes back its designed height when its window is created.
    /// </summary>
    public static class LayoutHelper
    {
        public static void ResizeKeepingAnchors(this Control control, Size size)
        {
            var bounds = new Dictionary<Control, Rectangle>();
            var clientSizes = new Dictionary<Control, Size>();
            Record(control, bounds, clientSizes);

            var scrollable = control as ScrollableControl;
            var autoScroll = scrollable != null && scrollable.AutoScroll;
            if (autoScroll)
                scrollable.AutoScroll = false;
            control.Size = size;
            LayOutSkipped(control, bounds, clientSizes);
            if (autoScroll)
                scrollable.AutoScroll = true;
        }

        private static void Record(Control parent, IDictionary<Control, Rectangle> bounds, IDictionary<Control, Size> clientSizes)
        {
            clientSizes[parent] = parent.ClientSize;
            foreach (Control child in parent.Controls)
            {
                bounds[child] = child.Bounds;
                Record(child, bounds, clientSizes);
            }
        }

        private static void LayOutSkipped(Control parent, IDictionary<Control, Rectangle> bounds, IDictionary<Control, Size> clientSizes)
        {
            var dx = parent.ClientSize.Width - clientSizes[parent].Width;
            var dy = parent.ClientSize.Height - clientSizes[parent].Height;
            foreach (Control child in parent.Controls)
            {
                var old = bounds[child];
                if (child.Dock == DockStyle.None && child.Bounds == old && (dx != 0 || dy != 0))
                {
                    var expected = Anchored(old, child.Anchor, dx, dy);
                    if (expected != old)
                        child.Bounds = expected;
                }
                // The bounds Mono gives a TextBox are the ones it keeps when its window is created.
                if (child is TextBoxBase)
                    child.Size = child.Size;
                LayOutSkipped(child, bounds, clientSizes);
            }
        }

        private static Rectangle Anchored(Rectangle r, AnchorStyles anchor, int dx, int dy)
        {
            if ((anchor & AnchorStyles.Right) != 0)
            {
                if ((anchor & AnchorStyles.Left) != 0) r.Width += dx;
                else r.X += dx;
            }
            else if ((anchor & AnchorStyles.Left) == 0)
                r.X += dx / 2;

            if ((anchor & AnchorStyles.Bottom) != 0)
            {
                if ((anchor & AnchorStyles.Top) != 0) r.Height += dy;
                else r.Y += dy;
            }
            else if ((anchor & AnchorStyles.Top) == 0)
                r.Y += dy / 2;
            return r;
        }
    }
}
