/*
 * A modal Windows Forms dialog that lists validation results, each with a severity icon, and shows
 * the selected entry's note or text in a read-only box under the list. The constructor builds the
 * controls, wires the selection and close handlers, then applies button images and font sizes from
 * the settings. Callers set Title and pass results to SetValidations before ShowView, which blocks
 * until the back button closes the dialog.
 */
namespace ObmeMex.Views.MessageForms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ObmeMex.Domain;
    using ObmeMex.Domain.Data;
    using ObmeMex.Extensions;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Views;

    public class FormValidations : Form, IDialogValidationsView
    {
        private TextBox ValidateItemTextbox;
        private ListView ValidatesListView;
        private ColumnHeader LevelColumn;
        private ButtonImg buttonNo;
        private Label HeaderLabel;
        private ColumnHeader TextColumn;

        private IContainer components = null;
        private ImageList LevelImageList;
        private ComponentResourceManager manager = new ComponentResourceManager(typeof(FormValidations));

        public FormValidations()
        {
            InitializeComponent();

            BindEvents();

            SetImages();

            // Runs after InitializeComponent so the configured sizes replace the fonts set in the
            // designer code.
            SetFontSize();
        }
        
        private void BindEvents()
        {
            ValidatesListView.SelectedIndexChanged += (s, e) =>
            {
                // Uses the focused item, so with no focused row the detail box is hidden rather
                // than showing stale text.
                ListViewItem viewItem = ValidatesListView.FocusedItem;
                if (viewItem == null)
                {
                    ValidateItemTextbox.Visible = false;
                    return;
                }

                // Note wins whenever it is not null, so an empty Note hides the box even if Text
                // has content; Text is used only when Note is null.
                string text = ((Validation)viewItem.Tag).Note ?? ((Validation)viewItem.Tag).Text;

                if (string.IsNullOrEmpty(text))
                {
                    ValidateItemTextbox.Visible = false;
                    return;
                }

                ValidateItemTextbox.Text = text;
                ValidateItemTextbox.Visible = true;
            };

            buttonNo.Click += (s, e) => Close();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.ValidatesListView = new System.Windows.Forms.ListView();
            this.LevelColumn = new System.Windows.Forms.ColumnHeader();
            this.TextColumn = new System.Windows.Forms.ColumnHeader();
            this.LevelImageList = new System.Windows.Forms.ImageList();
            this.ValidateItemTextbox = new System.Windows.Forms.TextBox();
            this.buttonNo = new Helpers.ButtonImg();
            this.SuspendLayout();
            //
            // HeaderLabel
            //
            this.HeaderLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.HeaderLabel.BackColor = System.Drawing.Color.White;
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.HeaderLabel.Location = new System.Drawing.Point(10, 7);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(221, 34);
            this.HeaderLabel.Text = "...";

            //
            // ValidatesListView
            //
            this.ValidatesListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ValidatesListView.Columns.Add(LevelColumn);
            this.ValidatesListView.Columns.Add(TextColumn);
            this.ValidatesListView.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidatesListView.FullRowSelect = true;
            this.ValidatesListView.Location = new System.Drawing.Point(3, 44);
            this.ValidatesListView.Name = "ValidatesListView";
            this.ValidatesListView.Size = new System.Drawing.Size(234, 168);
            this.ValidatesListView.SmallImageList = LevelImageList;
            this.ValidatesListView.TabIndex = 0;
            this.ValidatesListView.View = View.Details;

            this.LevelColumn.Text = "";
            this.LevelColumn.Width = 17;

            this.TextColumn.Text = "Текст";
            this.TextColumn.Width = 210;

            this.LevelImageList.Images.Clear();
            this.LevelImageList.Images.Add(System.Drawing.SystemIcons.Information);
            this.LevelImageList.Images.Add(System.Drawing.SystemIcons.Warning);
            this.LevelImageList.Images.Add(System.Drawing.SystemIcons.Error);
            
            //
            // ValidateItemTextbox
            //
            this.ValidateItemTextbox.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.ValidateItemTextbox.BackColor = System.Drawing.Color.White;
            this.ValidateItemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ValidateItemTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ValidateItemTextbox.ForeColor = System.Drawing.Color.Red;
            this.ValidateItemTextbox.Location = new System.Drawing.Point(3, 218);
            this.ValidateItemTextbox.Multiline = true;
            this.ValidateItemTextbox.Name = "ValidateItemTextbox";
            this.ValidateItemTextbox.ReadOnly = true;
            this.ValidateItemTextbox.ScrollBars = ScrollBars.Both;
            this.ValidateItemTextbox.Size = new System.Drawing.Size(234, 55);
            this.ValidateItemTextbox.TabIndex = 1;
            this.ValidateItemTextbox.Text = "...";
            this.ValidateItemTextbox.Visible = false;
            
            //
            // buttonNo
            //
            this.buttonNo.Anchor = ((AnchorStyles)(AnchorStyles.Bottom))| AnchorStyles.Left | AnchorStyles.Right;
            this.buttonNo.ButtonTextTop = "Назад";
            this.buttonNo.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.buttonNo.Location = new System.Drawing.Point(65, 279);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(110, 38);
            this.buttonNo.TabIndex = 2;
            this.buttonNo.TextColorClicked = System.Drawing.Color.White;
            this.buttonNo.TextColorDefault = System.Drawing.Color.Black;
            this.buttonNo.TextColorFocused = System.Drawing.Color.Black;

            //
            // FormValidations
            //
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.ValidateItemTextbox);
            this.Controls.Add(this.ValidatesListView);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.buttonNo);
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "FormValidations";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        
        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<Ui.Logic.Abstract.IUiLogicContainer>().ResolveSettingsFactory().Create();
            HeaderLabel.SetFont(settings.TitleFontSize);
            buttonNo.SetFont(settings.TitleFontSize);
            ValidatesListView.SetFont(settings.RegularFontSize);
            ValidateItemTextbox.SetFont(settings.SmallFontSize);
        }
        
        private void SetImages()
        {
            this.buttonNo.SetBigImages();
        }
        
        #region IDialogValidationsView Members

        public string Title
        {
            get { return HeaderLabel.Text; }
            set { HeaderLabel.Text = value; }
        }

        public void SetValidations(IEnumerable<Validation> validations)
        {
            if (validations == null)
            {
                throw new ArgumentNullException("validations");
            }

            // Clearing first makes each call replace the list instead of appending to it.
            ValidatesListView.Items.Clear();

            foreach (Validation validation in validations)
            {
                // The Tag carries the Validation that the selection handler casts back to read
                // Note and Text.
                var listViewItem = new ListViewItem { Tag = validation };

                // The item's own text stays empty so the first column shows only the icon, and
                // this sub-item fills the text column.
                listViewItem.SubItems.Add(validation.Text);

                // Indices follow the order images were added to LevelImageList: 0 Information, 1
                // Warning, 2 Error; any other level keeps the default index and shows no icon.
                switch (validation.Level)
                {
                    case ValidationLevel.Error:
                        listViewItem.ImageIndex = 2;
                        break;
                    case ValidationLevel.Warning:
                        listViewItem.ImageIndex = 1;
                        break;
                    case ValidationLevel.Useful:
                        listViewItem.ImageIndex = 0;
                        break;
                }

                ValidatesListView.Items.Add(listViewItem);
            }
        }

        public void ShowView()
        {
            ValidateItemTextbox.Text = string.Empty;

            FormParams.Adjust(this);
            
            // ShowDialog returns only after the form closes.
            ShowDialog();
        }
        #endregion
    }
}
