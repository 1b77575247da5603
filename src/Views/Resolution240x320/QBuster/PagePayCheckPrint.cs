using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Domain.Helpers;
using ObmeMex.Ui.Logic.Views.QBuster;
using ObmeMex.Domain.Data.QBuster;

namespace ObmeMex.Views.Resolution240x320.QBuster
{
    /// <summary>
    /// User control for pay check list
    /// </summary>
    public sealed partial class PagePayCheckPrint : UserControl, IPayCheckPrintView
    {
        #region Private Members

        /// <summary>
        /// List of pay check items and view data
        /// </summary>
        private BindingListWDeletion<PayCheckItemView> _list;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public PagePayCheckPrint()
        {
            InitializeComponent();

            this.Visible = false;

            BindEvents();

            SetImages();
        }

        #region IPayCheckPrintView Members

        /// <summary>
        /// Clear all data
        /// </summary>        
        public void ClearView()
        {
            // Bindings are removed before the sources change, so the labels never read TotalSum,
            // Number or AssortmentName from a cleared source.
            UnBindControls();

            PayCheckBindingSource.DataSource = null;
            ItemBindingSource.DataSource = typeof(PayCheckItemView); // the grid keeps a source with properties: Mono's DataGrid fails without

            if (_list != null)
            {
                // The list is emptied and dropped; it stays null until the next SetPayCheck.
                _list.Clear();
                _list = null;
            }
        }

        /// <summary>
        /// Set objects for display
        /// </summary>
        /// <param name="payCheck">PayCheck object</param>
        public void SetPayCheck(PayCheck payCheck)
        {
            // A null pay check throws; ClearView is the way to empty the page.
            if (payCheck == null)
                throw new ArgumentNullException("payCheck");

            UnBindControls();

            // The grid is detached while the binding source and list are replaced. It is
            // reattached only once ItemBindingSource holds the full list.
            ItemsDataGrid.DataSource = null;

            PayCheckBindingSource.DataSource = payCheck;
            _list = new BindingListWDeletion<PayCheckItemView>();

            // One PayCheckItemView per item, in the order GetPayCheckItems returns them; a pay
            // check with no items gives an empty grid.
            foreach (PayCheckItem item in payCheck.GetPayCheckItems())
            {
                _list.Add(new PayCheckItemView(item));
            }

            ItemBindingSource.DataSource = _list;
            ItemsDataGrid.DataSource = ItemBindingSource;

            // Bindings are added only after both sources hold the new data. ResetBindings(false)
            // re-reads values only, since the item type's properties are unchanged.
            BindControls();
            ItemBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Setfont sizes, beacause PPC with different resolution has
        /// different font default size
        /// </summary>
        /// <param name="titleFontSize">Title font size</param>        
        /// <param name="regularFontSize">Regular font size</param>        
        /// <param name="smallFontSize">Small font size</param>        
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            this.label1.SetFont(regularFontSize);
            this.label2.SetFont(regularFontSize);
            this.NumberLabel.SetFont(regularFontSize);
            this.TotalSumLabel.SetFont(regularFontSize);
            this.ItemsDataGrid.SetFont(regularFontSize);

            this.NewButton.SetFont(smallFontSize);
            this.PrintButton.SetFont(smallFontSize);
            this.BackButton.SetFont(smallFontSize);
        }

        /// <summary>
        /// Set control size. 
        /// </summary>
        /// <param name="width">Width</param>
        /// <param name="height">Height</param>       
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }


        public void SetFocus()
        {
            NewButton.Focus();
        } 
        #endregion

        #region App Events

        /// <summary>
        /// Back
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// New
        /// </summary>
        public event EventHandler NewEvent;

        /// <summary>
        /// Print
        /// </summary>
        public event EventHandler PrintEvent;

        #endregion

        #region Private Mrthods

        /// <summary>
        /// Set images in app
        /// </summary>
        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(NewButton);
            ImgButtonExtension.SetBigImages(PrintButton);
            ImgButtonExtension.SetBigImages(BackButton);
        }

        /// <summary>
        /// Bind buttons event
        /// </summary>
        private void BindEvents()
        {
            NewButton.Click += delegate { OnNewEvent(); };
            PrintButton.Click += delegate { OnPrintEvent(); };
            BackButton.Click += delegate { OnBackEvent(); };
        }

        /// <summary>
        /// On back event handler
        /// </summary>
        private void OnBackEvent()
        {
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// On new event handler
        /// </summary>
        private void OnNewEvent()
        {
            EventHandler handler = NewEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// On print event handler
        /// </summary>
        private void OnPrintEvent()
        {
            EventHandler handler = PrintEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region Binding
        /// <summary>
        /// Bind reference book
        /// </summary>
        private void BindControls()
        {
            // NameLongLabel follows ItemBindingSource's current position, so it shows the name of
            // the row selected in the grid.
            TotalSumLabel.DataBindings.Add(new Binding("Text", PayCheckBindingSource, "TotalSum", true, DataSourceUpdateMode.OnPropertyChanged));
            NameLongLabel.DataBindings.Add(new Binding("Text", ItemBindingSource, "AssortmentName", true, DataSourceUpdateMode.OnPropertyChanged));
            NumberLabel.DataBindings.Add(new Binding("Text", PayCheckBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Unbind reference book
        /// </summary>
        private void UnBindControls()
        {
            TotalSumLabel.DataBindings.Clear();
            NameLongLabel.DataBindings.Clear();
            NumberLabel.DataBindings.Clear();
        }

        #endregion

        #endregion
    }
}
