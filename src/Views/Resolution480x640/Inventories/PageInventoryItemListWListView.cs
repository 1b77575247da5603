/*
 * A WinForms user control that lists one inventory's items as rows of a details ListView, with the
 * sheet name, inventory number and item count shown in labels bound through two BindingSources.
 * SetInventory rebinds those labels and rebuilds every row, keeping each InventoryItem in its
 * row's Tag; deleting, selecting and reading the focused row all find rows by reference equality
 * against that Tag. The buttons and the context-menu sort entries only raise the Back, Next,
 * Delete and Sort events and leave the reaction to subscribers, whose results can be shown through
 * SetSortView, DeleteInventoryItem or SetSelectedInventoryItem. The price column and its sort
 * entry are removed and restored as a pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Inventories;
using SortOrder = ObmeMex.Domain.Data.SortOrder;

namespace ObmeMex.Views.Resolution480x640.Inventories
{
  public sealed class PageInventoryItemListWListView : UserControl, IPageInventoryItemListView
  {
    public PageInventoryItemListWListView()
    {
      InitializeComponent();

      // The control starts hidden and is shown through IView.Show.
      Visible = false;

      // Handlers are attached once here, after InitializeComponent has created the controls they
      // subscribe to.
      BindEvents();
      SetImages();
    }

    #region IPageInventoryItemListView Members

    public event EventHandler BackEvent;

    public event EventHandler DeleteEvent;

    public event EventHandler NextEvent;

    public event EventHandler<InventoryItemSortEventArgs> SortEvent;

    public void ClearView()
    {
      // Bindings are detached before both sources are emptied; SetInventory attaches them again.
      UnBindControls();

      InventorySheetBindingSource.DataSource = null;
      InventoryBindingSource.DataSource = null;
      ItemsListView.BeginUpdate();
      ItemsListView.Items.Clear();
      ItemsListView.EndUpdate();
    }

    public void DeleteInventoryItem(InventoryItem inventoryItem) 
    {
      if (inventoryItem == null)
      {
        throw new ArgumentNullException("inventoryItem");
      }

      // Linear search by reference, so an equal but distinct InventoryItem matches no row; then
      // nothing is removed, but the bindings are still reset.
      var item = ItemsListView.Items.Cast<ListViewItem>().FirstOrDefault(i => ReferenceEquals(i.Tag, inventoryItem));
      if (item != null)
      {
        ItemsListView.Items.Remove(item);
      }
      InventoryBindingSource.ResetBindings(false); // Mono's bound labels don't follow the removed line: the count is read again
    }

    public InventoryItem GetSelectedInventoryItem()
    {
      // FocusedItem is used rather than the selection; this yields null when no row has focus or
      // the Tag is not an InventoryItem.
      var item = ItemsListView.FocusedItem;
      if (item == null)
      {
        return null;
      }

      return item.Tag as InventoryItem;
    }

    public void SetFocus()
    {
      NextButton.Focus();
    }

    public void SetInventory(InventorySheet inventorySheet, Inventory inventory, IList<InventoryItem> inventoryItems)
    {
      if (inventorySheet == null)
      {
        throw new ArgumentNullException("inventorySheet");
      }
      if(inventory == null)
      {
        throw new ArgumentNullException("inventory");
      }
      if (inventoryItems == null)
      {
        throw new ArgumentNullException("inventoryItems");
      }

      // UnBindControls must run before BindControls, because WinForms rejects a second binding to
      // the same Text property of a label.
      UnBindControls();
      
      InventorySheetBindingSource.DataSource = inventorySheet;
      InventoryBindingSource.DataSource = inventory;

      // Tags are cleared so rows leaving the list no longer refer to the previous items.
      foreach (ListViewItem item in ItemsListView.Items)
      {
        item.Tag = null;
      }
      ItemsListView.BeginUpdate();
      ItemsListView.Items.Clear();

      foreach (var inventoryItem in inventoryItems)
      {
        // Array order must match the column order (code, need, fact, name, price); quantities show
        // two to three fraction digits and the price two to four, using the current culture's
        // separators.
        var arr = new[]
        {
          inventoryItem.AssortmentExtCode,
          String.Format("{0:### ### ##0.00#}", inventoryItem.QtyNeed),
          String.Format("{0:### ### ##0.00#}", inventoryItem.QtyFact),
          inventoryItem.AssortmentName,
          String.Format("{0:### ### ##0.00##}", inventoryItem.Price)
        };
        var listItem = new ListViewItem(arr) {Tag = inventoryItem};
        ItemsListView.Items.Add(listItem);
      }
      ItemsListView.EndUpdate(); // rather than hidden while filled: Mono's ListView lost its column header when shown again

      BindControls();
      // Recomputed on each fill because the count can cross the size threshold in either
      // direction.
      InventoryItemCount.Font = GetInventoryItemCountFont(inventory);
    }

    public void SetPriceNotVisible()
    {
      // The header object stays in its field after removal, so SetPriceVisible can add the same
      // column back; the Contains checks make repeated calls harmless.
      if (ItemsListView.Columns.Contains(PriceHeader))
      {
        ItemsListView.Columns.Remove(PriceHeader);
      }

      if (contextMenu1.MenuItems.Contains(PriceMenuItem))
      {
        contextMenu1.MenuItems.Remove(PriceMenuItem);
      }
    }

    public void SetPriceVisible()
    {
      if (!ItemsListView.Columns.Contains(PriceHeader))
      {
        // Add appends, which matches the designer order where price is already the last column and
        // last menu entry.
        ItemsListView.Columns.Add(PriceHeader);
      }

      if (!contextMenu1.MenuItems.Contains(PriceMenuItem))
      {
        contextMenu1.MenuItems.Add(PriceMenuItem);
      }
    }

    public void SetSelectedInventoryItem(InventoryItem inventoryItem)
    {
      if (inventoryItem == null)
      {
        throw new ArgumentNullException("inventoryItem");
      }

      // A value of -1 means no row holds this item; the selection, the label and the scroll
      // position are then left unchanged.
      var index = -1;
      foreach (ListViewItem item in ItemsListView.Items)
      {
        if(!ReferenceEquals(item.Tag, inventoryItem))
        {
          continue;
        }

        item.Selected = true;
        ItemsListView.FocusedItem = item; // read back as the focused item
        // Setting Selected above can raise SelectedIndexChanged before FocusedItem is updated, so
        // the label is written here after focus has moved.
        NameLongLabel.Text = inventoryItem.AssortmentName;
        index = item.Index;

        break;
      }

      if (index >= 0)
      {
        ItemsListView.EnsureVisible(index);
      }
    }

    public void SetSize(int width, int height)
    {
      Width = width;
      Height = height;
    }

    public void SetSortView(InventoryItemSortOrderObject sortObject, InventoryItemSortOrderParam sortParam, SortOrder sortOrder)
    {
      // All six are cleared first, so at most one entry ends up checked; a sort on another object
      // or an unlisted parameter leaves none checked.
      WithoutSortMenuItem.Checked = false;
      ExtCodeMenuItem.Checked = false;
      QtyNeedMenuItem.Checked = false;
      QtyFactMenuItem.Checked = false;
      NameMenuItem.Checked = false;
      PriceMenuItem.Checked = false;

      if (sortObject != InventoryItemSortOrderObject.InventoryItem)
      {
        return;
      }

      switch (sortParam)
      {
        case InventoryItemSortOrderParam.WithoutSort:
          WithoutSortMenuItem.Checked = true;
          break;
        case InventoryItemSortOrderParam.AssortmentExtCode:
          ExtCodeMenuItem.Checked = true;
          break;
        case InventoryItemSortOrderParam.QtyNeed:
          QtyNeedMenuItem.Checked = true;
          break;
        case InventoryItemSortOrderParam.QtyFact:
          QtyFactMenuItem.Checked = true;
          break;
        case InventoryItemSortOrderParam.AssortmentName:
          NameMenuItem.Checked = true;
          break;
        case InventoryItemSortOrderParam.Price:
          PriceMenuItem.Checked = true;
          break;
      }
    }

    #endregion

    private void BindControls()
    {
      // Formatting is enabled and the update mode is Never, so the labels only display values and
      // never write back to the sources.
      InventoryItemCount.DataBindings.Add(new Binding("Text", InventoryBindingSource, "ItemsCount", true, DataSourceUpdateMode.Never));
      InventoryTitleLabel.DataBindings.Add(new Binding("Text", InventorySheetBindingSource, "Name", true, DataSourceUpdateMode.Never));
      LabelInventoryNumber.DataBindings.Add(new Binding("Text", InventoryBindingSource, "Number", true, DataSourceUpdateMode.Never));
    }

    private void BindEvents()
    {
      BackButton.Click += (s, e) => OnBackEvent();
      NextButton.Click += (s, e) => OnNextEvent();
      DeleteButton.Click += (s, e) => OnDeleteEvent();

      ItemsListView.SelectedIndexChanged += (s, e) =>
      {
        // The label follows the focused row, the same row that GetSelectedInventoryItem returns.
        var lvi = ItemsListView.FocusedItem;
        if (lvi == null)
        {
          NameLongLabel.Text = string.Empty;
          return;
        }

        var inventoryItem = lvi.Tag as InventoryItem;
        NameLongLabel.Text = inventoryItem != null ? inventoryItem.AssortmentName : string.Empty;
      };  
    
      // Every entry asks for ascending order; this menu offers no descending sort.
      WithoutSortMenuItem.Click += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.WithoutSort, SortOrder.Asc));
      ExtCodeMenuItem.Click     += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.AssortmentExtCode, SortOrder.Asc));
      QtyNeedMenuItem.Click     += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.QtyNeed, SortOrder.Asc));
      QtyFactMenuItem.Click     += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.QtyFact, SortOrder.Asc));
      NameMenuItem.Click        += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.AssortmentName, SortOrder.Asc));
      PriceMenuItem.Click       += (s, e) => this.OnSortEvent(new InventoryItemSortEventArgs(InventoryItemSortOrderObject.InventoryItem, InventoryItemSortOrderParam.Price, SortOrder.Asc));
    }

    /// <summary>
    /// The container owns both BindingSources, which were created with it in InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Counts the inventory's own InventoryItems collection. With 9999 items the font takes
    /// Title3Label's size; with 10000 it is two points smaller, but never below 4, so a 12-point
    /// title gives 10.
    /// </summary>
    private Font GetInventoryItemCountFont(Inventory inventory)
    {
      if (inventory.InventoryItems.Count < 10000)
      {
        return new Font(InventoryItemCount.Font.Name, Title3Label.Font.Size, InventoryItemCount.Font.Style);
      }

      return new Font(InventoryItemCount.Font.Name, Math.Max(Title3Label.Font.Size - 2, 4), InventoryItemCount.Font.Style);
    }

    /// <summary>
    /// Designer layout. The menu lists the actual quantity before the required one, while the
    /// columns show them in the opposite order.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.WithoutSortMenuItem = new System.Windows.Forms.MenuItem();
            this.ExtCodeMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyFactMenuItem = new System.Windows.Forms.MenuItem();
            this.QtyNeedMenuItem = new System.Windows.Forms.MenuItem();
            this.NameMenuItem = new System.Windows.Forms.MenuItem();
            this.PriceMenuItem = new System.Windows.Forms.MenuItem();
            this.InventoryItemCount = new System.Windows.Forms.Label();
            this.Title3Label = new System.Windows.Forms.Label();
            this.Title2Label = new System.Windows.Forms.Label();
            this.InventoryTitleLabel = new System.Windows.Forms.Label();
            this.Title1Label = new System.Windows.Forms.Label();
            this.LabelInventoryNumber = new System.Windows.Forms.Label();
            this.InventoryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NextButton = new ObmeMex.Helpers.ButtonImg();
            this.DeleteButton = new ObmeMex.Helpers.ButtonImg();
            this.BackButton = new ObmeMex.Helpers.ButtonImg();
            this.InventorySheetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.NameLongLabel = new System.Windows.Forms.Label();
            this.ItemsListView = new System.Windows.Forms.ListView();
            this.AssortmentExtCodeHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyNeedHeader = new System.Windows.Forms.ColumnHeader();
            this.QtyFactHeader = new System.Windows.Forms.ColumnHeader();
            this.AssortmentNameHeader = new System.Windows.Forms.ColumnHeader();
            this.PriceHeader = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.WithoutSortMenuItem);
            this.contextMenu1.MenuItems.Add(this.ExtCodeMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyFactMenuItem);
            this.contextMenu1.MenuItems.Add(this.QtyNeedMenuItem);
            this.contextMenu1.MenuItems.Add(this.NameMenuItem);
            this.contextMenu1.MenuItems.Add(this.PriceMenuItem);
            // 
            // WithoutSortMenuItem
            // 
            this.WithoutSortMenuItem.Text = "Как в документе";
            // 
            // ExtCodeMenuItem
            // 
            this.ExtCodeMenuItem.Text = "Код";
            // 
            // QtyFactMenuItem
            // 
            this.QtyFactMenuItem.Text = "Факт";
            // 
            // QtyNeedMenuItem
            // 
            this.QtyNeedMenuItem.Text = "Надо";
            // 
            // NameMenuItem
            // 
            this.NameMenuItem.Text = "Название";
            // 
            // PriceMenuItem
            // 
            this.PriceMenuItem.Text = "Цена";
            // 
            // InventoryItemCount
            // 
            this.InventoryItemCount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.InventoryItemCount.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryItemCount.Location = new System.Drawing.Point(193, 40);
            this.InventoryItemCount.Name = "InventoryItemCount";
            this.InventoryItemCount.Size = new System.Drawing.Size(44, 20);
            this.InventoryItemCount.Text = "0";
            // 
            // Title3Label
            // 
            this.Title3Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Title3Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title3Label.Location = new System.Drawing.Point(120, 40);
            this.Title3Label.Name = "Title3Label";
            this.Title3Label.Size = new System.Drawing.Size(78, 20);
            this.Title3Label.Text = "Позиций:";
            // 
            // Title2Label
            // 
            this.Title2Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title2Label.Location = new System.Drawing.Point(3, 40);
            this.Title2Label.Name = "Title2Label";
            this.Title2Label.Size = new System.Drawing.Size(60, 20);
            this.Title2Label.Text = "Опись";
            // 
            // InventoryTitleLabel
            // 
            this.InventoryTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.InventoryTitleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.InventoryTitleLabel.Location = new System.Drawing.Point(3, 20);
            this.InventoryTitleLabel.Name = "InventoryTitleLabel";
            this.InventoryTitleLabel.Size = new System.Drawing.Size(234, 20);
            this.InventoryTitleLabel.Text = "№1234 от 11.11.2013";
            this.InventoryTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Title1Label
            // 
            this.Title1Label.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.Title1Label.Location = new System.Drawing.Point(3, 0);
            this.Title1Label.Name = "Title1Label";
            this.Title1Label.Size = new System.Drawing.Size(174, 20);
            this.Title1Label.Text = "Ведомость";
            // 
            // LabelInventoryNumber
            // 
            this.LabelInventoryNumber.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LabelInventoryNumber.Location = new System.Drawing.Point(55, 40);
            this.LabelInventoryNumber.Name = "LabelInventoryNumber";
            this.LabelInventoryNumber.Size = new System.Drawing.Size(65, 20);
            this.LabelInventoryNumber.Text = "Г №1";
            // 
            // InventoryBindingSource
            // 
            this.InventoryBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.Inventory);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.NextButton.ButtonTextTop = "Перейти";
            this.NextButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.NextButton.Location = new System.Drawing.Point(127, 270);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(110, 26);
            this.NextButton.TabIndex = 3;
            this.NextButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.DeleteButton.ButtonTextTop = "Удалить";
            this.DeleteButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.DeleteButton.Location = new System.Drawing.Point(127, 238);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(110, 26);
            this.DeleteButton.TabIndex = 1;
            this.DeleteButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // BackButton
            // 
            this.BackButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            this.BackButton.ButtonTextTop = "Назад";
            this.BackButton.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BackButton.Location = new System.Drawing.Point(3, 270);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(110, 26);
            this.BackButton.TabIndex = 2;
            this.BackButton.TextColorDefault = System.Drawing.Color.Empty;
            // 
            // InventorySheetBindingSource
            // 
            this.InventorySheetBindingSource.DataSource = typeof(ObmeMex.Domain.Data.Inventories.InventorySheet);
            // 
            // NameLongLabel
            // 
            this.NameLongLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.NameLongLabel.Location = new System.Drawing.Point(3, 191);
            this.NameLongLabel.Name = "NameLongLabel";
            this.NameLongLabel.Size = new System.Drawing.Size(234, 44);
            this.NameLongLabel.Text = "..";
            // 
            // ItemsListView
            // 
            this.ItemsListView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ItemsListView.Columns.Add(this.AssortmentExtCodeHeader);
            this.ItemsListView.Columns.Add(this.QtyNeedHeader);
            this.ItemsListView.Columns.Add(this.QtyFactHeader);
            this.ItemsListView.Columns.Add(this.AssortmentNameHeader);
            this.ItemsListView.Columns.Add(this.PriceHeader);
            this.ItemsListView.ContextMenu = this.contextMenu1;
            this.ItemsListView.FullRowSelect = true;
            this.ItemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ItemsListView.Location = new System.Drawing.Point(3, 60);
            this.ItemsListView.Name = "ItemsListView";
            this.ItemsListView.Size = new System.Drawing.Size(234, 132);
            this.ItemsListView.TabIndex = 8;
            this.ItemsListView.View = System.Windows.Forms.View.Details;
            // 
            // AssortmentExtCodeHeader
            // 
            this.AssortmentExtCodeHeader.Text = "Код";
            this.AssortmentExtCodeHeader.Width = 60;
            // 
            // QtyNeedHeader
            // 
            this.QtyNeedHeader.Text = "Надо";
            this.QtyNeedHeader.Width = 80;
            // 
            // QtyFactHeader
            // 
            this.QtyFactHeader.Text = "Факт";
            this.QtyFactHeader.Width = 80;
            // 
            // AssortmentNameHeader
            // 
            this.AssortmentNameHeader.Text = "Наименование";
            this.AssortmentNameHeader.Width = 60;
            // 
            // PriceHeader
            // 
            this.PriceHeader.Text = "Цена";
            this.PriceHeader.Width = 80;
            // 
            // PageInventoryItemListWListView
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ItemsListView);
            this.Controls.Add(this.NameLongLabel);
            this.Controls.Add(this.LabelInventoryNumber);
            this.Controls.Add(this.InventoryItemCount);
            this.Controls.Add(this.Title3Label);
            this.Controls.Add(this.Title2Label);
            this.Controls.Add(this.InventoryTitleLabel);
            this.Controls.Add(this.Title1Label);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.DeleteButton);
            this.Controls.Add(this.BackButton);
            this.Name = "PageInventoryItemListWListView";
            this.Size = new System.Drawing.Size(240, 300);
            ((System.ComponentModel.ISupportInitialize)(this.InventoryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InventorySheetBindingSource)).EndInit();
            this.ResumeLayout(false);

    }

    /// <summary>
    /// With no subscribers the delegate is null and the click does nothing.
    /// </summary>
    private void OnBackEvent()
    {
      if (BackEvent != null)
      {
        BackEvent(this, EventArgs.Empty);
      }
    }

    private void OnDeleteEvent()
    {
      if (DeleteEvent != null)
      {
        DeleteEvent(this, EventArgs.Empty);
      }
    }

    private void OnNextEvent()
    {
      if (NextEvent != null)
      {
        NextEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Carries the chosen object, parameter and order unchanged to subscribers.
    /// </summary>
    private void OnSortEvent(InventoryItemSortEventArgs e)
    {
      if (SortEvent != null)
      {
        SortEvent(this, e);
      }
    }

    /// <summary>
    /// Explicit IView members forward to the Control methods of the same name.
    /// </summary>
    void IView.Hide()
    {
      Hide();
    }

    /// <summary>
    /// Control.Invoke runs the delegate on the thread that owns this control and returns its
    /// result.
    /// </summary>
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

    public void SetFontSize(float titleFontSize, float regularFontSize, float smallFontSize)
    {
      // Labels and the list take the regular size, and the three buttons take the small size.
      Title1Label.SetFont(regularFontSize);
      InventoryTitleLabel.SetFont(regularFontSize);
      LabelInventoryNumber.SetFont(regularFontSize);
      Title2Label.SetFont(regularFontSize);
      Title3Label.SetFont(regularFontSize);
      InventoryItemCount.SetFont(regularFontSize);
      ItemsListView.SetFont(regularFontSize);

      NextButton.SetFont(smallFontSize);
      BackButton.SetFont(smallFontSize);
      DeleteButton.SetFont(smallFontSize);
    }

    /// <summary>
    ///  Initialize btn images
    /// </summary>
    private void SetImages()
    {
      DeleteButton.SetBigImages();
      NextButton.SetBigImages();
      BackButton.SetBigImages();
    }

    /// <summary>
    /// Counterpart of BindControls: it clears every binding on the three bound labels.
    /// </summary>
    private void UnBindControls()
    {
      InventoryItemCount.DataBindings.Clear();
      InventoryTitleLabel.DataBindings.Clear();
      LabelInventoryNumber.DataBindings.Clear();
    }

    /// <summary>
    /// Holds the current Inventory; it is set in SetInventory and nulled in ClearView.
    /// </summary>
    private BindingSource InventoryBindingSource;
    /// <summary>
    /// Holds the current InventorySheet, whose Name feeds the title label.
    /// </summary>
    private BindingSource InventorySheetBindingSource;
    private IContainer components;
    private ButtonImg NextButton;
    private ButtonImg DeleteButton;
    private ButtonImg BackButton;
    private ContextMenu contextMenu1;
    private Label InventoryItemCount;
    private Label Title3Label;
    private Label Title2Label;
    private Label InventoryTitleLabel;
    private Label Title1Label;
    private Label LabelInventoryNumber;
    private MenuItem WithoutSortMenuItem;
    private MenuItem ExtCodeMenuItem;
    private MenuItem QtyFactMenuItem;
    private MenuItem QtyNeedMenuItem;
    private MenuItem NameMenuItem;
    /// <summary>
    /// Kept as a field even while removed from the menu, so SetPriceVisible can add it back.
    /// </summary>
    private MenuItem PriceMenuItem;
    private Label NameLongLabel;
    private ListView ItemsListView;
    private ColumnHeader AssortmentExtCodeHeader;
    private ColumnHeader QtyFactHeader;
    private ColumnHeader QtyNeedHeader;
    private ColumnHeader AssortmentNameHeader;
    /// <summary>
    /// Kept as a field even while removed from the list, so SetPriceVisible can add it back.
    /// </summary>
    private ColumnHeader PriceHeader;
  }
}
