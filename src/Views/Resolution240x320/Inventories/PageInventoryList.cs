/*
 * Shows inventory sheets as root tree nodes with their inventories as child nodes, each node
 * holding its object in Tag, and forwards the six buttons as events. Selection is read by the type
 * of the selected node's Tag, so a selected sheet gives a null inventory and a selected inventory
 * gives a null sheet. Setting a selection searches the tree by key value rather than by reference,
 * so freshly loaded objects still find the node built by SetInventories.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Views.Resolution240x320.Inventories
{
	/// <summary>
	/// Страница выбора описи: ведомости с их описями.
	/// </summary>
	public partial class PageInventoryList : UserControl, IPageInventoryListView, IView
	{
		public PageInventoryList()
		{
			InitializeComponent();
			Visible = false;
			BindEvents();
			SetImages();
		}

		public Inventory InventorySelected
		{
			get
			{
				var node = InventoriesTreeView.SelectedNode;
				return node == null ? null : node.Tag as Inventory;
			}
			set
			{
				// A null object or null key leaves the current selection unchanged instead of
				// clearing it.
				if (value == null || value.Key == null) return;
				// Comparing by GetLongValue lets a different instance with the same key find its
				// node.
				var id = value.Key.GetLongValue();
				SelectNode(tag =>
				{
					var inventory = tag as Inventory;
					return inventory != null && inventory.Key != null && inventory.Key.GetLongValue() == id;
				});
			}
		}

		public InventorySheet InventorySheetSelected
		{
			get
			{
				var node = InventoriesTreeView.SelectedNode;
				return node == null ? null : node.Tag as InventorySheet;
			}
			set
			{
				if (value == null || value.Key == null) return;
				var id = value.Key.GetLongValue();
				SelectNode(tag =>
				{
					var sheet = tag as InventorySheet;
					return sheet != null && sheet.Key != null && sheet.Key.GetLongValue() == id;
				});
			}
		}

		public void ClearView()
		{
			InventoriesTreeView.Nodes.Clear();
		}

		public void SetFocus()
		{
			InventoriesTreeView.Focus();
		}

		public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
		{
			InventoriesTreeView.SetFont(regularFontSize);

			CreateButton.SetFont(smallFontSize);
			ReceiveButton.SetFont(smallFontSize);
			DeleteButton.SetFont(smallFontSize);
			TransmitButton.SetFont(smallFontSize);
			BackButton.SetFont(smallFontSize);
			NextButton.SetFont(smallFontSize);
		}

		public void SetInventories(IList<InventorySheet> inventorySheets)
		{
			// Null is rejected; an empty list leaves the tree with no nodes.
			if (inventorySheets == null) throw new ArgumentNullException("inventorySheets");

			InventoriesTreeView.BeginUpdate();
			try
			{
				InventoriesTreeView.Nodes.Clear();
				foreach (var sheet in inventorySheets)
				{
					// Sheets become root nodes in list order, and each sheet's inventories become
					// its children.
					var sheetNode = new TreeNode(sheet.Name) { Tag = sheet };
					foreach (var inventory in sheet.Inventories)
					{
						sheetNode.Nodes.Add(new TreeNode(GetInventoryText(inventory)) { Tag = inventory });
					}
					InventoriesTreeView.Nodes.Add(sheetNode);
				}
				// Expanding inside the update block means the whole tree is redrawn once, when
				// EndUpdate runs.
				InventoriesTreeView.ExpandAll();
			}
			finally
			{
				InventoriesTreeView.EndUpdate();
			}
		}

		public void SetSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		private void BindEvents()
		{
			NextButton.Click += (s, e) => OnEvent(NextEvent);
			BackButton.Click += (s, e) => OnEvent(BackEvent);
			CreateButton.Click += (s, e) => OnEvent(CreateEvent);
			ReceiveButton.Click += (s, e) => OnEvent(ReceiveEvent);
			DeleteButton.Click += (s, e) => OnEvent(DeleteEvent);
			TransmitButton.Click += (s, e) => OnEvent(TransmitEvent);
		}

		private void SetImages()
		{
			CreateButton.SetBigImages();
			ReceiveButton.SetBigImages();
			DeleteButton.SetBigImages();
			TransmitButton.SetBigImages();
			BackButton.SetBigImages();
			NextButton.SetBigImages();
		}

		private static string GetInventoryText(Inventory inventory)
		{
			// Approved inventories get a suffix; for example, an approved inventory named "A"
			// shows as "A (утв.)".
			return inventory.IsApproved ? string.Format("{0} (утв.)", inventory.Name) : inventory.Name;
		}

		/// <summary>
		/// Searches only two levels, checking each sheet before its inventories, and selects the
		/// first match only. Each predicate also checks the Tag type, so a sheet never matches the
		/// inventory test and the reverse. If nothing matches, the selection is left as it was.
		/// </summary>
		private void SelectNode(Func<object, bool> match)
		{
			foreach (TreeNode sheetNode in InventoriesTreeView.Nodes)
			{
				if (match(sheetNode.Tag))
				{
					InventoriesTreeView.SelectedNode = sheetNode;
					return;
				}
				foreach (TreeNode node in sheetNode.Nodes)
				{
					if (match(node.Tag))
					{
						// The parent is expanded so that the selected child is visible.
						sheetNode.Expand();
						InventoriesTreeView.SelectedNode = node;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Each button lambda reads its event when clicked, so late subscribers are still called.
		/// </summary>
		private void OnEvent(EventHandler handler)
		{
			if (handler != null) handler(this, EventArgs.Empty);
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

		public event EventHandler NextEvent;
		public event EventHandler BackEvent;
		public event EventHandler CreateEvent;
		public event EventHandler ReceiveEvent;
		public event EventHandler DeleteEvent;
		public event EventHandler TransmitEvent;
	}
}
