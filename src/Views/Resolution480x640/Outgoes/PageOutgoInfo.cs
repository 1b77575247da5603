/*
 * Shows one outgo document in a user control and passes its button clicks to a presenter as events
 * through IPageOutgoInfoView. SetOutgo clears the old bindings, puts the given Outgo into
 * OutgoBindingSource and binds seven controls to it again, and ClearView undoes this. Number and
 * Comment each have a textbox bound both ways and a label bound one way, and SetEditable shows one
 * control of each pair. SetAllowEdit and SetDisallowEdit switch between the editable and the
 * read-only layout and enable or grey out the matching buttons; until one of them is called, the
 * textboxes and labels for Number and Comment are both visible.
 */
#region using
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Outgoes;
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace ObmeMex.Views.Resolution480x640.Outgoes
{
    public partial class PageOutgoInfo : UserControl, IPageOutgoInfoView
    {
        /// <summary>
        /// Events and button images are wired once here. Data bindings are not added here; they are
        /// added only when SetOutgo supplies an Outgo.
        /// </summary>
        public PageOutgoInfo()
        {
            InitializeComponent();
            // The page starts hidden, and nothing in this class makes it visible again.
            Visible = false;

            BindEvents();
            SetImages();
        }

        #region Methods
        #region Private
        /// <summary>
        /// The textboxes and the date picker use OnPropertyChanged, so each change in the control
        /// is written to the Outgo at once. The three labels use Never, so they only show values
        /// from the Outgo. The names Date, ContractorName, Number, Comment and IsApproved are
        /// resolved on Outgo when binding, so renaming one of those properties is not caught by the
        /// compiler.
        /// </summary>
        private void BindControls()
        {
            DateTimePickerDate.DataBindings.Add(
                new Binding("Value", OutgoBindingSource, "Date", true, DataSourceUpdateMode.OnPropertyChanged));

            ContractorTextbox.DataBindings.Add(
                new Binding("Text", OutgoBindingSource, "ContractorName", true, DataSourceUpdateMode.OnPropertyChanged));

            NumberTextbox.DataBindings.Add(
                new Binding("Text", OutgoBindingSource, "Number", true, DataSourceUpdateMode.OnPropertyChanged));

            CommentTextBox.DataBindings.Add(
                new Binding("Text", OutgoBindingSource, "Comment", true, DataSourceUpdateMode.OnPropertyChanged));

            // The approval banner is visible only while IsApproved is true on the bound Outgo.
            IsApprovedLabel.DataBindings.Add(
                new Binding("Visible", OutgoBindingSource, "IsApproved", true, DataSourceUpdateMode.Never));

            CommentLabel.DataBindings.Add(
                new Binding("Text", OutgoBindingSource, "Comment", true, DataSourceUpdateMode.Never));

            NumberLabel.DataBindings.Add(
                new Binding("Text", OutgoBindingSource, "Number", true, DataSourceUpdateMode.Never));
        }

        /// <summary>
        /// Each button raises one view event through its private On method.
        /// </summary>
        private void BindEvents()
        {
            BackButton.Click += (s, e) => OnBackEvent();
            ConfirmButton.Click += (s, e) => OnConfirmEvent();
            EditButton.Click += (s, e) => OnEditEvent();
            ContractorButton.Click += (s, e) => OnSelectContractorEvent();
            ToInputButton.Click += (s, e) => OnToInputEvent();
            ToListButton.Click += (s, e) => OnToListEvent();

            // The helper gets the button, the textbox, the title label and the three-argument
            // OnTextEditEvent, which packs its arguments into a TextEditEventArgs.
            ControlHelper.AttachEditTextEvents(NumberButton, NumberTextbox, NumberTitleLabel, OnTextEditEvent);
            ControlHelper.AttachEditTextEvents(CommentButton, CommentTextBox, CommentTitleLabel, OnTextEditEvent);
        }

        /// <summary>
        /// The text colour is greyed as well as the button being disabled, and Invalidate asks for
        /// a repaint at once so the new state shows.
        /// </summary>
        private void DisableButton(ButtonImg button)
        {
            button.Enabled = false;
            button.ForeColor = Color.Gray;
            button.Invalidate();
        }

        /// <summary>
        /// Reverses DisableButton by restoring black text and asking for a repaint.
        /// </summary>
        private void EnableButton(ButtonImg button)
        {
            button.Enabled = true;
            button.ForeColor = Color.Black;
            button.Invalidate();
        }

        /// <summary>
        /// With no subscriber the click has no effect; the same pattern is used for each of the
        /// other button events.
        /// </summary>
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

        private void OnEditEvent()
        {
            if (EditEvent != null)
                EditEvent(this, EventArgs.Empty);
        }

        private void OnSelectContractorEvent()
        {
            if (ChooseContractorEvent != null)
                ChooseContractorEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Adapts the helper's callback shape to the event: title, current text and the action that
        /// receives the edited result travel together to the TextEditEvent handler.
        /// </summary>
        private void OnTextEditEvent(string title, string editText, Action<string> resultAction)
        {
            OnTextEditEvent(new TextEditEventArgs(title, editText, resultAction));
        }

        private void OnTextEditEvent(TextEditEventArgs e)
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot lead to a null invocation.
            var handler = TextEditEvent;
            if (handler != null) handler(this, e);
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

        /// <summary>
        /// The Number and Comment textboxes sit at almost the same spot as their labels. For
        /// example, allowEdit false hides NumberTextbox and shows NumberLabel with the bound
        /// number. The date picker is disabled instead of hidden. The contractor textbox is not
        /// touched because it is read-only in the designer.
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
        }

        /// <summary>
        /// Clears every binding that BindControls adds. It must run before binding again, because
        /// adding a second binding for the same property of a control throws.
        /// </summary>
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
        #endregion Private
        #endregion Methods


        #region Implementation of IPageOutgoInfoView

        /// <summary>
        /// Очищает представление.
        /// </summary>
        public void ClearView()
        {
            // The bindings are removed before the data source is set to null, so no control stays
            // bound to an empty source.
            UnBindControls();
            OutgoBindingSource.DataSource = null;
        }

        /// <summary>
        /// Устанавливает режим, разрешающий редактирование.
        /// </summary>
        public void SetAllowEdit()
        {
            // In editing mode the three buttons next to contractor, number and comment are
            // enabled, and approve, list and edit are greyed out.
            SetEditable(true);
            EnableButton(ContractorButton);
            EnableButton(NumberButton);
            EnableButton(CommentButton);

            DisableButton(ConfirmButton);
            DisableButton(ToListButton);
            DisableButton(EditButton);
        }

        /// <summary>
        /// Устанавливает текст кнопки подтверждения документа.
        /// </summary>
        /// <param name="caption"> Текст кнопки.</param>
        public void SetApproveButtonCaption(string caption)
        {
            ConfirmButton.ButtonTextTop = caption;
            ConfirmButton.Invalidate();
            // ResetBindings(false) makes the bound controls read all values from the Outgo again;
            // false means only values changed, not the list schema.
            OutgoBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Устанавливает текст кнопки Назад.
        /// </summary>
        /// <param name="caption"> Текст кнопки.</param>
        public void SetBackButtonCaption(string caption)
        {
            BackButton.ButtonTextTop = caption;
            BackButton.Invalidate();
        }

        /// <summary>
        /// Устанавливает режим, запрещающий редактирование.
        /// </summary>
        public void SetDisallowEdit()
        {
            // The reverse of SetAllowEdit: the textboxes give way to labels, the three editing
            // buttons are greyed out, and approve, list and edit are enabled.
            SetEditable(false);
            DisableButton(ContractorButton);
            DisableButton(NumberButton);
            DisableButton(CommentButton);

            EnableButton(ConfirmButton);
            EnableButton(ToListButton);
            EnableButton(EditButton);
        }

        /// <summary>
        /// Устанавливает фокус на кнопку перехода к списку.
        /// </summary>
        public void SetFocus()
        {
            // Only ToListButton receives the focus here, whatever the current mode is.
            ToListButton.Focus();
        }

        /// <summary>
        /// Устанавливает размер шрифта.
        /// </summary>
        /// <param name="titleFontSize"> Размер шрифта заголовков.</param>
        /// <param name="regularFontSize"> Размер шрифта основного текста.</param>
        /// <param name="smallFontSize"> Размер мелкого шрифта.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // Labels, textboxes and the date picker take regularFontSize, and all buttons take
            // smallFontSize.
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
        }

        /// <summary>
        /// Устанавливает расходную накладную.
        /// </summary>
        /// <param name="outgo"> Расходная накладная.</param>
        public void SetOutgo(Outgo outgo)
        {
            // A null Outgo is rejected, so ClearView is the way to detach the current document.
            if (outgo == null)
                throw new ArgumentNullException("outgo");

            // The steps run in the order unbind, swap, rebind. This keeps any binding from
            // pointing at the previous object and avoids duplicate bindings when SetOutgo is
            // called again.
            UnBindControls();
            OutgoBindingSource.DataSource = outgo;
            BindControls();
        }

        /// <summary>
        /// Устанавливает размеры компонента.
        /// </summary>
        /// <param name="width"> Ширина.</param>
        /// <param name="height"> Высота.</param>
        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Устанавливает текст кнопки перехода к вводу.
        /// </summary>
        /// <param name="caption"> Текст кнопки.</param>
        public void SetToInputButtonCaption(string caption)
        {
            // The new caption is drawn only after Invalidate triggers a repaint, as in the other
            // caption setters.
            ToInputButton.ButtonTextTop = caption;
            ToInputButton.Invalidate();
        }

        /// <summary>
        /// Событие нажатия на кнопку Назад.
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        /// Событие нажатия на кнопку выбора поставщика.
        /// </summary>
        public event EventHandler ChooseContractorEvent;

        /// <summary>
        /// Событие нажатия на кнопку подтверждения документа.
        /// </summary>
        public event EventHandler ConfirmEvent;

        /// <summary>
        /// Событие нажатия на кнопку редактирования документа.
        /// </summary>
        public event EventHandler EditEvent;

        /// <summary>
        /// Событие редактирования текста.
        /// </summary>
        public event EventHandler<TextEditEventArgs> TextEditEvent;

        /// <summary>
        /// Событие перехода к вводу товаров.
        /// </summary>
        public event EventHandler ToInputEvent;

        /// <summary>
        /// Событие перехода к списку товаров.
        /// </summary>
        public event EventHandler ToListEvent;
        #endregion
    }
}
