/*
 * A full-screen modal dialog that lets the user pick one item of type T from a list, narrowed by a
 * text filter. The caller sets ListItems, and optionally Title, FilterFunc, InputValidator and a
 * preselected item, then calls ShowView. ShowView fills the list and blocks in ShowDialog. After
 * it returns, the caller reads InputResult and SelectedItem. Load and filter errors are logged and
 * shown through the dialog presenter rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using log4net;

namespace ObmeMex.Views.MessageForms
{
	public class FormSelectFilter<T> : Form, IDialogSelectFilterView<T>
	{
		readonly ILog _log;

		System.Windows.Forms.Label TitleLabel;
		System.Windows.Forms.ListBox SelectListBox;
		System.Windows.Forms.BindingSource ItemsBindingSource;
		ObmeMex.Helpers.ButtonImg BackButton;
		ObmeMex.Helpers.ButtonImg NextButton;
		System.Windows.Forms.TextBox ValidateItemTextbox;
		System.Windows.Forms.TextBox FilterTextBox;
		ObmeMex.Helpers.ButtonImg FilterButton;
		System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first, because the later setup steps use the controls it
		/// creates.
		/// </summary>
		public FormSelectFilter()
		{
			_log = LogManager.GetLogger(typeof (FormSelect<T>));
			InitializeComponent();
			BindEvents();
			SetImages();
			SetFontSize();
		}

		void BindEvents()
		{
			// Cancel leaves SelectedItem unchanged and sets InputResult to false.
			BackButton.Click += (s, e) =>
				{
					InputResult = false;
					Close();
				};
			NextButton.Click += (s, e) =>
				{
					// A non-empty string from the validator is shown in red and keeps the dialog
					// open. A validator exception is logged and reported, and the dialog also
					// stays open. The message box is never hidden again once it has been shown.
					if (InputValidator != null)
					{
						try
						{
							var cancelText = InputValidator.Invoke(SelectListBox.SelectedItem as IListItem<T>);
							if (!string.IsNullOrEmpty(cancelText))
							{
								ValidateItemTextbox.Text = cancelText;
								ValidateItemTextbox.Visible = true;
								return;
							}
						}
						catch (Exception ex)
						{
							_log.Error("Ошибка обработки валидатора.", ex);
							DialogPresenter.ShowErrorMessage("Ошибка обработки валидатора.", ex);
							return;
						}
					}
					var item = SelectListBox.SelectedItem as IListItem<T>;
					// With nothing selected, the dialog still reports success, with default(T) as
					// SelectedItem.
					SelectedItem = item != null ? item.Value : default(T);
					InputResult = true;
					Close();
				};
			FilterButton.Click += (s, e) => RefreshList();
			FilterTextBox.KeyUp += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter)
						RefreshList();
				};
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		IList<IListItem<T>> Filter(string text, IEnumerable<IListItem<T>> list, Func<IListItem<T>, string, bool> filterFunc)
		{
			// ToList materializes the result, so the ListBox binds to a fixed list rather than a
			// lazy query.
			return list.Where(o => filterFunc(o, text)).ToList();
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.SelectListBox = new System.Windows.Forms.ListBox();
			this.NextButton = new ObmeMex.Helpers.ButtonImg();
			this.BackButton = new ObmeMex.Helpers.ButtonImg();
			this.ValidateItemTextbox = new System.Windows.Forms.TextBox();
			this.FilterTextBox = new System.Windows.Forms.TextBox();
			this.FilterButton = new ObmeMex.Helpers.ButtonImg();
			this.ItemsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ItemsBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.TitleLabel.Location = new System.Drawing.Point(3, 7);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(634, 34);
			this.TitleLabel.Text = "...";
			// 
			// SelectListBox
			// 
			this.SelectListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SelectListBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.SelectListBox.Location = new System.Drawing.Point(3, 63);
			this.SelectListBox.Name = "SelectListBox";
			this.SelectListBox.Size = new System.Drawing.Size(634, 287);
			this.SelectListBox.TabIndex = 0;
			// 
			// NextButton
			// 
			this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.NextButton.ButtonTextTop = "Выбрать";
			this.NextButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.NextButton.Location = new System.Drawing.Point(527, 439);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new System.Drawing.Size(110, 38);
			this.NextButton.TabIndex = 2;
			this.NextButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// BackButton
			// 
			this.BackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
			this.BackButton.Location = new System.Drawing.Point(3, 439);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(110, 38);
			this.BackButton.TabIndex = 3;
			this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// ValidateItemTextbox
			// 
			this.ValidateItemTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ValidateItemTextbox.BackColor = System.Drawing.Color.White;
			this.ValidateItemTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ValidateItemTextbox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.ValidateItemTextbox.ForeColor = System.Drawing.Color.Red;
			this.ValidateItemTextbox.Location = new System.Drawing.Point(3, 364);
			this.ValidateItemTextbox.Multiline = true;
			this.ValidateItemTextbox.Name = "ValidateItemTextbox";
			this.ValidateItemTextbox.ReadOnly = true;
			this.ValidateItemTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.ValidateItemTextbox.Size = new System.Drawing.Size(634, 69);
			this.ValidateItemTextbox.TabIndex = 38;
			this.ValidateItemTextbox.Text = "...";
			this.ValidateItemTextbox.Visible = false;
			// 
			// FilterTextBox
			// 
			this.FilterTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterTextBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.FilterTextBox.Location = new System.Drawing.Point(3, 36);
			this.FilterTextBox.Name = "FilterTextBox";
			this.FilterTextBox.Size = new System.Drawing.Size(541, 26);
			this.FilterTextBox.TabIndex = 42;
			// 
			// FilterButton
			// 
			this.FilterButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.FilterButton.ButtonTextTop = "Фильтр";
			this.FilterButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.FilterButton.Location = new System.Drawing.Point(550, 36);
			this.FilterButton.Name = "FilterButton";
			this.FilterButton.Size = new System.Drawing.Size(87, 26);
			this.FilterButton.TabIndex = 43;
			this.FilterButton.TextColorDefault = System.Drawing.Color.Empty;
			// 
			// ItemsBindingSource
			// 
			this.ItemsBindingSource.DataSource = typeof(ObmeMex.Ui.Logic.Abstract.IListItem);
			// 
			// FormSelectFilter
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.FilterButton);
			this.Controls.Add(this.FilterTextBox);
			this.Controls.Add(this.ValidateItemTextbox);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.SelectListBox);
			this.Controls.Add(this.TitleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MinimizeBox = false;
			this.Name = "FormSelectFilter";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.ItemsBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		void RefreshList()
		{
			try
			{
				RefreshListInner();
			}
			catch (Exception ex)
			{
				_log.Error("Ошибка получения списка.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка получения списка.", ex);
			}
		}

		void RefreshListInner()
		{
			var text = FilterTextBox.Text;
			using (new WaitCursor())
			{
				// The DataSource is cleared first so the ListBox rebinds even if the same list
				// instance is assigned again. An empty filter shows all of ListItems. Without a
				// FilterFunc, the fallback is a case-insensitive substring match on Text, so "ab"
				// matches "Cab".
				SelectListBox.DataSource = null;
				if (string.IsNullOrEmpty(text))
					SelectListBox.DataSource = ListItems;
				else if(FilterFunc != null)
					SelectListBox.DataSource = Filter(text, ListItems, FilterFunc);
				else
					SelectListBox.DataSource = Filter(text, ListItems, (i, t) => i.Text.IndexOf(t, StringComparison.InvariantCultureIgnoreCase) >= 0);
			}
		}

		void SetFontSize()
		{
			var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
			ControlHelper.SetFont(TitleLabel, settings.TitleFontSize);
			ControlHelper.SetFont(BackButton, settings.TitleFontSize);
			ControlHelper.SetFont(NextButton, settings.TitleFontSize);
			ControlHelper.SetFont(SelectListBox, settings.RegularFontSize);
			ControlHelper.SetFont(ValidateItemTextbox, settings.SmallFontSize);
		}

		void SetImages()
		{
			BackButton.SetBigImages();
			NextButton.SetBigImages();
		}

		IListItem<T> _selectedItem;
		/// <summary>
		/// Only stored here. ShowView applies it after the list is bound, so it must be called
		/// before ShowView.
		/// </summary>
		public void SetSelectedItem(IListItem<T> selectedItem)
		{
			_selectedItem = selectedItem;
		}

		/// <summary>
		/// If loading the list fails, the error is reported and the dialog is never shown, so
		/// InputResult stays false.
		/// </summary>
		public void ShowView()
		{
			FormParams.Adjust(this);
			try
			{
				RefreshListInner();
				SelectListBox.SelectedItem = _selectedItem;
			}
			catch (Exception ex)
			{
				_log.Error("Ошибка получения списка.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка получения списка.", ex);
				return;
			}
			ShowDialog();
		}

		public string Title
		{
			get { return TitleLabel.Text; }
			set { TitleLabel.Text = value; }
		}

		public IEnumerable<IListItem<T>> ListItems { get; set; }

		public Func<IListItem<T>, string> InputValidator { get; set; }

		public Func<IListItem<T>, string, bool> FilterFunc { get; set; }

		public T SelectedItem { get; private set; }

		public bool InputResult { get; private set; }

		IDialogPresenter DialogPresenter
		{
			// Resolved from the container on every access instead of being cached.
			get { return ContainerKernel.GetContainer<IRunMobileContainer>().ResolveDialogPresenter(null); }
		}
	}
}
