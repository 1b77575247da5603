/*
 * A WinForms user control that paints a button from cached bitmaps, one each for the default,
 * clicked, focused and disabled states. DrawButton builds these bitmaps either from a drawn border
 * or from caller-supplied background images, and writes up to two centred, truncated text lines on
 * each one. Property setters and font or enabled changes clear _drawn, so the next OnPaint
 * rebuilds the cache before drawing. Mouse and key handlers set _pressed and _imageCur and call
 * Refresh, and OnPaint picks which bitmap to show from Enabled, Focused and _pressed. Enter or
 * Space release raises Click, and the arrow keys move focus to sibling controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ObmeMex.Helpers
{
    public class ButtonImg : UserControl
    {
        /// <summary>
        /// Reusable vertex buffer for the border polygon; DrawButton clears it before each refill,
        /// so no points carry over between rebuilds.
        /// </summary>
        private readonly List<Point> _points;
        /// <summary>
        /// True from a mouse or Enter/Space key down until release, click, lost focus or the mouse
        /// leaving the bounds; OnPaint uses it for the press offset and to hide the focused image.
        /// </summary>
        private bool _pressed;
        /// <summary>
        /// Cache flag: false means the rendered bitmaps no longer match the properties, and OnPaint
        /// calls DrawButton before painting.
        /// </summary>
        private bool _drawn;
        /// <summary>
        /// The rendered bitmap shown while enabled and not in the focused-unpressed case; it always
        /// refers to one of the four rendered fields below.
        /// </summary>
        private Image _imageCur;

        /// <summary>
        /// Rendered bitmaps with text already drawn, produced by DrawButton; they differ from the
        /// *Sett fields, which keep the caller's raw backgrounds.
        /// </summary>
        private Image _imageDefault;
        private Image _imageClicked;
        private Image _imageFocused;
        private Image _imageDisabled;

        /// <summary>
        /// Caller-supplied backgrounds exposed by the Image* properties, read only when _useImages
        /// is true; a null clicked, focused or disabled image falls back to the default one.
        /// </summary>
        private Image _imageDefaultSett;
        private Image _imageClickedSett;
        private Image _imageFocusedSett;
        private Image _imageDisabledSett;

        /// <summary>
        /// Chooses between the drawn-border mode and the background-image mode in DrawButton.
        /// </summary>
        private bool _useImages;
        private string _buttonTextTop;
        private string _buttonTextBottom;

        /// <summary>
        /// Margins in pixels that shrink the text area; they are used for both centring and
        /// truncation width.
        /// </summary>
        private float _textMarginLeft;
        private float _textMarginTop;
        private float _textMarginRight;
        private float _textMarginBottom;

        /// <summary>
        /// Per-state text colours; in border mode only the default colour reaches the bitmap.
        /// </summary>
        private Color _textColorDefault;
        private Color _textColorClicked;
        private Color _textColorFocused;
        private Color _textColorDisabled;

        #region Init

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ButtonImg";
            this.Size = new System.Drawing.Size(72, 20);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ButtonImg_MouseMove);
            this.GotFocus += new System.EventHandler(this.ButtonImg_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ButtonImg_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ImgButton_MouseDown);
            this.LostFocus += new System.EventHandler(this.ButtonImg_LostFocus);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ImgButton_MouseUp);
            this.EnabledChanged += new System.EventHandler(this.ButtonImg_EnabledChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ButtonImg_KeyDown);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the default text colour is set here; the clicked, focused and disabled colours stay
        /// Color.Empty until assigned.
        /// </summary>
        public ButtonImg()
        {
            InitializeComponent();

            _points = new List<Point>();

            _buttonTextTop = string.Empty;
            _buttonTextBottom = string.Empty;

            _textColorDefault = Color.Black;

            this._imageClickedSett = null;
            this._imageDefaultSett = null;
            this._imageFocusedSett = null;
            this._imageDisabledSett = null;

            this._useImages = false;
        }

        #endregion Init

        #region Properties


        /// <summary>
        /// Clears _drawn so the bitmaps are rebuilt at the new width on the next paint; it does not
        /// call Invalidate itself.
        /// </summary>
        public int WidthOverride
        {
            get
            {
                return Width;
            }
            set
            {
                if (Width != value)
                {
                    this.Width = value;
                    _drawn = false;
                }
            }
        }

        /// <summary>
        /// The image setters clear the cache and invalidate even when the same image is assigned
        /// again, unlike the text, margin and colour setters, which compare first.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Image ImageDefault
        {
            get { return _imageDefaultSett; }
            set
            {
                _imageDefaultSett = value;
                _drawn = false;
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public Image ImageClicked
        {
            get { return _imageClickedSett; }
            set
            {
                _imageClickedSett = value;
                _drawn = false;
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public Image ImageFocused
        {
            get { return _imageFocusedSett; }
            set
            {
                _imageFocusedSett = value;
                _drawn = false;
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public Image ImageDisabled
        {
            get { return _imageDisabledSett; }
            set
            {
                _imageDisabledSett = value;
                _drawn = false;
                Invalidate();
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool UseImages
        {
            get { return _useImages; }
            set
            {
                _useImages = value;
                _drawn = false;
                Invalidate();
            }
        }

        /// <summary>
        /// When this is empty, DrawTextCentered moves ButtonTextBottom up into the top position.
        /// </summary>
        public string ButtonTextTop
        {
            get { return _buttonTextTop; }
            set
            {
                if (_buttonTextTop != value)
                {
                    _buttonTextTop = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        public string ButtonTextBottom
        {
            get { return _buttonTextBottom; }
            set
            {
                if (_buttonTextBottom != value)
                {
                    _buttonTextBottom = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        public float TextMarginLeft
        {
            get { return _textMarginLeft; }
            set
            {
                if (_textMarginLeft != value)
                {
                    _textMarginLeft = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        public float TextMarginTop
        {
            get { return _textMarginTop; }
            set
            {
                if (_textMarginTop != value)
                {
                    _textMarginTop = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        public float TextMarginRight
        {
            get { return _textMarginRight; }
            set
            {
                if (_textMarginRight != value)
                {
                    _textMarginRight = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        public float TextMarginBottom
        {
            get { return _textMarginBottom; }
            set
            {
                if (_textMarginBottom != value)
                {
                    _textMarginBottom = value;
                    _drawn = false;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue("Black")]
        public Color TextColorDefault
        {
            set
            {
                if (_textColorDefault != value)
                {
                    _textColorDefault = value;
                    _drawn = false;
                    Invalidate();
                }
            }
            get { return _textColorDefault; }
        }

        public Color TextColorClicked
        {
            set
            {
                if (_textColorClicked != value)
                {
                    _textColorClicked = value;
                    _drawn = false;
                    Invalidate();
                }
            }
            get { return _textColorClicked; }
        }

        public Color TextColorFocused
        {
            set
            {
                if (_textColorFocused != value)
                {
                    _textColorFocused = value;
                    _drawn = false;
                    Invalidate();
                }
            }
            get { return _textColorFocused; }
        }

        public Color TextColorDisabled
        {
            set
            {
                if (_textColorDisabled != value)
                {
                    _textColorDisabled = value;
                    _drawn = false;
                    Invalidate();
                }
            }
            get { return _textColorDisabled; }
        }

        /// <summary>
        /// Writes the field directly, bypassing the setter's comparison, cache clearing and
        /// Invalidate.
        /// </summary>
        public void ResetTextColorDefault()
        {
            _textColorDefault = Color.Black;
        }
        #endregion Properties

        /// <summary>
        /// The flag is cleared before base raises EnabledChanged, so the Refresh in
        /// ButtonImg_EnabledChanged already repaints with rebuilt bitmaps.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            _drawn = false;
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Font changes alter text measurement and truncation, so the cached bitmaps must be
        /// redrawn.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            _drawn = false;
            base.OnFontChanged(e);
        }

        /// <summary>
        /// Priority when enabled is disabled image, then focused image if not pressed, then
        /// _imageCur; if no bitmap exists, the base class paints instead.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_drawn)
            {
                DrawButton();
                _drawn = true;
            }

            var gr = e.Graphics;

            if (_imageCur == null)
            {
                _imageCur = _imageDefault;
            }

            if (_imageCur == null)
            {
                base.OnPaint(e);
                return;
            }
            gr.Clear(BackColor);

            int destX = 0;
            int destY = 0;

            // Only border mode shares one bitmap among all four state fields, so only there does a
            // press shift the image 2px right and down and draw a black frame; image mode shows
            // its separate clicked bitmap instead.
            if (_pressed && ReferenceEquals(_imageCur, _imageDefault))
            {
                destX += 2;
                destY += 2;

                gr.DrawRectangle(new Pen(Color.Black), new Rectangle(2, 2, Width - 1, Height - 1));
            }
            var destRect = new Rectangle(destX, destY, Width, Height);
            // The source covers the whole bitmap; because bitmaps are built at control size,
            // drawing is 1:1 unless the control was resized without a rebuild.
            var sourceRect = new Rectangle(0, 0, _imageCur.Width, _imageCur.Height);

            // Disabled wins over both focus and press.
            if (!Enabled)
            {
                gr.DrawImage(_imageDisabled, destRect, 
                    sourceRect, 
                    GraphicsUnit.Pixel);
                return;
            }
            // The focused image is suppressed while pressed, so press feedback is visible on a
            // focused button.
            if (!_pressed && Focused)
            {
                gr.DrawImage(_imageFocused, destRect, 
                    sourceRect, 
                    GraphicsUnit.Pixel);
                return;
            }
            
            gr.DrawImage(_imageCur, destRect, 
                sourceRect, 
                GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Clears the pressed look and repaints synchronously before base raises Click, so handlers
        /// run with the button drawn released.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            _pressed = false;
            _imageCur = _imageDefault;
            Refresh();

            base.OnClick(e);
        }

        /// <summary>
        /// Refresh paints synchronously, then the 200ms sleep blocks the UI thread so the clicked
        /// image stays on screen at least that long.
        /// </summary>
        private void ImgButton_MouseDown(object sender, MouseEventArgs e)
        {
            _pressed = true;
            _imageCur = _imageClicked;
            Refresh();
            System.Threading.Thread.Sleep(200);
        }

        /// <summary>
        /// Only acts if still pressed; when the pointer left the control first, MouseMove has
        /// already cancelled the press.
        /// </summary>
        private void ImgButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (_pressed)
            {
                _pressed = false;
                _imageCur = _imageDefault;
                Refresh();
            }

        }

        /// <summary>
        /// The bounds test is inclusive: e.X equal to Width still counts as inside.
        /// </summary>
        private void ButtonImg_MouseMove(object sender, MouseEventArgs e)
        {
            // Consider it a mouse up when the mouse is moved away from the control.
            if (_pressed && (e.X < 0 || e.X > Width || e.Y < 0 || e.Y > Height))
            {
                _pressed = false;
                _imageCur = _imageDefault;
                Refresh();
            }
        }

        /// <summary>
        /// Reads the colours once, then either renders one transparent bitmap shared by all four
        /// states, or four bitmaps for image mode. In both cases _imageCur is reset to the default
        /// bitmap.
        /// </summary>
        private void DrawButton()
        {
            var textColorDefault = this.TextColorDefault;
            var textColorClicked = this.TextColorClicked;
            var textColorFocused = this.TextColorFocused;
            var textColorDisabled = this.TextColorDisabled;
            if (!_useImages)
            {
                // create default image
                var imgBtn = new Bitmap(this.Width, this.Height);
                using (var gr = Graphics.FromImage(imgBtn))
                {
                    gr.Clear(Color.Transparent);
                    // border
                    _points.Clear();

                    // An octagon with 1px cut corners; for the default 72x20 size the top edge
                    // runs from (3,2) to (68,2), the right edge sits at x=69 from y=3 to 16, and
                    // the bottom edge at y=17.
                    _points.Add(new Point(3, 2));
                    _points.Add(new Point(Width - 4, 2));
                    _points.Add(new Point(Width - 3, 3));
                    _points.Add(new Point(Width - 3, Height - 4));
                    _points.Add(new Point(Width - 4, Height - 3));
                    _points.Add(new Point(3, Height - 3));
                    _points.Add(new Point(2, Height - 4));
                    _points.Add(new Point(2, 3));

                    using (var pen = new Pen(this.ForeColor))
                    {
                        gr.DrawPolygon(pen, _points.ToArray());
                    }

                    DrawTextCentered(gr, this.Font, textColorDefault);
                }
                _imageDefault = imgBtn;
                _imageClicked = imgBtn;
                _imageFocused = imgBtn;
                _imageDisabled = imgBtn;
            }
            else
            {
                // type 0 to 3 stand for default, clicked, focused and disabled, in that order.
                for (int type = 0; type < 4; type++)
                {
                    // create image for this state
                    var imgBtn = new Bitmap(this.Width, this.Height);
                    using (var gr = Graphics.FromImage(imgBtn))
                    {
                        gr.Clear(BackColor);

                        Image backimg;
                        Color textColor;
                        switch (type)
                        {
                            case 0:
                                backimg = this._imageDefaultSett;
                                textColor = textColorDefault;
                                break;
                            case 1:
                                backimg = this._imageClickedSett ?? this._imageDefaultSett;
                                textColor = textColorClicked;
                                break;
                            case 2:
                                backimg = this._imageFocusedSett ?? this._imageDefaultSett;
                                textColor = textColorFocused;
                                break;
                            default:
                                backimg = this._imageDisabledSett ?? this._imageDefaultSett;
                                textColor = textColorDisabled;
                                break;
                        }

                        // Without any background image the state bitmap is just BackColor plus
                        // text.
                        if (backimg != null)
                        {
                            var destRect = new Rectangle(0, 0, Width, Height);
                            var srcRect = new Rectangle(0, 0, backimg.Width, backimg.Height);

                            // The background is stretched to the control's full size regardless of
                            // its own dimensions.
                            gr.DrawImage(backimg, destRect, srcRect, GraphicsUnit.Pixel);
                        }

                        DrawTextCentered(gr, this.Font, textColor);
                    }
                    // The order matters: type 0 first fills all four slots with the default
                    // bitmap, and each later pass overwrites only its own slot.
                    switch (type)
                    {
                        case 0:
                            _imageDefault = imgBtn;
                            _imageClicked = imgBtn;
                            _imageFocused = imgBtn;
                            _imageDisabled = imgBtn;
                            break;
                        case 1:
                            _imageClicked = imgBtn;
                            break;
                        case 2:
                            _imageFocused = imgBtn;
                            break;
                        default:
                            _imageDisabled = imgBtn;
                            break;
                    }
                }
            }
            // Any clicked image shown before the rebuild is dropped, so the next paint starts from
            // the default state.
            _imageCur = _imageDefault;
        }

        /// <summary>
        /// Centres one or two lines vertically inside the top and bottom margins, using the top
        /// line's height for both. Example: Height 40, zero margins, line height 13 gives y=13.5
        /// for one line, or y=7 and y=20 for two lines.
        /// </summary>
        private void DrawTextCentered(Graphics gr, Font font, Color color)
        {
            using (var brush = new SolidBrush(Color.FromArgb(255, color))) // the CF draws without alpha: Color.Empty is black
            {
                var textTop = ButtonTextTop;
                var textBottom = ButtonTextBottom;
                if (textTop == string.Empty)
                {
                    textTop = ButtonTextBottom;
                    textBottom = string.Empty;
                }
                // When both texts are empty, nothing is drawn.
                if (textTop != string.Empty)
                {
                    var size = gr.MeasureString(textTop, font);

                    if (string.IsNullOrEmpty(textBottom))
                    {
                        DrawOneLine(gr, font, brush, textTop,
                                     (Height - _textMarginTop - _textMarginBottom - size.Height) / 2 + _textMarginTop);
                    }
                    else
                    {
                        float posY = (Height - _textMarginTop - _textMarginBottom - 2 * size.Height) / 2 + _textMarginTop;

                        DrawOneLine(gr, font, brush, textTop, posY);
                        DrawOneLine(gr, font, brush, textBottom, posY + size.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Drops one trailing character at a time, appending ".." once shortened, until the
        /// measured width is strictly below Width minus the side margins. It then centres
        /// horizontally. If every character is removed, the line is not drawn at all.
        /// </summary>
        private void DrawOneLine(Graphics gr, Font font, Brush br, string text, float posY)
        {
            var textmod = text;
            string textWithDots;
            SizeF size;
            while (true)
            {
                textWithDots = textmod;
                if (textmod != text)
                {
                    textWithDots += "..";
                }

                size = gr.MeasureString(textWithDots, font);
                if (size.Width < Width - _textMarginLeft - _textMarginRight)
                {
                    break;
                }

                textmod = textmod.Substring(0, textmod.Length - 1);
                if (textmod == string.Empty)
                {
                    return;
                }
            }

            // Example: Width 72, margins 4 and 4, measured width 40 gives posX = (72-40-8)/2 + 4 =
            // 16.
            var posX = (Width - size.Width - _textMarginLeft - _textMarginRight) / 2 + _textMarginLeft;
            gr.DrawString(textWithDots, font, br, posX, posY);
        }

        /// <summary>
        /// Enter or Space mimics MouseDown, including the 200ms hold. Arrow keys move focus forward
        /// or backward among the parent's tab-stop controls, descending into nested containers and
        /// wrapping at the ends.
        /// </summary>
        private void ButtonImg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                _pressed = true;
                _imageCur = _imageClicked;
                Refresh();
                System.Threading.Thread.Sleep(200);
            }
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
            {
                Parent.SelectNextControl(this, true, true, true, true);
            }
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
            {
                Parent.SelectNextControl(this, false, true, true, true);
            }
        }

        /// <summary>
        /// Raises OnClick only while a press is pending, so a key release with no prior press does
        /// nothing. The handlers receive null EventArgs.
        /// </summary>
        private void ButtonImg_KeyUp(object sender, KeyEventArgs e)
        {
            if (_pressed)
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
                {
                    _pressed = false;
                    _imageCur = _imageDefault;
                    Refresh();
                    OnClick(null);
                }
            }
        }

        /// <summary>
        /// Repaint so the focused bitmap appears.
        /// </summary>
        private void ButtonImg_GotFocus(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Losing focus cancels any pending press, so a later key up cannot raise a click.
        /// </summary>
        private void ButtonImg_LostFocus(object sender, EventArgs e)
        {
            _pressed = false;
            _imageCur = _imageDefault;
            Refresh();
        }

        /// <summary>
        /// Repaint so the disabled or normal bitmap replaces the current one.
        /// </summary>
        private void ButtonImg_EnabledChanged(object sender, EventArgs e)
        {
            Refresh();
        }
    }
}
