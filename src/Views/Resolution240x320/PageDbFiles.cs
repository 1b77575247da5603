/*
 * Provides a page laid out for a 240x320 screen that lists database files under a division name,
 * with Back, delete-file and delete-division buttons. The presenter fills it through SetDbFiles,
 * SetDivisionName and the SelectedDbFile setter. The control turns each button click into
 * BackEvent, DeleteDbFileEvent or DeleteDivisionEvent without acting on it itself. Every list item
 * carries its DbFile in Tag, which is how the selection is read back. The page is created hidden,
 * and SetSize must be called to create the list's only column.
 */
namespace ObmeMex.Views.Resolution240x320
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using ObmeMex.Domain.Data.Sprav;
    using ObmeMex.Helpers;
    using ObmeMex.Ui.Logic.Views;

    /// <summary>
    ///     Класс для работы со страницей выбора файла базы данных.
    /// </summary>
    public class PageDbFiles : UserControl, IPageDbFilesView
    {
        /// <summary>
        ///     Инициализирует новый экземпляр класса.
        /// </summary>
        public PageDbFiles()
        {
            // The child controls must exist before BindEvents and SetImages touch the buttons, so
            // InitializeComponent runs first.
            this.InitializeComponent();
            // The page starts hidden, and nothing in this class makes it visible.
            this.Visible = false;
            this.BindEvents();
            this.SetImages();
        }

        /// <summary>
        ///     Происходит при нажатии кнопки «Назад».
        /// </summary>
        public event EventHandler BackEvent;

        /// <summary>
        ///     Происходит при нажатии кнопки «Удалить файл БД».
        /// </summary>
        public event EventHandler DeleteDbFileEvent;

        /// <summary>
        ///     Происходит при нажатии кнопки «Удалить подразделение».
        /// </summary>
        public event EventHandler DeleteDivisionEvent;

        /// <summary>
        ///     Выбранный объект базы данных.
        /// </summary>
        public DbFile SelectedDbFile
        {
            get
            {
                // Only the first selected index is used. The result is null when nothing is
                // selected or when that item's Tag is not a DbFile.
                return this.listViewDbFiles.SelectedIndices.Count > 0
                           ? (this.listViewDbFiles.Items[this.listViewDbFiles.SelectedIndices[0]].Tag as DbFile)
                           : null;
            }

            set
            {
                // Matching is by DbFile.Name, not by reference, so every item whose name equals
                // value.Name becomes selected. Passing null deselects all items.
                foreach (ListViewItem item in this.listViewDbFiles.Items)
                {
                    var dbFile = item.Tag as DbFile;

                    if (dbFile != null)
                    {
                        item.Selected = value != null && dbFile.Name == value.Name;
                    }
                    else
                    {
                        // Items without a DbFile tag are always deselected.
                        item.Selected = false;
                    }
                }
            }
        }

        /// <summary>
        ///     Очищает представление.
        /// </summary>
        public void ClearView()
        {
        }

        /// <summary>
        ///     Устанавливает базы данных.
        /// </summary>
        /// <param name="dbfiles">Базы данных.</param>
        public void SetDbFiles(IEnumerable<DbFile> dbfiles)
        {
            // The whole list is replaced, which drops any previous selection; enumerating a null
            // argument throws.
            this.listViewDbFiles.Items.Clear();

            foreach (DbFile dbFile in dbfiles)
            {
                // Tag holds the DbFile so that SelectedDbFile can return the object itself rather
                // than its displayed name.
                var item = new ListViewItem { Text = dbFile.Name, Tag = dbFile };
                this.listViewDbFiles.Items.Add(item);
            }
        }               

        /// <summary>
        ///     Устанавливает название подразделения.
        /// </summary>
        /// <param name="divisionName">Название подразделения.</param>
        public void SetDivisionName(string divisionName)
        {
            this.fldDivisionName.Text = divisionName;
        }

        /// <summary>
        ///     Устанавливает фокус.
        /// </summary>
        public void SetFocus()
        {
            // Focus goes to the Back button. The first file is preselected only when the list is
            // non-empty and nothing is selected yet, so a selection already made through
            // SelectedDbFile is kept.
            this.buttonBack.Focus();
            if (this.listViewDbFiles.Items.Count > 0)
            {
                if (!this.listViewDbFiles.Items.Cast<ListViewItem>().Any(item => item.Selected))
                {
                    this.listViewDbFiles.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        ///     Устанавливает размер шрифта.
        /// </summary>
        /// <param name="titleFontSize">Размер шрифта для заголовка.</param>
        /// <param name="regularFontSize">Размер шрифта для основного текста.</param>
        /// <param name="smallFontSize">Размер шрифта для маленького текста.</param>
        public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
        {
            // The buttons get the small size, while the list and the division label get the
            // regular size.
            ControlHelper.SetFont(this.buttonBack, smallFontSize);
            ControlHelper.SetFont(this.buttonDeleteDivision, smallFontSize);
            ControlHelper.SetFont(this.buttonDeleteDbFile, smallFontSize);

            ControlHelper.SetFont(this.listViewDbFiles, regularFontSize);
            ControlHelper.SetFont(this.fldDivisionName, regularFontSize);
        }

        /// <summary>
        ///     Устанавливает размер представления.
        /// </summary>
        /// <param name="width">Ширина.</param>
        /// <param name="height">Высота.</param>
        public void SetSize(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            // The single column is created only on the first call; later calls resize the control
            // but not the column. Its width leaves about a tenth free, with the fraction
            // truncated: width 240 gives 240 - 24 = 216, and width 245 gives 245 - 24 = 221.
            if (this.listViewDbFiles.Columns.Count == 0)
            {
                this.listViewDbFiles.Columns.Add(
                    "Файлы БД", width - (int)(width * 0.1), HorizontalAlignment.Left);
            }
        }

        /// <summary>
        ///     Освобождает ресурсы, занятые неуправляемыми ресурсами и опционально освобождает управляемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        ///     <c>True</c>, чтобы освободить управляемые и неуправляемые ресурсы; <c>false</c>, чтобы освободить только
        ///     неуправляемые ресурсы.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when called with disposing true and when
            // it exists. The base class then releases the child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Обрабатывает нажатия на кнопки страницы.
        /// </summary>
        private void BindEvents()
        {
            // Each click is only forwarded as the matching event.
            this.buttonBack.Click += (s, e) => this.OnBackEvent();
            this.buttonDeleteDbFile.Click += (s, e) => this.OnDeleteDbFileEvent();
            this.buttonDeleteDivision.Click += (s, e) => this.OnDeleteDivisionEvent();
        }

        /// <summary>
        ///     Вызывает событие "Назад".
        /// </summary>
        private void OnBackEvent()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException. With no subscribers the
            // click is ignored.
            EventHandler handler = this.BackEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Вызывает событие «Удалить файл БД».
        /// </summary>
        private void OnDeleteDbFileEvent()
        {
            // Uses the same copy-then-invoke pattern as OnBackEvent.
            EventHandler handler = this.DeleteDbFileEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Вызывает событие «Удалить подразделение».
        /// </summary>
        private void OnDeleteDivisionEvent()
        {
            // Uses the same copy-then-invoke pattern as OnBackEvent.
            EventHandler handler = this.DeleteDivisionEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Устанавливает изображения кнопок.
        /// </summary>
        private void SetImages()
        {
            // Runs after InitializeComponent, because it needs the three buttons to exist.
            this.buttonDeleteDbFile.SetBigImages();
            this.buttonDeleteDivision.SetBigImages();
            this.buttonBack.SetBigImages();
        }

        /// <summary>
        ///     Инициализирует компоненты страницы.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonDeleteDbFile = new ObmeMex.Helpers.ButtonImg();
            this.buttonDeleteDivision = new ObmeMex.Helpers.ButtonImg();
            this.buttonBack = new ObmeMex.Helpers.ButtonImg();
            this.listViewDbFiles = new System.Windows.Forms.ListView();
            this.fldDivisionName = new System.Windows.Forms.Label();
            this.SuspendLayout();

            //
            // buttonDeleteDbFile
            //
            this.buttonDeleteDbFile.Anchor =
                (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonDeleteDbFile.ButtonTextTop = "Удалить файл БД";
            this.buttonDeleteDbFile.Font = new System.Drawing.Font(
                "Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonDeleteDbFile.Location = new System.Drawing.Point(3, 238);
            this.buttonDeleteDbFile.Name = "buttonDeleteDbFile";
            this.buttonDeleteDbFile.Size = new System.Drawing.Size(110, 27);
            this.buttonDeleteDbFile.TabIndex = 3;
            this.buttonDeleteDbFile.TextColorClicked = System.Drawing.Color.White;
            this.buttonDeleteDbFile.TextColorDefault = System.Drawing.Color.Black;
            this.buttonDeleteDbFile.TextColorFocused = System.Drawing.Color.Black;

            //
            // buttonDeleteDivision
            //
            this.buttonDeleteDivision.Anchor =
                (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.buttonDeleteDivision.ButtonTextTop = "Удалить подразд.";
            this.buttonDeleteDivision.Font = new System.Drawing.Font(
                "Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonDeleteDivision.Location = new System.Drawing.Point(127, 238);
            this.buttonDeleteDivision.Name = "buttonDeleteDivision";
            this.buttonDeleteDivision.Size = new System.Drawing.Size(110, 27);
            this.buttonDeleteDivision.TabIndex = 4;
            this.buttonDeleteDivision.TextColorClicked = System.Drawing.Color.White;
            this.buttonDeleteDivision.TextColorDefault = System.Drawing.Color.Black;
            this.buttonDeleteDivision.TextColorFocused = System.Drawing.Color.Black;

            //
            // buttonBack
            //
            this.buttonBack.Anchor =
                (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonBack.ButtonTextTop = "Назад";
            this.buttonBack.Font = new System.Drawing.Font(
                "Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.buttonBack.Location = new System.Drawing.Point(3, 270);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(110, 27);
            this.buttonBack.TabIndex = 2;
            this.buttonBack.TextColorClicked = System.Drawing.Color.White;
            this.buttonBack.TextColorDefault = System.Drawing.Color.Black;
            this.buttonBack.TextColorFocused = System.Drawing.Color.Black;

            //
            // listViewDbFiles
            //
            this.listViewDbFiles.Font = new System.Drawing.Font(
                "Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listViewDbFiles.FullRowSelect = true;
            this.listViewDbFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDbFiles.Location = new System.Drawing.Point(3, 31);
            this.listViewDbFiles.Name = "listViewDbFiles";
            this.listViewDbFiles.Size = new System.Drawing.Size(234, 201);
            this.listViewDbFiles.TabIndex = 0;
            this.listViewDbFiles.View = System.Windows.Forms.View.Details;

            //
            // fldDivisionName
            //
            this.fldDivisionName.Location = new System.Drawing.Point(3, 0);
            this.fldDivisionName.Name = "fldDivisionName";
            this.fldDivisionName.Size = new System.Drawing.Size(234, 28);
            this.fldDivisionName.Text = "...";
            //
            // PageDbFiles
            //
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.fldDivisionName);
            this.Controls.Add(this.listViewDbFiles);
            this.Controls.Add(this.buttonDeleteDbFile);
            this.Controls.Add(this.buttonDeleteDivision);
            this.Controls.Add(this.buttonBack);
            this.Name = "PageDbFiles";
            this.Size = new System.Drawing.Size(240, 300);
            this.ResumeLayout(false);
        }

        /// <summary>
        ///     Обязательная переменная конструктора.
        /// </summary>
        private IContainer components;

        /// <summary>
        ///     Кнопка «Назад».
        /// </summary>
        private ButtonImg buttonBack;

        /// <summary>
        ///     Кнопка «Удалить подразделение».
        /// </summary>
        private ButtonImg buttonDeleteDivision;

        /// <summary>
        ///     Кнопка «Удалить файл БД».
        /// </summary>
        private ButtonImg buttonDeleteDbFile;

        /// <summary>
        ///     Список объектов БД.
        /// </summary>
        private System.Windows.Forms.ListView listViewDbFiles;

        /// <summary>
        ///     Название подразделения.
        /// </summary>
        private System.Windows.Forms.Label fldDivisionName;
    }
}
