/*
 * Shows a read-only three-column table built from InfoRow values, drawing rows flagged InError in
 * red, and raises BackEvent when the Back button is clicked. The caller fills the table with
 * SetInformation and clears it with ClearView.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;

namespace ObmeMex.Views.Resolution240x320.Incomes
{
	/// <summary>
	/// Страница сводки по накладной: надо и факт.
	/// </summary>
	public partial class PageIncomeSummary : UserControl, IPageIncomeSummaryView, IView
	{
		public PageIncomeSummary()
		{
			InitializeComponent();
			Visible = false;
			// The handler is copied to a local before the null check, so an unsubscribe in between
			// cannot leave it null.
			BackButton.Click += (s, e) =>
			{
				var handler = BackEvent;
				if (handler != null) handler(this, EventArgs.Empty);
			};
			BackButton.SetBigImages();
		}

		public void ClearView()
		{
			InfoListView.Items.Clear();
		}

		public void SetFocus()
		{
			// Focus goes to the Back button, which is the page's only action.
			BackButton.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			InfoListView.SetFont(regularFontSize);
			BackButton.SetFont(smallFontSize);
		}

		public void SetInformation(IEnumerable<InfoRow> rows)
		{
			// Null is rejected; an empty sequence just leaves the table with no rows.
			if (rows == null) throw new ArgumentNullException("rows");

			InfoListView.BeginUpdate();
			try
			{
				InfoListView.Items.Clear();
				foreach (var row in rows)
				{
					// One cell per entry in row.Items, taken in order, so the cell order must
					// match the column order.
					var item = new ListViewItem(row.Items.Select(obj => obj.Text).ToArray());
					// Only rows in error get a colour; the others keep the list's default.
					if (row.InError) item.ForeColor = Color.Red;
					InfoListView.Items.Add(item);
				}
			}
			finally
			{
				InfoListView.EndUpdate();
			}
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		void IView.Hide()
		{
			Hide();
		}

		object IView.Invoke(Delegate @delegate)
		{
			return Invoke(@delegate);
		}

		object IView.Invoke(Delegate @delegate, object[] objArray)
		{
			return Invoke(@delegate, objArray);
		}

		void IView.Show()
		{
			Show();
		}

		public event EventHandler BackEvent;
	}
}
