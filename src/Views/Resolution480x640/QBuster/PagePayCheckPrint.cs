/*
 * Builds the pay-check page as a hidden user control, then routes its button clicks to the page's
 * events and applies the button images.
 */
using System.Windows.Forms;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Views.Resolution480x640.QBuster
{
    public sealed partial class PagePayCheckPrint : UserControl, IPayCheckPrintView, IView
    {
        public PagePayCheckPrint()
        {
            InitializeComponent();
            this.Visible = false;
          
            // Must run after InitializeComponent, which creates the buttons it subscribes to.
            BindEvents();
            SetImages();
        }
    }
}
