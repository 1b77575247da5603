/*
 * Shows a settings page with two drop-down lists, one for individual goods and one for weighed
 * goods, and reports button clicks through BackEvent and SaveEvent. A caller fills each list with
 * its Set...Elements method, may then set the selected Id through the matching property, and reads
 * it back on save. Each list displays Text and uses Id as its value, so the properties work with
 * Ids, not positions. ClearView unbinds both lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Views.Resolution240x320.Settings
{
    public class PageSettingsRestrictions : UserControl, IPageSettingsRestrictionsView, IView
    {
        private System.ComponentModel.IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonSave;
        private ComboBox comboBoxQuantityControlWeight;
        private Label labelPriceIncomeNoAdd;
        private ComboBox comboBoxQuantityControlIndividual;
        private Label label1;

        public event EventHandler BackEvent;
        public event EventHandler SaveEvent;

        /// <summary>
        /// Returns -1 when no item is selected, for example before binding or after ClearView;
        /// otherwise returns the bound element's Id cast to int. Setting the property selects the
        /// element with that Id, so it only has an effect after the list is bound.
        /// </summary>
        public int QuantityControlIndividualSelected
        {
            get {
                if (comboBoxQuantityControlIndividual.SelectedIndex < 0)
                {
                    return -1;
                }
                return (int)comboBoxQuantityControlIndividual.SelectedValue; 
            }
            set { comboBoxQuantityControlIndividual.SelectedValue = value; }
        }
        
        /// <summary>
        /// Follows the same rules as QuantityControlIndividualSelected, but for the weight list.
        /// </summary>
        public int QuantityControlWeightSelected
        {
            get {
                if (comboBoxQuantityControlWeight.SelectedIndex < 0)
                {
                    return -1;
                }
                return (int)comboBoxQuantityControlWeight.SelectedValue; 
            }
            set { comboBoxQuantityControlWeight.SelectedValue = value; }
        }
        
        public PageSettingsRestrictions()
        {
            InitializeComponent();
            // The page starts hidden, and IView.Show makes it visible.
            Visible = false;

            // Handlers are wired after InitializeComponent because the buttons only exist from
            // that point.
            BindEvents();
            SetImages();
        }

        private void BindEvents()
        {
            buttonSave.Click += (s, e) => OnSaveEvent();
            buttonBack.Click += (s, e) => OnBackEvent();
        }

        /// <summary>
        /// Once DataSource is null, both lists are empty and both selected properties return -1
        /// until new elements are set.
        /// </summary>
        public void ClearView()
        {
            comboBoxQuantityControlWeight.DataSource = null;
            comboBoxQuantityControlIndividual.DataSource = null;
        }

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
            this.buttonBack = new ButtonImg();
            this.buttonSave = new ButtonImg();
            this.comboBoxQuantityControlWeight = new ComboBox();
            this.labelPriceIncomeNoAdd = new Label();
            this.comboBoxQuantityControlIndividual = new ComboBox();
            this.label1 = new Label();
            this.SuspendLayout();
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 6;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;
            this.buttonSave.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonSave.ButtonTextTop = "Сохранить";
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonSave.Location = new System.Drawing.Point(127, 270);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(110, 27);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.TextColorClicked = System.Drawing.Color.White;
            this.buttonSave.TextColorDefault = System.Drawing.Color.Black;
            this.buttonSave.TextColorFocused = System.Drawing.Color.Black;
            this.comboBoxQuantityControlWeight.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxQuantityControlWeight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxQuantityControlWeight.Location = new System.Drawing.Point(18, 68);
            this.comboBoxQuantityControlWeight.Name = "comboBoxQuantityControlWeight";
            this.comboBoxQuantityControlWeight.Size = new System.Drawing.Size(199, 25);
            this.comboBoxQuantityControlWeight.TabIndex = 2;
            this.labelPriceIncomeNoAdd.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.labelPriceIncomeNoAdd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.labelPriceIncomeNoAdd.Location = new System.Drawing.Point(7, 48);
            this.labelPriceIncomeNoAdd.Name = "labelPriceIncomeNoAdd";
            this.labelPriceIncomeNoAdd.Size = new System.Drawing.Size(226, 20);
            this.labelPriceIncomeNoAdd.Text = "Контроль к-ва весового тов.:";
            this.comboBoxQuantityControlIndividual.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.comboBoxQuantityControlIndividual.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.comboBoxQuantityControlIndividual.Location = new System.Drawing.Point(19, 21);
            this.comboBoxQuantityControlIndividual.Name = "comboBoxQuantityControlIndividual";
            this.comboBoxQuantityControlIndividual.Size = new System.Drawing.Size(199, 25);
            this.comboBoxQuantityControlIndividual.TabIndex = 1;
            this.label1.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(8, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(226, 20);
            this.label1.Text = "Контроль к-ва штучного тов.:";
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.comboBoxQuantityControlWeight);
            this.Controls.Add(this.labelPriceIncomeNoAdd);
            this.Controls.Add(this.comboBoxQuantityControlIndividual);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSave);
            this.Name = "PageSettingsRestrictions";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        private void OnBackEvent()
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if a
            // subscriber detaches in between.
            var handler = BackEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnSaveEvent()
        {
            var handler = SaveEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void IView.Show()
        {
            Show();
        }

        void IView.Hide()
        {
            Hide();
        }

        public void SetFocus()
        {
            buttonSave.Focus();
        }

        /// <summary>
        /// titleFontSize is not used; labels and lists take the regular size, and buttons take the
        /// small size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            label1.SetFont(regularFontSize);
            labelPriceIncomeNoAdd.SetFont(regularFontSize);
            comboBoxQuantityControlIndividual.SetFont(regularFontSize);
            comboBoxQuantityControlWeight.SetFont(regularFontSize);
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
            // Nulling first forces a rebind even when the same list instance is passed again,
            // because assigning an unchanged DataSource does nothing.
            comboBoxQuantityControlIndividual.DataSource = null;
            comboBoxQuantityControlIndividual.DataSource = elements;
            comboBoxQuantityControlIndividual.DisplayMember = "Text";
            comboBoxQuantityControlIndividual.ValueMember = "Id";
        }

        public void SetQuantityControlWeightElements(List<DropDownListElement> elements)
        {
            // Uses the same steps as SetQuantityControlIndividualElements, applied to the weight
            // list.
            comboBoxQuantityControlWeight.DataSource = null;
            comboBoxQuantityControlWeight.DataSource = elements;
            comboBoxQuantityControlWeight.DisplayMember = "Text";
            comboBoxQuantityControlWeight.ValueMember = "Id";
        }

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Control.Invoke runs the delegate on the thread that owns this control and blocks the
        /// caller until it returns.
        /// </summary>
        object IView.Invoke(Delegate method)
        {
            return Invoke(method);
        }

        object IView.Invoke(Delegate method, object[] args)
        {
            return Invoke(method, args);
        }
    }
}
