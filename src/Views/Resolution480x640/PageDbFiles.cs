/*
 * A Windows Forms page that lists the database files of one division and lets the user delete a
 * file, delete the division, or go back. The caller fills it with SetDivisionName and SetDbFiles,
 * sizes it with SetSize and then calls SetFocus. Each list item keeps its DbFile in Tag, so the
 * selected row maps back to the object without a lookup. The three buttons only raise events. A
 * handler is expected to read SelectedDbFile to learn which file the action concerns.
 */
namespace ObmeMex.Views.Resolution480x640
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ObmeMex.Domain.Data.Sprav;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Abstract;
    using ObmeMex.Ui.Logic.Views;

    public class PageDbFiles : UserControl, IPageDbFilesView
    {
        private IContainer components;
        private ButtonImg buttonBack;
        private ButtonImg buttonDeleteDivision;
        private ButtonImg buttonDeleteDbFile;
        private ListView listViewDbFiles;
        private Label fldDivisionName;

        /// <summary>
        /// Getter: takes the first selected index, so with several rows selected only the topmost
        /// counts. It returns null when nothing is selected or the row's Tag is not a DbFile.
        /// </summary>
        public DbFile SelectedDbFile
        {
            get
            {
                if (this.listViewDbFiles.SelectedIndices.Count > 0)
                {
                    var listViewItem = this.listViewDbFiles.Items[this.listViewDbFiles.SelectedIndices[0]];
                    return listViewItem.Tag as DbFile;
                }
                return null;
            }

            // Setter: rows are matched by Name, not by reference, so a different DbFile instance
            // with an equal Name still selects its row. Every row with that Name gets selected,
            // and passing null clears the whole selection.
            set
            {
                foreach (ListViewItem listViewItem in this.listViewDbFiles.Items)
                {
                    var dbFile = listViewItem.Tag as DbFile;

                    if (dbFile != null)
                    {
                        listViewItem.Selected = value != null && dbFile.Name == value.Name;
                    }
                    else
                    {
                        listViewItem.Selected = false;
                    }
                }
            }
        }

        public event EventHandler BackEvent;

        public event EventHandler DeleteDbFileEvent;

        public event EventHandler DeleteDivisionEvent;

        public PageDbFiles()
        {
            this.InitializeComponent();
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        private void BindEvents()
        {
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
            this.buttonDeleteDbFile.Click += (s, e) => this.OnDeleteDbFileEvent();
            this.buttonDeleteDivision.Click += (s, e) => this.OnDeleteDivisionEvent();
        }

        public void ClearView()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonDeleteDbFile = new ButtonImg();
            this.buttonDeleteDivision = new ButtonImg();
            this.buttonBack = new ButtonImg();
            this.listViewDbFiles = new ListView();
            this.fldDivisionName = new Label();
            this.SuspendLayout();
            this.buttonDeleteDbFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDeleteDbFile.ButtonTextTop = "Удалить файл БД";
            this.buttonDeleteDbFile.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.buttonDeleteDbFile.Location = new Point(3, 358);
            this.buttonDeleteDbFile.Name = "buttonDeleteDbFile";
            this.buttonDeleteDbFile.Size = new Size(195, 110);
            this.buttonDeleteDbFile.TabIndex = 3;
            this.buttonDeleteDbFile.TextColorClicked = Color.White;
            this.buttonDeleteDbFile.TextColorDefault = Color.Black;
            this.buttonDeleteDbFile.TextColorFocused = Color.Black;
            this.buttonDeleteDivision.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonDeleteDivision.ButtonTextTop = "Удалить подразд.";
            this.buttonDeleteDivision.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.buttonDeleteDivision.Location = new Point(261, 358);
            this.buttonDeleteDivision.Name = "buttonDeleteDivision";
            this.buttonDeleteDivision.Size = new Size(216, 110);
            this.buttonDeleteDivision.TabIndex = 4;
            this.buttonDeleteDivision.TextColorClicked = Color.White;
            this.buttonDeleteDivision.TextColorDefault = Color.Black;
            this.buttonDeleteDivision.TextColorFocused = Color.Black;
            this.buttonBack.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.buttonBack.Location = new Point(3, 527);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(195, 70);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.TextColorClicked = Color.White;
            this.buttonBack.TextColorDefault = Color.Black;
            this.buttonBack.TextColorFocused = Color.Black;
            this.listViewDbFiles.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.listViewDbFiles.FullRowSelect = true;
            this.listViewDbFiles.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewDbFiles.Location = new Point(3, 31);
            this.listViewDbFiles.Name = "listViewDbFiles";
            this.listViewDbFiles.Size = new Size(474, 321);
            this.listViewDbFiles.TabIndex = 0;
            this.listViewDbFiles.View = View.Details;
            this.fldDivisionName.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.fldDivisionName.Location = new Point(3, 0);
            this.fldDivisionName.Name = "fldDivisionName";
            this.fldDivisionName.Size = new Size(464, 28);
            this.fldDivisionName.Text = "...";
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.fldDivisionName);
            this.Controls.Add(this.listViewDbFiles);
            this.Controls.Add(this.buttonDeleteDbFile);
            this.Controls.Add(this.buttonDeleteDivision);
            this.Controls.Add(this.buttonBack);
            this.Name = "PageDbFiles";
            this.Size = new Size(480, 600);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The list is rebuilt from scratch, so any earlier selection is lost. A null sequence
        /// throws when enumerated. Each item shows the file's Name and carries the DbFile itself.
        /// </summary>
        public void SetDbFiles(IEnumerable<DbFile> dbfiles)
        {
            this.listViewDbFiles.Items.Clear();
            foreach (var dbFile in dbfiles)
            {
                var listViewItem = new ListViewItem { Text = dbFile.Name, Tag = dbFile };
                this.listViewDbFiles.Items.Add(listViewItem);
            }
        }

        public void SetDivisionName(string divisionName)
        {
            this.fldDivisionName.Text = divisionName;
        }

        /// <summary>
        /// Focus goes to the back button, not the list. If rows exist but none is selected, row 0
        /// is selected so that SelectedDbFile is non-null for a later delete. An empty list stays
        /// without selection.
        /// </summary>
        public void SetFocus()
        {
            this.buttonBack.Focus();

            if (this.listViewDbFiles.Items.Count > 0)
            {
                if (!(from ListViewItem item in this.listViewDbFiles.Items where item.Selected select item).Any())
                {
                    this.listViewDbFiles.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// All buttons share the small size, while the list and the division label use the regular
        /// size.
        /// </summary>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            ControlHelper.SetFont(this.buttonBack, smallFontSize);
            ControlHelper.SetFont(this.buttonDeleteDivision, smallFontSize);
            ControlHelper.SetFont(this.buttonDeleteDbFile, smallFontSize);
            ControlHelper.SetFont(this.listViewDbFiles, regularFontSize);
            ControlHelper.SetFont(this.fldDivisionName, regularFontSize);
        }

        private void SetImages()
        {
            this.buttonDeleteDbFile.SetBigImages();
            this.buttonDeleteDivision.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        /// <summary>
        /// The single column is created only on the first call, with width minus 10% truncated:
        /// width 480 gives 480 - 48 = 432. Later calls resize the page but leave that column's
        /// width unchanged.
        /// </summary>
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;
            if (this.listViewDbFiles.Columns.Count == 0)
            {
                this.listViewDbFiles.Columns.Add("Файлы БД", width - (int)(width * 0.1), HorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Copying the delegate to a local avoids invoking null if the last subscriber detaches
        /// after the check.
        /// </summary>
        private void OnBackEvent()
        {
            var handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDeleteDbFileEvent()
        {
            var handler = this.DeleteDbFileEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnDeleteDivisionEvent()
        {
            var handler = this.DeleteDivisionEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These explicit interface members forward to Control; Invoke marshals the delegate onto
        /// the thread that created the control's handle.
        /// </summary>
        void IView.Show()
        {
            this.Show();
        }

        void IView.Hide()
        {
            this.Hide();
        }

        object IView.Invoke(Delegate @delegate)
        {
            return this.Invoke(@delegate);
        }

        object IView.Invoke(Delegate @delegate, object[] objArray)
        {
            return this.Invoke(@delegate, objArray);
        }
    }
}
