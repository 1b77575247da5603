/*
 * Shows one income record (date, contractor, number, comment, approval flag) through a
 * BindingSource, switches between an editable and a read-only layout, and turns button clicks into
 * events for whoever drives the view. SetIncome rebinds all the controls to a new income and
 * listens to its PropertyChanged so the bound controls re-read it; ClearView drops the bindings
 * and the source. SetAllowEdit and SetDisallowEdit are mirror images that flip the field inputs
 * and two groups of buttons together. Number and Comment edits leave through TextEditEvent, whose
 * arguments carry a callback for the edited text.
 */
using System;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.Resolution480x640.Incomes
{
    public partial class PageIncomeInfo : UserControl, IPageIncomeInfoView, Ui.Logic.Abstract.IView
    {
        public PageIncomeInfo()
        {
            InitializeComponent();
            // InitializeComponent has to run first because BindEvents and SetImages use the
            // controls it creates; the control then stays hidden until IView.Show is called.
            Visible = false;

            BindEvents();
            SetImages();
        }

        #region IPageIncomeInfoView Members

        /// <summary>
        /// Bindings are cleared before the source is emptied, so no binding is left reading from a
        /// source that holds nothing.
        /// </summary>
        public void ClearView()
        {
            UnBindControls();
            IncomeBindingSource.DataSource = null;
        }

        #region Approve button

        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            // Invalidate makes the button repaint, so the new caption appears at once.
            ConfirmButton.Invalidate();
        }

        #endregion // Approve button

        #region Back button

        public void SetBackButtonCaption(string caption)
        {
            BackButton.ButtonTextTop = caption;
            BackButton.Invalidate();
        }

        #endregion // Back button

        #region To input button

        public void SetToInputButtonCaption(string caption)
        {
            ToInputButton.ButtonTextTop = caption;
            ToInputButton.Invalidate();
        }

        #endregion // To input button   

        #region Set allowed/denied modes

        /// <summary>
        /// Back, ToInput and ToSummary are touched by neither mode; the other six buttons and the
        /// field set flip together, so in edit mode Confirm, List and Edit are off.
        /// </summary>
        public void SetAllowEdit()
        {
            SetEditable(true);
            EnableButton(ContractorButton);
            EnableButton(NumberButton);
            EnableButton(CommentButton);

            DisableButton(ConfirmButton);
            DisableButton(ToListButton);
            DisableButton(EditButton);
        }

        public void SetDisallowEdit()
        {
            SetEditable(false);
            DisableButton(ContractorButton);
            DisableButton(NumberButton);
            DisableButton(CommentButton);

            EnableButton(ConfirmButton);
            EnableButton(ToListButton);
            EnableButton(EditButton);
        }

        #endregion //Set allowed/denied modes

        public void SetFocus()
        {
            ToListButton.Focus();
        }

        /// <summary>
        /// Labels, inputs and the date picker get the regular size and all nine buttons get the
        /// small size; titleFontSize is not applied to any control here.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            //Labels:
            ControlHelper.SetFont(IsApprovedLabel, regularFontSize);
            ControlHelper.SetFont(DateLabel, regularFontSize);
            ControlHelper.SetFont(DateTimePickerDate, regularFontSize);
            ControlHelper.SetFont(ContractorTitleLabel, regularFontSize);
            ControlHelper.SetFont(ContractorTextbox, regularFontSize);
            ControlHelper.SetFont(NumberTitleLabel, regularFontSize);
            ControlHelper.SetFont(NumberLabel, regularFontSize);
            ControlHelper.SetFont(NumberTextbox, regularFontSize);
            ControlHelper.SetFont(CommentTitleLabel, regularFontSize);
            ControlHelper.SetFont(CommentLabel, regularFontSize);
            ControlHelper.SetFont(CommentTextBox, regularFontSize);

            //Buttons:
            ControlHelper.SetFont(ContractorButton, smallFontSize);
            ControlHelper.SetFont(NumberButton, smallFontSize);
            ControlHelper.SetFont(CommentButton, smallFontSize);
            ControlHelper.SetFont(ConfirmButton, smallFontSize);
            ControlHelper.SetFont(ToListButton, smallFontSize);
            ControlHelper.SetFont(EditButton, smallFontSize);
            ControlHelper.SetFont(BackButton, smallFontSize);
            ControlHelper.SetFont(ToInputButton, smallFontSize);
            ControlHelper.SetFont(ToSummaryButton, smallFontSize);
        }

        public void SetIncome(Domain.Data.Incomes.Income income)
        {
            // The old bindings are removed before the source changes, and BindControls runs only
            // after the new income is in place. The -= before += keeps exactly one subscription
            // when the same income is passed twice.
            if (income == null) throw new ArgumentNullException("income");

            UnBindControls();
            IncomeBindingSource.DataSource = income;
            income.PropertyChanged -= IncomeChanged;
            income.PropertyChanged += IncomeChanged;
            BindControls();
        }

        #endregion //IPageIncomeInfoView Members

        #region Private methods

        // Mono's bindings don't follow PropertyChanged (the CF's do): the controls read the income again.
        private void IncomeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Subscriptions to earlier incomes are never removed, so this check makes their events
            // do nothing once another income is bound. ResetBindings(false) re-reads values only,
            // since the property set has not changed.
            if (IncomeBindingSource.DataSource == sender)
                IncomeBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Call only after UnBindControls, since WinForms throws when a second binding targets the
        /// same control property. Inputs push every change straight back into the income
        /// (OnPropertyChanged); labels use Never and only display. Number and Comment are each
        /// bound twice, to a textbox and a label, so whichever SetEditable shows holds the same
        /// value.
        /// </summary>
        private void BindControls()
        {
            DateTimePickerDate.DataBindings.Add(
                new Binding("Value", IncomeBindingSource, "Date", true, DataSourceUpdateMode.OnPropertyChanged));

            ContractorTextbox.DataBindings.Add(
                new Binding("Text", IncomeBindingSource, "ContractorName", true, DataSourceUpdateMode.OnPropertyChanged));

            NumberTextbox.DataBindings.Add(
                new Binding("Text", IncomeBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));

            CommentTextBox.DataBindings.Add(
                new Binding("Text", IncomeBindingSource, "Comment", true, DataSourceUpdateMode.OnPropertyChanged));

            // The approval banner is visible exactly when IsApproved is true.
            IsApprovedLabel.DataBindings.Add(
                new Binding("Visible", IncomeBindingSource, "IsApproved", true, DataSourceUpdateMode.Never));

            CommentLabel.DataBindings.Add(
                new Binding("Text", IncomeBindingSource, "Comment", true, DataSourceUpdateMode.Never));

            NumberLabel.DataBindings.Add(
                new Binding("Text", IncomeBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// Each click raises its event with this control as sender; ContractorButton raises
        /// ChooseContractorEvent. Number and Comment are passed to ControlHelper with their button,
        /// textbox and title label, and it reports edits through OnTextEditEvent.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            ConfirmButton.Click += (s, e) => OnConfirmEvent();
            EditButton.Click += (s, e) => OnEditEvent();
            ContractorButton.Click += (s, e) => OnSelectContractorEvent();
            ToInputButton.Click += (s, e) => OnToInputEvent();
            ToListButton.Click += (s, e) => OnToListEvent();
            ToSummaryButton.Click += (s, e) => OnToSummaryEvent();

            ControlHelper.AttachEditTextEvents(NumberButton, NumberTextbox, NumberTitleLabel, OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(CommentButton, CommentTextBox, CommentTitleLabel, OnTextEditEvent);
        }

        /// <summary>
        /// Besides disabling, the caption turns gray; EnableButton restores black.
        /// </summary>
        private void DisableButton(ButtonImg button)
        {
            button.Enabled = false;
            button.ForeColor = System.Drawing.Color.Gray;
            button.Invalidate();
        }

        private void EnableButton(ButtonImg button)
        {
            button.Enabled = true;
            button.ForeColor = System.Drawing.Color.Black;
            button.Invalidate();
        }

        /// <summary>
        /// In edit mode Number and Comment show as textboxes, otherwise as labels; the date picker
        /// is disabled rather than hidden. The contractor textbox is read-only in both modes, so
        /// the contractor changes only through ChooseContractorEvent.
        /// </summary>
        private void SetEditable(bool allowEdit)
        {
            DateTimePickerDate.Enabled = allowEdit;
            NumberTextbox.Visible = allowEdit;
            CommentTextBox.Visible = allowEdit;

            NumberLabel.Visible = !allowEdit;
            CommentLabel.Visible = !allowEdit;
        }

        private void SetImages()
        {
            ContractorButton.SetBigImages();
            NumberButton.SetBigImages();
            CommentButton.SetBigImages();

            ConfirmButton.SetBigImages();
            ToListButton.SetBigImages();
            EditButton.SetBigImages();
            BackButton.SetBigImages();
            ToInputButton.SetBigImages();
            ToSummaryButton.SetBigImages();
        }

        private void UnBindControls()
        {
            DateTimePickerDate.DataBindings.Clear();
            ContractorTextbox.DataBindings.Clear();
            NumberTextbox.DataBindings.Clear();
            CommentTextBox.DataBindings.Clear();

            IsApprovedLabel.DataBindings.Clear();
            CommentLabel.DataBindings.Clear();
            NumberLabel.DataBindings.Clear();
        }
        #endregion //Private methods

        #region Events

        public event EventHandler BackEvent;
        public event EventHandler EditEvent;
        public event EventHandler ConfirmEvent;
        public event EventHandler ChooseContractorEvent;
        public event EventHandler ToInputEvent;
        public event EventHandler ToListEvent;
        public event EventHandler ToSummaryEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent;

        /// <summary>
        /// Each raiser copies the delegate to a local before the null check, so an unsubscribe
        /// between the check and the call cannot cause a null reference.
        /// </summary>
        private void OnBackEvent() { var handler = BackEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnEditEvent() { var handler = EditEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnConfirmEvent() { var handler = ConfirmEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnSelectContractorEvent() { var handler = ChooseContractorEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnToInputEvent() { var handler = ToInputEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnToListEvent() { var handler = ToListEvent; if (handler != null) handler(this, EventArgs.Empty); }
        private void OnToSummaryEvent() { var handler = ToSummaryEvent; if (handler != null) handler(this, EventArgs.Empty); }

        /// <summary>
        /// The result callback is how a subscriber hands back edited text; with no subscriber the
        /// edit goes nowhere and the callback is never called.
        /// </summary>
        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = TextEditEvent;
            if (handler != null) handler(this, e);
        }

        #endregion //Events

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Explicit IView members forward to Control.Invoke, which runs the delegate on the
        /// control's UI thread and returns its result, letting callers on other threads update the
        /// view.
        /// </summary>
        Object Ui.Logic.Abstract.IView.Invoke(Delegate method)
        {
            return this.Invoke(method);
        }

        Object Ui.Logic.Abstract.IView.Invoke(Delegate method, Object[] args)
        {
            return this.Invoke(method, args);
        }

        /// <summary>
        /// Show and Hide map straight onto the Control members, the only way shown here to make the
        /// initially hidden control visible.
        /// </summary>
        void Ui.Logic.Abstract.IView.Show()
        {
            Show();
        }

        void Ui.Logic.Abstract.IView.Hide()
        {
            Hide();
        }
    }
}
