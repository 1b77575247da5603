/*
 * Panel that can paint a border of BorderWidth one-pixel rectangles, nested inward from its edge
 * in BorderColor, on top of the base painting. Each property setter invalidates the control only
 * when the value really changes, so the next OnPaint redraws with the new settings.
 */
namespace ObmeMex.Helpers
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class BorderedPanel : Panel
  {
    private Boolean _hasBorder = false;

    public BorderedPanel()
    {
      BorderColor = Color.Black;
      BorderWidth = 1;
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      base.OnPaint( e );

      if ( HasBorder && BorderWidth >= 1 && Size.Width >= BorderWidth - 1 && Size.Height >= BorderWidth - 1 )
      {
        using ( var pen = new Pen( BorderColor, 1.0f ) )
        {
          // Each pass i draws a one-pixel outline inset by i. DrawRectangle covers width+1 pixels,
          // hence the -1. With BorderWidth 2 on a 100x50 panel it draws (0,0,99,49) and then
          // (1,1,97,47), giving a two-pixel frame inside the client area.
          for ( byte i = 0; i < BorderWidth; i++ )
            e.Graphics.DrawRectangle( pen, new Rectangle( i, i, Size.Width - i - i - 1, Size.Height - i - i - 1 ) );
        }
      }
    }

    [DefaultValue( false )]
    public Boolean HasBorder
    {
      get { return _hasBorder; }
      set
      {
        if ( value != _hasBorder )
        {
          _hasBorder = value;
          Invalidate();
        }
      }
    }

    private Color _borderColor = new Color();

    [DefaultValue( (byte)1 )]
    public Byte BorderWidth
    {
      get { return _borderWidth; }
      set
      {
        if ( value != _borderWidth )
        {
          _borderWidth = value;
          Invalidate();
        }
      }
    }

    [EditorBrowsable( EditorBrowsableState.Always )]
    public Color BorderColor
    {
      get { return _borderColor; }
      set
      {
        if ( value != _borderColor )
        {
          _borderColor = value;
          Invalidate();
        }
      }
    }

    private Byte _borderWidth;
  }
}
