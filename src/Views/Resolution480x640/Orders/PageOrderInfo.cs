/*
 * Shows one order's details on a fixed page and turns button presses into events for the code that
 * hosts the view. The constructor builds the controls, starts hidden, wires the clicks and sets
 * the button images. SetOrder drops any old bindings, points OrderBindingSource at the new order
 * and binds each value control to one property of it. ClearView undoes this. The comment text box
 * is the only binding that writes back to the order. The caller listens to the public events and
 * drives the page through the IView and IPageOrderInfoView methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Orders;

namespace ObmeMex.Views.Resolution480x640.Orders
{
    public class PageOrderInfo : UserControl, IPageOrderInfoView
    {
        /// <summary>
        /// Fixed culture for the two date bindings, so the date separator does not follow the
        /// device culture.
        /// </summary>
        private static readonly IFormatProvider UsFormatProvider = new CultureInfo("en-US");

        #region Events

        /// <summary>
        /// Each event is raised only by its On... method below; with no subscribers, raising it
        /// does nothing.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler ConfirmEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent;
        public event EventHandler ToInputEvent;
        public event EventHandler ToListEvent;

        #endregion

        #region .ctor

        public PageOrderInfo()
        {
            InitializeComponent();

            // The page stays hidden until the caller shows it through IView.Show.
            Visible = false;
            BindEvents();
            SetImages();
        }
        #endregion

        #region Controls binding

        private void BindControls()
        {
            // Bindings are added only after a data source is set, so this runs from SetOrder and
            // never from the constructor. Calling it twice without UnBindControls in between would
            // bind the same "Text" property twice, which WinForms rejects.
            NumberLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));
            HourDeliveryLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "HourDelivery", true, DataSourceUpdateMode.OnPropertyChanged));
            // Formatting is enabled, so the date is rendered as day/month/year with two-digit day
            // and month. The '/' comes from the en-US provider.
            DateOrderLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "DateOrder", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty, "dd/MM/yyyy", UsFormatProvider));
            DateDeliveryLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "DateDelivery", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty, "dd/MM/yyyy", UsFormatProvider));
            ContractorNameLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "ContractorName", true, DataSourceUpdateMode.OnPropertyChanged));
            DivisionNameLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "DivisionName", true, DataSourceUpdateMode.OnPropertyChanged));
            AgreementNameLabel.DataBindings.Add(new Binding("Text", OrderBindingSource, "AgreementName", true, DataSourceUpdateMode.OnPropertyChanged));
            // OnPropertyChanged pushes every text change in the box straight into the order's
            // Comment.
            CommentTextBox.DataBindings.Add(new Binding("Text", OrderBindingSource, "Comment", true, DataSourceUpdateMode.OnPropertyChanged));
            // Visibility follows IsApproved, so the approval banner shows only for an approved
            // order. Never means the label cannot write back to the order.
            IsApprovedLabel.DataBindings.Add(new Binding("Visible", OrderBindingSource, "IsApproved", true, DataSourceUpdateMode.Never));
        }

        #endregion

        #region Events initialization

        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            ConfirmButton.Click += (s, e) => OnConfirmEvent();
            ToInputButton.Click += (s, e) => OnToInputEvent();
            ToListButton.Click += (s, e) => OnToListEvent();

            // The comment button is tied to the text box and its caption. Its edit request arrives
            // through the three-argument OnTextEditEvent overload, which wraps it as
            // TextEditEventArgs.
            CommentButton.AttachEditTextEvents(CommentTextBox, CommentTextLabel, OnTextEditEvent);
        }

        #endregion

        #region Clear view implementation

        /// <summary>
        /// Bindings are cleared before the source is nulled, so no control is left bound to a
        /// missing data source.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            OrderBindingSource.DataSource = null;
        }

        #endregion

        #region Designer Methods and reused variables

        #region IDisposable implementation

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer container and the components registered in it, such as
        /// OrderBindingSource, only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Designer layout for a 240x300 page. The binding source's init is bracketed by BeginInit
        /// and EndInit, and layout is suspended while the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DateOrderTextLabel = new System.Windows.Forms.Label();
            this.ToListButton = new ObmeMex.Helpers.ButtonImg();
            this.ConfirmButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.ToInputButton = new ObmeMex.Helpers.ButtonImg();
            this.IsApprovedLabel = new System.Windows.Forms.Label();
            this.OrderBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CommentButton = new ObmeMex.Helpers.ButtonImg();
            this.CommentTextLabel = new System.Windows.Forms.Label();
            this.CommentTextBox = new System.Windows.Forms.TextBox();
            this.NumberTextLabel = new System.Windows.Forms.Label();
            this.NumberLabel = new System.Windows.Forms.Label();
            this.DateDeliveryTextLabel = new System.Windows.Forms.Label();
            this.ContractorNameTextLabel = new System.Windows.Forms.Label();
            this.DivisionNameTextLabel = new System.Windows.Forms.Label();
            this.AgreementNameTextLabel = new System.Windows.Forms.Label();
            this.HourDeliveryTextLabel = new System.Windows.Forms.Label();
            this.HourDeliveryLabel = new System.Windows.Forms.Label();
            this.DateOrderLabel = new System.Windows.Forms.Label();
            this.DateDeliveryLabel = new System.Windows.Forms.Label();
            this.ContractorNameLabel = new System.Windows.Forms.Label();
            this.DivisionNameLabel = new System.Windows.Forms.Label();
            this.AgreementNameLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.OrderBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // DateOrderTextLabel
            // 
            this.DateOrderTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateOrderTextLabel.Location = new System.Drawing.Point(0, 23);
            this.DateOrderTextLabel.Name = "DateOrderTextLabel";
            this.DateOrderTextLabel.Size = new System.Drawing.Size(132, 20);
            this.DateOrderTextLabel.Text = "Дата заявки:";
            // 
            // ToListButton
            // 
            this.ToListButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Right;
            this.ToListButton.ButtonTextTop = "Список";
            this.ToListButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToListButton.Location = new System.Drawing.Point(127, 199);
            this.ToListButton.Name = "ToListButton";
            this.ToListButton.Size = new System.Drawing.Size(110, 27);
            this.ToListButton.TabIndex = 3;
            this.ToListButton.TextColorClicked = System.Drawing.Color.White;
            this.ToListButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToListButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left;
            this.ConfirmButton.ButtonTextTop = "Утвердить";
            this.ConfirmButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ConfirmButton.Location = new System.Drawing.Point(3, 199);
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(110, 27);
            this.ConfirmButton.TabIndex = 2;
            this.ConfirmButton.TextColorClicked = System.Drawing.Color.White;
            this.ConfirmButton.TextColorDefault = System.Drawing.Color.Black;
            this.ConfirmButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left;
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 271);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 27);
            this.BackButton.TabIndex = 4;
            this.BackButton.TextColorClicked = System.Drawing.Color.White;
            this.BackButton.TextColorDefault = System.Drawing.Color.Black;
            this.BackButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // ToInputButton
            // 
            this.ToInputButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Right;
            this.ToInputButton.ButtonTextTop = "К вводу";
            this.ToInputButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ToInputButton.Location = new System.Drawing.Point(127, 271);
            this.ToInputButton.Name = "ToInputButton";
            this.ToInputButton.Size = new System.Drawing.Size(110, 27);
            this.ToInputButton.TabIndex = 5;
            this.ToInputButton.TextColorClicked = System.Drawing.Color.White;
            this.ToInputButton.TextColorDefault = System.Drawing.Color.Black;
            this.ToInputButton.TextColorFocused = System.Drawing.Color.Black;
            // 
            // IsApprovedLabel
            // 
            this.IsApprovedLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.IsApprovedLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.IsApprovedLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.IsApprovedLabel.Location = new System.Drawing.Point(13, 174);
            this.IsApprovedLabel.Name = "IsApprovedLabel";
            this.IsApprovedLabel.Size = new System.Drawing.Size(214, 24);
            this.IsApprovedLabel.Text = "ЗАЯВКА УТВЕРЖДЕНА";
            this.IsApprovedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // OrderBindingSource
            // 
            this.OrderBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Incomes.Income);
            // 
            // CommentButton
            // 
            this.CommentButton.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Right;
            this.CommentButton.ButtonTextTop = "...";
            this.CommentButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.CommentButton.Location = new System.Drawing.Point(209, 144);
            this.CommentButton.Name = "CommentButton";
            this.CommentButton.Size = new System.Drawing.Size(26, 26);
            this.CommentButton.TabIndex = 1;
            this.CommentButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // CommentTextLabel
            // 
            this.CommentTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentTextLabel.Location = new System.Drawing.Point(3, 147);
            this.CommentTextLabel.Name = "CommentTextLabel";
            this.CommentTextLabel.Size = new System.Drawing.Size(62, 20);
            this.CommentTextLabel.Text = "Прим:";
            // 
            // CommentTextBox
            // 
            this.CommentTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.CommentTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.CommentTextBox.Location = new System.Drawing.Point(67, 144);
            this.CommentTextBox.Name = "CommentTextBox";
            this.CommentTextBox.Size = new System.Drawing.Size(137, 26);
            this.CommentTextBox.TabIndex = 0;
            // 
            // NumberTextLabel
            // 
            this.NumberTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberTextLabel.Location = new System.Drawing.Point(0, 0);
            this.NumberTextLabel.Name = "NumberTextLabel";
            this.NumberTextLabel.Size = new System.Drawing.Size(107, 20);
            this.NumberTextLabel.Text = "Код заявки:";
            // 
            // NumberLabel
            // 
            this.NumberLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.NumberLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.NumberLabel.ForeColor = System.Drawing.Color.Blue;
            this.NumberLabel.Location = new System.Drawing.Point(96, 0);
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.Size = new System.Drawing.Size(9, 20);
            this.NumberLabel.Text = "12345";
            // 
            // DateDeliveryTextLabel
            // 
            this.DateDeliveryTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateDeliveryTextLabel.Location = new System.Drawing.Point(0, 46);
            this.DateDeliveryTextLabel.Name = "DateDeliveryTextLabel";
            this.DateDeliveryTextLabel.Size = new System.Drawing.Size(135, 20);
            this.DateDeliveryTextLabel.Text = "Дата пост.:";
            // 
            // ContractorNameTextLabel
            // 
            this.ContractorNameTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ContractorNameTextLabel.Location = new System.Drawing.Point(0, 69);
            this.ContractorNameTextLabel.Name = "ContractorNameTextLabel";
            this.ContractorNameTextLabel.Size = new System.Drawing.Size(132, 20);
            this.ContractorNameTextLabel.Text = "Поставщик:";
            // 
            // DivisionNameTextLabel
            // 
            this.DivisionNameTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DivisionNameTextLabel.Location = new System.Drawing.Point(0, 92);
            this.DivisionNameTextLabel.Name = "DivisionNameTextLabel";
            this.DivisionNameTextLabel.Size = new System.Drawing.Size(135, 20);
            this.DivisionNameTextLabel.Text = "Подразд.:";
            // 
            // AgreementNameTextLabel
            // 
            this.AgreementNameTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AgreementNameTextLabel.Location = new System.Drawing.Point(0, 115);
            this.AgreementNameTextLabel.Name = "AgreementNameTextLabel";
            this.AgreementNameTextLabel.Size = new System.Drawing.Size(135, 20);
            this.AgreementNameTextLabel.Text = "№ догов.:";
            // 
            // HourDeliveryTextLabel
            // 
            this.HourDeliveryTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Right;
            this.HourDeliveryTextLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.HourDeliveryTextLabel.Location = new System.Drawing.Point(170, 0);
            this.HourDeliveryTextLabel.Name = "HourDeliveryTextLabel";
            this.HourDeliveryTextLabel.Size = new System.Drawing.Size(41, 20);
            this.HourDeliveryTextLabel.Text = "Час:";
            // 
            // HourDeliveryLabel
            // 
            this.HourDeliveryLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Right;
            this.HourDeliveryLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.HourDeliveryLabel.ForeColor = System.Drawing.Color.Blue;
            this.HourDeliveryLabel.Location = new System.Drawing.Point(211, 0);
            this.HourDeliveryLabel.Name = "HourDeliveryLabel";
            this.HourDeliveryLabel.Size = new System.Drawing.Size(26, 20);
            this.HourDeliveryLabel.Text = "24";
            // 
            // DateOrderLabel
            // 
            this.DateOrderLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.DateOrderLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateOrderLabel.ForeColor = System.Drawing.Color.Blue;
            this.DateOrderLabel.Location = new System.Drawing.Point(98, 23);
            this.DateOrderLabel.Name = "DateOrderLabel";
            this.DateOrderLabel.Size = new System.Drawing.Size(135, 20);
            this.DateOrderLabel.Text = "00/00/0000";
            // 
            // DateDeliveryLabel
            // 
            this.DateDeliveryLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.DateDeliveryLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DateDeliveryLabel.ForeColor = System.Drawing.Color.Blue;
            this.DateDeliveryLabel.Location = new System.Drawing.Point(98, 46);
            this.DateDeliveryLabel.Name = "DateDeliveryLabel";
            this.DateDeliveryLabel.Size = new System.Drawing.Size(135, 20);
            this.DateDeliveryLabel.Text = "00/00/0000";
            // 
            // ContractorNameLabel
            // 
            this.ContractorNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.ContractorNameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ContractorNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.ContractorNameLabel.Location = new System.Drawing.Point(98, 69);
            this.ContractorNameLabel.Name = "ContractorNameLabel";
            this.ContractorNameLabel.Size = new System.Drawing.Size(135, 20);
            this.ContractorNameLabel.Text = "Рога и Копыта ООО";
            // 
            // DivisionNameLabel
            // 
            this.DivisionNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.DivisionNameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.DivisionNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.DivisionNameLabel.Location = new System.Drawing.Point(98, 92);
            this.DivisionNameLabel.Name = "DivisionNameLabel";
            this.DivisionNameLabel.Size = new System.Drawing.Size(135, 20);
            this.DivisionNameLabel.Text = "Одесское отделение";
            // 
            // AgreementNameLabel
            // 
            this.AgreementNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.AgreementNameLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.AgreementNameLabel.ForeColor = System.Drawing.Color.Blue;
            this.AgreementNameLabel.Location = new System.Drawing.Point(98, 115);
            this.AgreementNameLabel.Name = "AgreementNameLabel";
            this.AgreementNameLabel.Size = new System.Drawing.Size(135, 20);
            this.AgreementNameLabel.Text = "Номер договора";
            // 
            // PageOrderInfo
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.AgreementNameLabel);
            this.Controls.Add(this.DivisionNameLabel);
            this.Controls.Add(this.ContractorNameLabel);
            this.Controls.Add(this.DateDeliveryLabel);
            this.Controls.Add(this.DateOrderLabel);
            this.Controls.Add(this.HourDeliveryLabel);
            this.Controls.Add(this.HourDeliveryTextLabel);
            this.Controls.Add(this.AgreementNameTextLabel);
            this.Controls.Add(this.DivisionNameTextLabel);
            this.Controls.Add(this.ContractorNameTextLabel);
            this.Controls.Add(this.DateDeliveryTextLabel);
            this.Controls.Add(this.NumberLabel);
            this.Controls.Add(this.NumberTextLabel);
            this.Controls.Add(this.CommentButton);
            this.Controls.Add(this.CommentTextLabel);
            this.Controls.Add(this.IsApprovedLabel);
            this.Controls.Add(this.ToListButton);
            this.Controls.Add(this.ConfirmButton);
            this.Controls.Add(this.DateOrderTextLabel);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.ToInputButton);
            this.Controls.Add(this.CommentTextBox);
            this.Name = "PageOrderInfo";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.OrderBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Controls definition

        private Label DateOrderTextLabel;
        private ButtonImg BackButton;
        private ButtonImg ToInputButton;
        private ButtonImg ConfirmButton;
        private ButtonImg ToListButton;
        private Label IsApprovedLabel;
        private BindingSource OrderBindingSource;
        private ButtonImg CommentButton;
        private Label CommentTextLabel;
        private TextBox CommentTextBox;
        private Label NumberTextLabel;
        protected Label NumberLabel;
        private Label DateDeliveryTextLabel;
        private Label ContractorNameTextLabel;
        private Label DivisionNameTextLabel;
        private Label AgreementNameTextLabel;
        protected Label HourDeliveryTextLabel;
        protected Label HourDeliveryLabel;
        private Label DateOrderLabel;
        private Label DateDeliveryLabel;
        private Label ContractorNameLabel;
        private Label DivisionNameLabel;
        private Label AgreementNameLabel;
        #endregion

        #endregion

        #region Events Methods

        private void OnBackEvent()
        {
            if (BackEvent != null)
                BackEvent(this, EventArgs.Empty);
        }
        private void OnConfirmEvent()
        {
            if (ConfirmEvent != null)
                ConfirmEvent(this, EventArgs.Empty);
        }
        /// <summary>
        /// Packs the title, current text and result callback into event args. The callback
        /// presumably applies the edited text to the comment.
        /// </summary>
        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }
        private void OnTextEditEvent(TextEditEventArgs e)
        {
            if (TextEditEvent != null)
                TextEditEvent(this, e);
        }
        private void OnToInputEvent()
        {
            if (ToInputEvent != null)
                ToInputEvent(this, EventArgs.Empty);
        }
        private void OnToListEvent()
        {
            if (ToListEvent != null)
                ToListEvent(this, EventArgs.Empty);
        }

        #endregion

        #region IView implementations

        void IView.Show()
        {
            Show();
        }
        void IView.Hide()
        {
            Hide();
        }

        /// <summary>
        /// Both Invoke overloads forward to Control.Invoke, which runs the delegate on the
        /// control's UI thread and returns its result.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }
        #endregion

        #region IPageOrderInfoView implement

        /// <summary>
        /// Puts initial keyboard focus on the list button.
        /// </summary>
        public void SetFocus()
        {
            ToListButton.Focus();
        }

        /// <summary>
        /// Rejects null up front so that the old bindings stay intact when no order is given.
        /// </summary>
        public void SetOrder(Order order)
        {
            if (order == null)
                throw new ArgumentNullException("order");

            // Unbind, swap source, rebind: this order keeps every control bound once, to the
            // current order only.
            UnBindControls();
            OrderBindingSource.DataSource = order;
            BindControls();
        }


        #endregion

        #region IPageOrderInfoView implement

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Three sizes are used: title for the approval banner, regular for captions, values and
        /// the comment field, and small for all buttons, including the comment button.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            IsApprovedLabel.SetFont(titleFontSize);

            NumberTextLabel.SetFont(regularFontSize);
            NumberLabel.SetFont(regularFontSize);

            HourDeliveryTextLabel.SetFont(regularFontSize);
            HourDeliveryLabel.SetFont(regularFontSize);

            DateOrderTextLabel.SetFont(regularFontSize);
            DateOrderLabel.SetFont(regularFontSize);

            DateDeliveryTextLabel.SetFont(regularFontSize);
            DateDeliveryLabel.SetFont(regularFontSize);


            ContractorNameTextLabel.SetFont(regularFontSize);
            ContractorNameLabel.SetFont(regularFontSize);

            DivisionNameTextLabel.SetFont(regularFontSize);
            DivisionNameLabel.SetFont(regularFontSize);

            AgreementNameTextLabel.SetFont(regularFontSize);
            AgreementNameLabel.SetFont(regularFontSize);


            CommentTextLabel.SetFont(regularFontSize);
            CommentTextBox.SetFont(regularFontSize);
            CommentButton.SetFont(smallFontSize);


            ConfirmButton.SetFont(smallFontSize);
            ToListButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            ToInputButton.SetFont(smallFontSize);
        }
        /// <summary>
        /// The new caption needs Invalidate before the button repaints with it.
        /// </summary>
        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            ConfirmButton.Invalidate();
            // false means the property list is unchanged, so the bound controls only re-read their
            // values from the current order.
            OrderBindingSource.ResetBindings(false);
        }

        #endregion

        #region Set Images into Buttons

        private void SetImages()
        {
            CommentButton.SetBigImages();
            ConfirmButton.SetBigImages();
            ToListButton.SetBigImages();
            BackButton.SetBigImages();
            ToInputButton.SetBigImages();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Clears the same nine controls that BindControls binds; a control added to one list must
        /// be added to the other.
        /// </summary>
        private void UnBindControls()
        {
            NumberLabel.DataBindings.Clear();
            HourDeliveryLabel.DataBindings.Clear();
            DateOrderLabel.DataBindings.Clear();
            DateDeliveryLabel.DataBindings.Clear();
            ContractorNameLabel.DataBindings.Clear();
            DivisionNameLabel.DataBindings.Clear();
            AgreementNameLabel.DataBindings.Clear();
            CommentTextBox.DataBindings.Clear();
            IsApprovedLabel.DataBindings.Clear();
        }
        #endregion
    }
}
