/*
 * Implements the restrictions settings view as a user control. A presenter fills the two combo
 * boxes with DropDownListElement lists, reads or sets the selected Id through the two Selected
 * properties, and listens for the Save and Back events raised by the matching buttons. The control
 * starts hidden and is shown or hidden through IView, and ClearView unbinds both lists until they
 * are filled again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Ui.Logic.Views.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Views.Resolution480x640.Settings
{
    public partial class PageSettingsRestrictions : UserControl, IPageSettingsRestrictionsView
    {
        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;

        public int QuantityControlWeightSelected
        {
            get
            {
                // Returns -1 when nothing is selected, for example after ClearView or before a
                // list is bound, so callers get a sentinel instead of casting a missing value.
                if (comboBoxQuantityControlWeight.SelectedIndex < 0)
                    return -1;

                // SelectedValue is the Id of the chosen element because ValueMember is "Id"; the
                // cast requires that Id is an int.
                return (int)comboBoxQuantityControlWeight.SelectedValue;
            }
            set
            {
                comboBoxQuantityControlWeight.SelectedValue = value;
            }
        }

        public int QuantityControlIndividualSelected
        {
            get
            {
                if (comboBoxQuantityControlIndividual.SelectedIndex < 0)
                    return -1;

                return (int)comboBoxQuantityControlIndividual.SelectedValue;
            }
            set
            {
                comboBoxQuantityControlIndividual.SelectedValue = value;
            }
        }

        public PageSettingsRestrictions()
        {
            InitializeComponent();
            // Created hidden, so the page appears only when IView.Show is called.
            this.Visible = false;
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        private void OnBackEvent()
        {
            // Copied to a local so the null check and the call use the same delegate even if a
            // subscriber detaches in between.
            EventHandler handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            EventHandler handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void ClearView()
        {
            comboBoxQuantityControlWeight.DataSource = null;
            comboBoxQuantityControlIndividual.DataSource = null;
        }

        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            labelPriceIncomeNoAdd.SetFont(regularFontSize);
            comboBoxQuantityControlIndividual.SetFont(regularFontSize);
            comboBoxQuantityControlWeight.SetFont(regularFontSize);
            // Buttons take the small size while labels and combo boxes take the regular size.
            buttonBack.SetFont(smallFontSize);
            buttonSave.SetFont(smallFontSize);
        }

        private void SetImages()
        {
            buttonBack.SetBigImages();
            buttonSave.SetBigImages();
        }

        public void SetQuantityControlIndividualElements(List<DropDownListElement> elements)
        {
            // Clearing the source first makes the combo box rebind even when the same list
            // instance is passed again.
            comboBoxQuantityControlIndividual.DataSource = null;
            comboBoxQuantityControlIndividual.DataSource = elements;
            // Text is what the user sees, and Id is what the Selected properties read and write.
            comboBoxQuantityControlIndividual.DisplayMember = "Text";
            comboBoxQuantityControlIndividual.ValueMember = "Id";
        }

        public void SetQuantityControlWeightElements(List<DropDownListElement> elements)
        {
            comboBoxQuantityControlWeight.DataSource = null;
            comboBoxQuantityControlWeight.DataSource = elements;
            comboBoxQuantityControlWeight.DisplayMember = "Text";
            comboBoxQuantityControlWeight.ValueMember = "Id";
        }

        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
        }
    }
}
