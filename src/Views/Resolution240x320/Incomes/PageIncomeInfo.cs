/*
 * Shows one Income and lets the user edit it through WinForms data binding. SetIncome swaps the
 * bound object by clearing bindings, setting the BindingSource, subscribing to the income's
 * PropertyChanged, then binding again. SetAllowEdit and SetDisallowEdit flip between an edit
 * layout (text boxes, selector buttons) and a read layout (blue labels, navigation and approve
 * buttons). Button clicks raise no-argument events, and text edits raise TextEditEvent with a
 * callback for the result, so whoever handles these events does the work and calls back into the
 * view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.Views;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
    /// <summary>
    /// Элемент страницы накладной
    /// </summary>
    public partial class PageIncomeInfo : UserControl, IPageIncomeInfoView, IView
    {

        public PageIncomeInfo()
        {
            InitializeComponent();

            // The control starts hidden; it appears only when IView.Show is called.
            Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindControls()
        {
            // Bind Data source and UI controls
            DateTimePickerDate.DataBindings.Add("Value", IncomeBindingSource, "Date", true, DataSourceUpdateMode.OnPropertyChanged);
            // ContractorTextbox is read-only in the designer, so this binding in practice only
            // displays the name; the value changes through ChooseContractorEvent.
            ContractorTextbox.DataBindings.Add("Text",   IncomeBindingSource, "ContractorName", true, DataSourceUpdateMode.OnPropertyChanged);
            NumberTextbox.DataBindings.Add("Text",   IncomeBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged);
            CommentTextBox.DataBindings.Add("Text", IncomeBindingSource, "Comment", true, DataSourceUpdateMode.OnPropertyChanged);

            // Never means these labels only display values. IsApproved drives Visible, so the
            // approval banner shows only while the income is approved.
            IsApprovedLabel.DataBindings.Add("Visible", IncomeBindingSource, "IsApproved", true, DataSourceUpdateMode.Never);
            CommentLabel.DataBindings.Add("Text", IncomeBindingSource, "Comment", true, DataSourceUpdateMode.Never);
            NumberLabel.DataBindings.Add("Text", IncomeBindingSource, "Number", true, DataSourceUpdateMode.Never);
        }

        private void BindEvents()
        {
            // Events Binding
            BackButton.Click += (s, e) => OnBackEvent();
            ConfirmButton.Click += (s, e) => OnConfirmEvent();
            EditButton.Click += (s, e) => OnEditEvent();
            ContractorButton.Click += (s, e) => OnSelectContractorEvent();
            ToInputButton.Click += (s, e) => OnToInputEvent();
            ToListButton.Click += (s, e) => OnToListEvent();
            ToSummaryButton.Click += (s, e) => OnToSummaryEvent();

            // Both the number and the comment use the same OnTextEditEvent callback, which passes
            // a title, the current text and an action that receives the edited result.
            ControlHelper.AttachEditTextEvents(
                NumberButton, NumberTextbox, NumberTitleLabel, OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(
                CommentButton, CommentTextBox,  CommentTitleLabel, OnTextEditEvent);
        }

        /// <summary>
        /// Сбросить view
        /// </summary>
        public void ClearView()
        {
           // Bindings are removed before the source is dropped, so no control stays bound to a
           // source that is being replaced with null.
           UnBindControls();
            IncomeBindingSource.DataSource = null;
           
        }

        /// <summary>
        /// Gray text marks the button as inactive. Invalidate makes the custom button repaint with
        /// the new state.
        /// </summary>
        private void DisableButton(ButtonImg button)
        {
            button.Enabled = false;
            button.ForeColor = Color.Gray;
            button.Invalidate();
        }

        private void EnableButton(ButtonImg button)
        {
            button.Enabled = true;
            button.ForeColor = Color.Black;
            button.Invalidate();
        }

        void IView.Hide()
        {
            Hide();
        }

        void IView.Show()
        {
            Show();
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns the control, so callers on
        /// other threads can update the view.
        /// </summary>
        object IView.Invoke(Delegate  method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, params object[] args)
        {
            return Invoke(method, args);
        }

        /// <summary>
        /// Edit mode enables the three selector buttons and disables approve, list and edit;
        /// SetDisallowEdit does the exact opposite for each of the six buttons.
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

        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            ConfirmButton.Invalidate();
        }

        public void SetBackButtonCaption(string caption)
        {
            BackButton.ButtonTextTop = caption;
            BackButton.Invalidate();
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

        /// <summary>
        /// The date picker stays visible but is only enabled in edit mode. Each text box and its
        /// label swap visibility, so for allowEdit = true NumberTextbox is shown and NumberLabel
        /// hidden, and the reverse for false.
        /// </summary>
        private void SetEditable(bool allowEdit)
        {
            DateTimePickerDate.Enabled = allowEdit;
            NumberTextbox.Visible = allowEdit;
            CommentTextBox.Visible = allowEdit;
            NumberLabel.Visible = !allowEdit;
            CommentLabel.Visible = !allowEdit;
        }


        public void SetFocus()
        {
            ToListButton.Focus();
        }

        /// <summary>
        /// Labels and input fields get the regular size and every button gets the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            IsApprovedLabel.SetFont(regularFontSize);
            DateLabel.SetFont(regularFontSize);
            DateTimePickerDate.SetFont(regularFontSize);
            ContractorTitleLabel.SetFont(regularFontSize);
            ContractorTextbox.SetFont(regularFontSize);
            NumberTitleLabel.SetFont(regularFontSize);
            NumberLabel.SetFont(regularFontSize);
            NumberTextbox.SetFont(regularFontSize);
            CommentTitleLabel.SetFont(regularFontSize);
            CommentLabel.SetFont(regularFontSize);
            CommentTextBox.SetFont(regularFontSize);
            ContractorButton.SetFont(smallFontSize);
            NumberButton.SetFont(smallFontSize); 
            CommentButton.SetFont(smallFontSize);
            ConfirmButton.SetFont(smallFontSize);
            ToListButton.SetFont(smallFontSize);
            EditButton.SetFont(smallFontSize);
            BackButton.SetFont(smallFontSize);
            ToInputButton.SetFont(smallFontSize);
            ToSummaryButton.SetFont(smallFontSize);
        }

        /// <summary>
        /// Applies the large image set to every button, done once from the constructor.
        /// </summary>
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

        public void SetIncome(Income income)
        {
            // A null income is rejected before anything is unbound, so the current bindings stay
            // intact on failure.
            if (income == null) throw new ArgumentNullException("income");

            // Отписываемся от событий UI для того, чтобы исключить 
            // попытку обновления данных (income как источник данных)
            UnBindControls();

            // Выставляем значения
            IncomeBindingSource.DataSource = income;
            // Removing before adding keeps one subscription when the same income is set twice. A
            // previously shown income is not unsubscribed here, so its handler stays attached.
            income.PropertyChanged -= IncomeChanged;
            income.PropertyChanged += IncomeChanged;
            
            // Подписываемся на события обратно. 
            // При изменении данных в элемнтах UI будет 
            // происходить обновление в зависимости от флагов прибиндения
            BindControls();
        }

        // Mono's bindings don't follow PropertyChanged (the CF's do): the controls read the income again.
        private void IncomeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Events from incomes that are no longer the data source are ignored, since their
            // handlers are still attached.
            if (IncomeBindingSource.DataSource == sender)
                IncomeBindingSource.ResetBindings(false);
        }

        public  void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetToInputButtonCaption(string caption)
        {
            ToInputButton.ButtonTextTop = caption;
            ToInputButton.Invalidate();
        }

        /// <summary>
        /// This list must match BindControls. DataBindings.Add throws when a property is already
        /// bound, so a control bound there but not cleared here would fail on the next SetIncome.
        /// </summary>
        private void UnBindControls()
        {
            // Можно отключить binding, или убить bindingsource 
            // Отсоедениение провести аналогично биндингу 
            DateTimePickerDate.DataBindings.Clear();
            ContractorTextbox.DataBindings.Clear();
            NumberTextbox.DataBindings.Clear();
            CommentTextBox.DataBindings.Clear();

            IsApprovedLabel.DataBindings.Clear();
            CommentLabel.DataBindings.Clear();
            NumberLabel.DataBindings.Clear();
        }

        #region Events 

        /// <summary>
        /// Each event is raised with this view as sender; all except TextEditEvent carry
        /// EventArgs.Empty.
        /// </summary>
        public event EventHandler BackEvent;
        public event EventHandler ChooseContractorEvent;
        public event EventHandler ConfirmEvent;
        public event EventHandler EditEvent;
        public event EventHandler<TextEditEventArgs> TextEditEvent;
        public event EventHandler ToInputEvent;
        public event EventHandler ToListEvent;
        public event EventHandler ToSummaryEvent;

        private void OnBackEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null reference.
            var handler = BackEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnConfirmEvent()
        {
            var handler = ConfirmEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnEditEvent()
        {
            var handler = EditEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnSelectContractorEvent()
        {
            var handler = ChooseContractorEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wraps the helper's three values in TextEditEventArgs. The handler of TextEditEvent is
        /// expected to call resultAction with the edited text.
        /// </summary>
        private void OnTextEditEvent(string title, string editText, Action<string>  resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            var handler = TextEditEvent;
            if (handler != null) handler(this, e);
        }

        private void OnToInputEvent()
        {
            var handler = ToInputEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnToListEvent()
        {
            var handler = ToListEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnToSummaryEvent()
        {
            var handler = ToSummaryEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

    }
}
