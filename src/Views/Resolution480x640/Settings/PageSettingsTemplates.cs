/*
 * A WinForms user control that serves as the view for editing barcode templates. Its four buttons
 * raise AddEvent, DeleteEvent, SaveEvent and BackEvent, and the listener reads or writes the state
 * through the public members: the template list, the selected template, and the new template's
 * code length and prefix. The constructor must call InitializeComponent before BindEvents and
 * SetImages, because both use the buttons that InitializeComponent creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;
using ControlHelper = ObmeMex.Helpers.ControlHelper;
using ImgButtonExtension = ObmeMex.Helpers.ImgButtonExtension;

namespace ObmeMex.Views.Resolution480x640.Settings
{
	public partial class PageSettingsTemplates : UserControl, IPageSettingsTemplatesView, IView
    {
        public event EventHandler AddEvent;
        public event EventHandler BackEvent;
        public event EventHandler DeleteEvent;
        public event EventHandler SaveEvent;

        public PageSettingsTemplates()
        {
             InitializeComponent();
             // The control starts hidden and appears only once IView.Show is called.
             Visible = false;
             BindEvents();
             SetImages();
        }

        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
            buttonDelete.Click += (s, e) => OnDeleteEvent();
            buttonAdd.Click += (s, e) => OnAddEvent();
        }

        /// <summary>
        /// The getter maps the checked radio button to a code length, testing radioButton5 first,
        /// and throws ArgumentException if neither is checked. The setter checks only the matching
        /// button and throws for any other enum value.
        /// </summary>
        public AssortmentCodeLengths NewTemplateCodeLength
        {
            get
            {
                if (radioButton5.Checked)
                    return AssortmentCodeLengths.FiveSymbolCodes;

                if (radioButton6.Checked)
                    return AssortmentCodeLengths.SixSymbolCodes;

                throw new ArgumentException("Неизвестная длина кода товара");
            }
            set
            {
                switch (value)
                {
                    case AssortmentCodeLengths.FiveSymbolCodes:
                        radioButton5.Checked = true;
                        break;
                    case AssortmentCodeLengths.SixSymbolCodes:
                        radioButton6.Checked = true;
                        break;
                    default:
                        throw new ArgumentException("Неизвестная длина кода товара");
                }
            }
        }

        public string NewTemplatePrefix
        {
            get { return textBoxPrefix.Text; }
            set { textBoxPrefix.Text = value; }
        }

        #region IView

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }
        object IView.Invoke(Delegate method, params object[] args)
        {
            return Invoke(method, args);
        }

        #endregion

        #region IPageSettingsView

        public void SetBarcodeTemplates(List<BarcodeTemplate> templates)
        {
            // Clearing DataSource first forces a full rebind, even when the same list instance is
            // passed in again.
            listBoxTemplates.DataSource = null;
            // DisplayMember is set again after the reset so that each row shows the item's
            // TemplateStr.
            listBoxTemplates.DisplayMember = "TemplateStr";
            listBoxTemplates.DataSource = templates;
        }

        public BarcodeTemplate SelectedBarcodeTemplate
        {
            // Returns null when no row is selected. The cast holds because SetBarcodeTemplates
            // binds only BarcodeTemplate items.
            get { return (BarcodeTemplate) listBoxTemplates.SelectedItem; }
        }

        /// <summary>
        /// The list, the labels, the prefix box and the radio buttons get the regular size, and the
        /// four buttons get the small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(listBoxTemplates, regularFontSize);
            ControlHelper.SetFont(labelPrefix, regularFontSize);
            ControlHelper.SetFont(textBoxPrefix, regularFontSize);
            ControlHelper.SetFont(label2, regularFontSize);
            ControlHelper.SetFont(radioButton5, regularFontSize);
            ControlHelper.SetFont(radioButton6, regularFontSize);
            ControlHelper.SetFont(buttonAdd, smallFontSize);
            ControlHelper.SetFont(buttonDelete, smallFontSize);
            ControlHelper.SetFont(buttonBack, smallFontSize);
            ControlHelper.SetFont(buttonSave, smallFontSize);
        }

        private void SetImages()
        {
            ImgButtonExtension.SetBigImages(buttonSave);
            ImgButtonExtension.SetBigImages(buttonBack);
            ImgButtonExtension.SetBigImages(buttonDelete);
            ImgButtonExtension.SetBigImages(buttonAdd);
        }
        public void SetSize(Int32 width, Int32 height)
        {
            Width = width;
            Height = height;
        }
        public void SetFocus()
        {
            // Focus goes to the save button, so the default action is saving.
            buttonSave.Focus();
        }

        public void ClearView()
        {
        }

		#endregion

        /// <summary>
        /// The event is raised only when a handler is attached, which avoids a
        /// NullReferenceException when there are no subscribers.
        /// </summary>
        private void OnSaveEvent()
        {
            if (SaveEvent != null)
                SaveEvent(this, EventArgs.Empty);
        }
        private void OnBackEvent()
        {
            if (BackEvent != null)
                BackEvent(this, EventArgs.Empty);
        }
        private void OnDeleteEvent()
        {
            if (DeleteEvent != null)
                DeleteEvent(this, EventArgs.Empty);
        }
        private void OnAddEvent()
        {
            if (AddEvent != null)
                AddEvent(this, EventArgs.Empty);
        }
	}
}
