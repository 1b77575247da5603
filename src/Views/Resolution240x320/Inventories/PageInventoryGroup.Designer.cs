using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using global::ObmeMex.Domain.Data.Sprav;
using global::ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
namespace ObmeMex.Views.Resolution240x320.Inventories
{
	public sealed class PageInventoryGroup : UserControl, IPageInventoryGroupView, IView
	{
		private IContainer components;
		private ListBox GroupsListBox;
		private ButtonImg DeleteButton;
		private ButtonImg BackButton;
		private ButtonImg AddButton;
		private ButtonImg NextButton;
		private EventHandler addEventHandler;
		private EventHandler backEventHandler;
		private EventHandler deleteEventHandler;
		private EventHandler nextEventHandler;
		private BindingSource GroupBindingSource;
		public AssortmentGroup SelectedAssortmentGroup
		{
			get
			{
				return this.GroupBindingSource.Current as AssortmentGroup;
			}
		}
		public event EventHandler AddEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.addEventHandler = (EventHandler)Delegate.Combine(this.addEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.addEventHandler = (EventHandler)Delegate.Remove(this.addEventHandler, value);
			}
		}
		public event EventHandler BackEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.backEventHandler = (EventHandler)Delegate.Combine(this.backEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.backEventHandler = (EventHandler)Delegate.Remove(this.backEventHandler, value);
			}
		}
		public event EventHandler DeleteEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.deleteEventHandler = (EventHandler)Delegate.Combine(this.deleteEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.deleteEventHandler = (EventHandler)Delegate.Remove(this.deleteEventHandler, value);
			}
		}
		public event EventHandler NextEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.nextEventHandler = (EventHandler)Delegate.Combine(this.nextEventHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.nextEventHandler = (EventHandler)Delegate.Remove(this.nextEventHandler, value);
			}
		}
		public PageInventoryGroup()
		{
			this.InitializeComponent();
			base.Visible = false;
			this.BindEvents();
			this.SetImages();
		}
		private void BindEvents()
		{
			this.NextButton.Click += delegate(object s, EventArgs e)
			{
				this.OnNextEvent();
			};
			this.BackButton.Click += delegate(object s, EventArgs e)
			{
				this.OnBackEvent();
			};
			this.DeleteButton.Click += delegate(object s, EventArgs e)
			{
				this.OnDeleteEvent();
			};
			this.AddButton.Click += delegate(object s, EventArgs e)
			{
				this.OnAddEvent();
			};
		}
		public void ClearView()
		{
			this.GroupBindingSource.DataSource = null;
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
			this.components = new Container();
			this.GroupBindingSource = new BindingSource(this.components);
			this.GroupsListBox = new ListBox();
			this.DeleteButton = new ButtonImg();
			this.BackButton = new ButtonImg();
			this.AddButton = new ButtonImg();
			this.NextButton = new ButtonImg();
			((ISupportInitialize)this.GroupBindingSource).BeginInit();
			base.SuspendLayout();
			this.GroupBindingSource.DataSource = typeof(AssortmentGroup);
			this.GroupsListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.GroupsListBox.DataSource = this.GroupBindingSource;
			this.GroupsListBox.DisplayMember = "Name";
			this.GroupsListBox.Font = new Font("Tahoma", 12f, FontStyle.Regular);
			this.GroupsListBox.Location = new Point(3, 3);
			this.GroupsListBox.Name = "GroupsListBox";
			this.GroupsListBox.Size = new Size(234, 230);
			this.GroupsListBox.TabIndex = 0;
			this.DeleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.DeleteButton.ButtonTextTop = "Удалить";
			this.DeleteButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
			this.DeleteButton.Location = new Point(3, 238);
			this.DeleteButton.Name = "DeleteButton";
			this.DeleteButton.Size = new Size(110, 26);
			this.DeleteButton.TabIndex = 1;
			this.DeleteButton.TextColorDefault = Color.Empty;
			this.BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.BackButton.ButtonTextTop = "Назад";
			this.BackButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
			this.BackButton.Location = new Point(3, 270);
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new Size(110, 26);
			this.BackButton.TabIndex = 3;
			this.BackButton.TextColorDefault = Color.Empty;
			this.AddButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.AddButton.ButtonTextTop = "Добавить";
			this.AddButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
			this.AddButton.Location = new Point(127, 238);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new Size(110, 26);
			this.AddButton.TabIndex = 2;
			this.AddButton.TextColorDefault = Color.Empty;
			this.NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.NextButton.ButtonTextTop = "Далее";
			this.NextButton.Font = new Font("Tahoma", 10f, FontStyle.Regular);
			this.NextButton.Location = new Point(127, 270);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new Size(110, 26);
			this.NextButton.TabIndex = 4;
			this.NextButton.TextColorDefault = Color.Empty;
			this.BackColor = SystemColors.Window;
			this.Controls.Add(this.GroupsListBox);
			this.Controls.Add(this.NextButton);
			this.Controls.Add(this.AddButton);
			this.Controls.Add(this.BackButton);
			this.Controls.Add(this.DeleteButton);
			this.Name = "PageInventoryGroup";
			this.Size = new Size(240, 300);
			((ISupportInitialize)this.GroupBindingSource).EndInit();
			base.ResumeLayout(false);
		}
		private void OnAddEvent()
		{
			EventHandler eventHandler = this.addEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}
		private void OnBackEvent()
		{
			EventHandler eventHandler = this.backEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}
		private void OnDeleteEvent()
		{
			EventHandler eventHandler = this.deleteEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}
		private void OnNextEvent()
		{
			EventHandler eventHandler = this.nextEventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, EventArgs.Empty);
			}
		}
		void IView.Hide()
		{
			base.Hide();
		}
		object IView.Invoke(Delegate @delegate)
		{
			return base.Invoke(@delegate);
		}
		object IView.Invoke(Delegate @delegate, object[] objArray)
		{
			return base.Invoke(@delegate, objArray);
		}
		void IView.Show()
		{
			base.Show();
		}
		public void SetFocus()
		{
			this.NextButton.Focus();
		}
		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			ControlHelper.SetFont(this.GroupsListBox, regularFontSize);
			ControlHelper.SetFont(this.DeleteButton, smallFontSize);
			ControlHelper.SetFont(this.AddButton, smallFontSize);
			ControlHelper.SetFont(this.BackButton, smallFontSize);
			ControlHelper.SetFont(this.NextButton, smallFontSize);
		}
		public void SetGroups(IEnumerable<AssortmentGroup> assortementGroups)
		{
			if (assortementGroups == null)
			{
				throw new ArgumentNullException("assortementGroups");
			}
			this.GroupBindingSource.DataSource = new BindingList<AssortmentGroup>(assortementGroups.ToList<AssortmentGroup>());
		}
		private void SetImages()
		{
			this.DeleteButton.SetBigImages();
			this.AddButton.SetBigImages();
			this.BackButton.SetBigImages();
			this.NextButton.SetBigImages();
		}
		public void SetSelectedGroup(AssortmentGroup assortmentGroup)
		{
			int index = this.GroupBindingSource.IndexOf(assortmentGroup);
			if (index >= 0)
			{
				this.GroupBindingSource.Position = index;
			}
		}
		public void SetSize(int width, int height)
		{
			base.Width = width;
			base.Height = height;
		}
	}
}
